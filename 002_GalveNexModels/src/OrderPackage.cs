/*
 * A Package with a reference back to its Order and the packlist items it contains.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class OrderPackage : Package
    {
        [DataMember] public Order Order { get; set; }
        [DataMember] public List<PacklistItem> Items { get; set; }
    }
}
