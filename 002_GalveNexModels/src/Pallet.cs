/*
 * Data-contract pallet with PalletN, PalletM, its own order number and an Id.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class Pallet
    {
        [DataMember] public int PalletN { get; set; }
        [DataMember] public int PalletM { get; set; }
        [DataMember] public string PalletOrderNumber { get; set; }
        [DataMember] public int Id { get; set; }
    }
}
