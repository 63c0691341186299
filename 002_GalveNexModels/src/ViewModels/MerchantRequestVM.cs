/*
 * Pairs a Merchant with an incoming message string, inMsg, as one data contract with an empty
 * namespace.
 */
using System;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class MerchantRequestVM
    {
        [System.Runtime.Serialization.DataMember]
        public Merchant Merchant { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string inMsg { get; set; }
    }
}
