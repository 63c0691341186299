/*
 * Pairs one batch import field with a client Guid; ClientId is nullable, so a request may leave it
 * out.
 */
using GalveNex.Models;
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class BatchImportFieldVM
    {
        [DataMember]
        public BatchImportField ImportField { get; set; }
        [DataMember]
        public Guid? ClientId { get; set; }
    }
}
