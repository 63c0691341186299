/*
 * A shipment being packed. It holds the ShipmentHeader fields, an order number, its
 * PackingPackages and three separate PackingItem lists: available, backordered and unpacked.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class PackingHeader : ShipmentHeader
    {
        [DataMember] public string OrderNumber { get; set; }
        [DataMember] public List<PackingPackage> Packages { get; set; }
        [DataMember] public List<PackingItem> AvailableItems { get; set; }
        [DataMember] public List<PackingItem> BackorderedItems { get; set; }
        [DataMember] public List<PackingItem> UnpackedItems { get; set; }
    }
}
