/*
 * Data-contract alert that carries a single Message string.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class AlertVM
    {
        [DataMember] public string Message { get; set; }
    }
}
