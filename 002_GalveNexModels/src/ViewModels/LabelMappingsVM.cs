/*
 * Carries a list of LabelMappingHeader items with optional client and profile Guids, serialized as
 * a data contract in the empty namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class LabelMappingsVM
    {
        [DataMember]
        public Guid? ClientId { get; set; }
        [DataMember]
        public List<LabelMappingHeader> LabelMappings { get; set; }
        [DataMember]
        public Guid? ProfileId { get; set; }
    }
}
