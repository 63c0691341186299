/*
 * Data-contract export document that carries its Content as one string.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class ExportDocument
    {
        [DataMember] public string Content { get; set; }
    }
}
