/*
 * Carries a list of FieldDefault items together with optional profile and client Guids, serialized
 * as a data contract in the empty namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class FieldDefaultsVM
    {
        [DataMember]
        public List<FieldDefault> FieldDefaults { get; set; }
        [DataMember]
        public Guid? ProfileId { get; set; }
        [DataMember]
        public Guid? ClientId { get; set; }
    }
}
