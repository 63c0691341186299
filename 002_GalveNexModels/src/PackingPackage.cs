/*
 * A Package that also carries its own order number and the packing items placed in it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class PackingPackage : Package
    {
        [DataMember] public string PackageOrderNumber { get; set; }
        [DataMember] public List<PackingItem> Items { get; set; }
    }
}
