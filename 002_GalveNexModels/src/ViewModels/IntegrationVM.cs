/*
 * Pairs one Integration with a required client Guid in a data contract that uses the empty XML
 * namespace.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class IntegrationVM
    {
        [DataMember]
        public Integration Integration { get; set; }
        [DataMember]
        public Guid ClientId { get; set; }
    }
}
