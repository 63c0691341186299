/*
 * Data-contract item fields. LTLCommodity, PackingItem and PacklistItem inherit them unchanged.
 * The empty contract namespace keeps serialized names unqualified, and only the properties marked
 * [DataMember] are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class Item
    {
        [DataMember] public string Description { get; set; }
        [DataMember] public string HazmatDescription { get; set; }
        [DataMember] public string udf1 { get; set; }
        [DataMember] public string udf2 { get; set; }
        [DataMember] public string udf3 { get; set; }
        [DataMember] public string udf4 { get; set; }
        [DataMember] public string udf5 { get; set; }
        [DataMember] public string udf6 { get; set; }
        [DataMember] public string udf7 { get; set; }
        [DataMember] public string udf8 { get; set; }
        [DataMember] public string ItemOrderNumber { get; set; }
        [DataMember] public int Id { get; set; }
    }
}
