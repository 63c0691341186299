/*
 * An order made of the ShipmentHeader fields plus packages, two kinds of commodity lines and four
 * addresses. The lists have no initializer, so a new Order, or one deserialized from data that
 * lacks them, holds null.
 */
using System;
using System.Collections.Generic;
using GalveNex.Models.BaseClasses;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class Order : ShipmentHeader
    {
        [DataMember] public List<OrderPackage> Packages { get; set; }
        [DataMember] public List<LTLCommodity> LTLCommodities { get; set; }
        [DataMember] public List<IntlCommodity> IntlCommodities { get; set; }
        [DataMember] public Address ShipTo { get; set; }
        [DataMember] public Address ShipFrom { get; set; }
        [DataMember] public Address BillTo { get; set; }
        [DataMember] public Address Origin { get; set; }
    }
}
