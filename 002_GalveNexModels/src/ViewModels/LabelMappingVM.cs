/*
 * Wraps one LabelMappingHeader with optional client and profile Guids as a data contract in the
 * empty XML namespace.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class LabelMappingVM
    {
        [DataMember]
        public Guid? ClientId { get; set; }
        [DataMember]
        public LabelMappingHeader LabelMapping { get; set; }
        [DataMember]
        public Guid? ProfileId { get; set; }
    }
}
