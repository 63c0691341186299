/*
 * Data-contract type that holds only an integer Id.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class ShipmentReturnNotificationEvent
    {
        [DataMember] public int Id { get; set; }
    }
}
