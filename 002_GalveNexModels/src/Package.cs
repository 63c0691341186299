/*
 * Data-contract package fields, used as the base of OrderPackage and PackingPackage, which each
 * add their own item list. Weight, MarkupAmount and MarkupPercentage are doubles, and the code
 * states no unit or range for them. Dimensions is one string, so nothing here parses or checks its
 * parts.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class Package
    {
        [DataMember] public string Description { get; set; }
        [DataMember] public string ref1 { get; set; }
        [DataMember] public string ref2 { get; set; }
        [DataMember] public string ref3 { get; set; }
        [DataMember] public string ref4 { get; set; }
        [DataMember] public double Weight { get; set; }
        [DataMember] public string BoxType { get; set; }
        [DataMember] public string Dimensions { get; set; }
        [DataMember] public string Packaging { get; set; }
        [DataMember] public string POD { get; set; }
        [DataMember] public double MarkupAmount { get; set; }
        [DataMember] public double MarkupPercentage { get; set; }
        [DataMember] public int BoxN { get; set; }
        [DataMember] public int BoxM { get; set; }
        [DataMember] public int Id { get; set; }
    }
}
