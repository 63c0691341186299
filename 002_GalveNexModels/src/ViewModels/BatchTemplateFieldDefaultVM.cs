/*
 * Wraps one batch template field default with an optional client Guid, serialized as a data
 * contract with no XML namespace.
 */
using GalveNex.Models;
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class BatchTemplateFieldDefaultVM
    {
        [DataMember]
        public BatchTemplateFieldDefault FieldDefault { get; set; }
        [DataMember]
        public Guid? ClientId { get; set; }
    }
}
