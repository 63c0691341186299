/*
 * Carries packing requests and updates keyed by packing header and package index. PackingVM holds
 * a whole PackingHeader, while PackItemVM, PackItemsVM and PackBoxVM refer to the header only by
 * PackingHeaderId. PackItemsVM bundles several PackItemVM entries for one package, and PackBoxVM
 * carries the package fields without any item. Only PackingVM has the DataContract attribute; the
 * other three mark their properties with DataMember but have no DataContract on the class.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class PackingVM
    {
        [System.Runtime.Serialization.DataMember]
        public PackingHeader Header { get; set; }
        /// <summary>
        /// PackageIndex selects a package within the header; nothing in these classes checks its
        /// range.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int PackageIndex { get; set; }
        [System.Runtime.Serialization.DataMember]
        public PackingItem Item { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int Quantity { get; set; }
        [System.Runtime.Serialization.DataMember]
        public bool Delete { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Status { get; set; }
        [System.Runtime.Serialization.DataMember]
        public Guid ProfileId { get; set; }
    }

    public class PackItemVM
    {
        [System.Runtime.Serialization.DataMember]
        public int PackingHeaderId { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int PackageIndex { get; set; }
        [System.Runtime.Serialization.DataMember]
        public PackingItem Item { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int Quantity { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int PackageItemId { get; set; }
        [System.Runtime.Serialization.DataMember]
        public bool Delete { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Status { get; set; }
        [System.Runtime.Serialization.DataMember]
        public Guid ProfileId { get; set; }
    }

    public class PackItemsVM
    {
        [System.Runtime.Serialization.DataMember]
        public int PackingHeaderId { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int PackageIndex { get; set; }
        [System.Runtime.Serialization.DataMember]
        public bool Delete { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Status { get; set; }
        [System.Runtime.Serialization.DataMember]
        public Guid ProfileId { get; set; }
        /// <summary>
        /// Items is not created here, so it is null until assigned or deserialized. Each entry has
        /// its own PackingHeaderId and PackageIndex, which this class does not check against its
        /// own.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public List<PackItemVM> Items { get; set; }
    }

    /// <summary>
    /// Holds the same fields as PackItemsVM, minus Items.
    /// </summary>
    public class PackBoxVM
    {
        [System.Runtime.Serialization.DataMember]
        public int PackingHeaderId { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int PackageIndex { get; set; }
        [System.Runtime.Serialization.DataMember]
        public bool Delete { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Status { get; set; }
        [System.Runtime.Serialization.DataMember]
        public Guid ProfileId { get; set; }
    }
}
