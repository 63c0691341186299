/*
 * Data-contract type that holds only an integer Id.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class InvoiceVM
    {
        [DataMember] public int Id { get; set; }
    }
}
