/*
 * Wraps one FieldDefault with optional profile and client Guids as a data contract in the empty
 * XML namespace.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class FieldDefaultVM {
        [DataMember]
        public FieldDefault FieldDefault { get; set; }
        [DataMember]
        public Guid? ProfileId { get; set; }
        [DataMember]
        public Guid? ClientId { get; set; }
    }
}
