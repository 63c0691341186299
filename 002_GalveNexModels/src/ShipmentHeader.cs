/*
 * Header fields shared by Order and PackingHeader: purchase and CO numbers, department, freight
 * account, waybill, references, vendor and store, export reason, picker, packer and verifier,
 * return and sale terms, markup and a package count. Every member is a plain settable property
 * with no validation, so strings may be null and numbers start at zero.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class ShipmentHeader
    {
        [DataMember] public string PONumber { get; set; }
        [DataMember] public string CONumber { get; set; }
        [DataMember] public string Department { get; set; }
        [DataMember] public string FreightAccount { get; set; }
        [DataMember] public string WaybillNumber { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string SenderEIN { get; set; }
        [DataMember] public string ref1 { get; set; }
        [DataMember] public string ref2 { get; set; }
        [DataMember] public string ref3 { get; set; }
        [DataMember] public string ref4 { get; set; }
        [DataMember] public string VendorNumber { get; set; }
        [DataMember] public string StoreNumber { get; set; }
        [DataMember] public string ExportReason { get; set; }
        [DataMember] public string Picker { get; set; }
        [DataMember] public string Packer { get; set; }
        [DataMember] public string Verifier { get; set; }
        [DataMember] public string ReturnDeliveryMethod { get; set; }
        [DataMember] public string ReturnPaymentTerms { get; set; }
        [DataMember] public string TermsOfSale { get; set; }
        [DataMember] public string StoreName { get; set; }
        [DataMember] public double MarkupAmount { get; set; }
        [DataMember] public double MarkupPercentage { get; set; }
        /// <summary>
        /// A stored flag. Nothing in this type acts on it.
        /// </summary>
        [DataMember] public bool PrintReturnLabels { get; set; }
        /// <summary>
        /// Stored as set, not counted from any Packages list, so it can differ from the number of
        /// packages a derived type holds.
        /// </summary>
        [DataMember] public int TotalPackageCount { get; set; }
        [DataMember] public int Id { get; set; }
    }
}
