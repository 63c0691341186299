/*
 * Adds an order number to the members inherited from Address.
 */
using GalveNex.Models.BaseClasses;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class ConsolidationAddressVM : Address
    {
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
