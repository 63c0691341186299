/*
 * Describes one item-book entry for a client as a flat serializable record. Its fields cover
 * weight and value, trade and license data, hazmat flags, apparel and book details, and free ref
 * and udf strings. Nothing in the class validates or links these fields. Units and currencies sit
 * in separate strings beside their numbers, and many dates are plain strings, so any format is
 * accepted. Numeric fields stay 0 and bools stay false when never set.
 */
using GalveNex.Models.BaseClasses;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GalveNex.Models
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class ItemBookItem
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// JsonIgnore drops the owning Client from JSON output, while DataMember keeps it for
        /// DataContract serialization.
        /// </summary>
        [DataMember]
        [JsonIgnore]
        public virtual Client Client { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ComClass { get; set; }
        [DataMember]
        public string ProductCode { get; set; }
        /// <summary>
        /// UnitWeight carries no unit of its own; WeightUoM, stored separately and unchecked, says
        /// how to read it.
        /// </summary>
        [DataMember]
        public double UnitWeight { get; set; }
        [DataMember]
        public string WeightUoM { get; set; }
        /// <summary>
        /// UnitValue is read together with UnitValue_Currency; the class does no currency
        /// conversion.
        /// </summary>
        [DataMember]
        public double UnitValue { get; set; }
        [DataMember]
        public string UnitValue_Currency { get; set; }
        [DataMember]
        public string CountryOfManufacture { get; set; }
        [DataMember]
        public string CertificateOfOrigin { get; set; }
        [DataMember]
        public string ECCN { get; set; }
        [DataMember]
        public string HarmonizedCode { get; set; }
        [DataMember]
        public bool ScheduleB { get; set; }
        /// <summary>
        /// LicenseExpiration, like RVC_StartDate, RVC_EndDate, OnSaleDate and the two import dates,
        /// is a string, so no date parsing or range check happens here.
        /// </summary>
        [DataMember]
        public string LicenseExpiration { get; set; }
        [DataMember]
        public string LicenseNumber { get; set; }
        [DataMember]
        public string PreferenceCriteria { get; set; }
        [DataMember]
        public string ProducerInfo { get; set; }
        [DataMember]
        public bool RVC_NetCost { get; set; }
        [DataMember]
        public string RVC_StartDate { get; set; }
        [DataMember]
        public string RVC_EndDate { get; set; }
        /// <summary>
        /// PackagesWithCommodity is an int count stored as given; nothing here ties it to any
        /// package list.
        /// </summary>
        [DataMember]
        public int PackagesWithCommodity { get; set; }
        [DataMember]
        public string Packaging { get; set; }
        [DataMember]
        public string UPC_Code { get; set; }
        [DataMember]
        public string SKU_Code { get; set; }
        /// <summary>
        /// IsHazmat is independent of HazmatUNID and HazmatDescription, so the text fields may be
        /// filled while the flag is false, or empty while it is true.
        /// </summary>
        [DataMember]
        public bool IsHazmat { get; set; }
        [DataMember]
        public string HazmatUNID { get; set; }
        [DataMember]
        public string HazmatDescription { get; set; }
        [DataMember]
        public bool IsDryIce { get; set; }
        [DataMember]
        public string Regulation { get; set; }
        [DataMember]
        public bool MedicalUse { get; set; }
        [DataMember]
        public string NMFC { get; set; }
        [DataMember]
        public string ref1 { get; set; }
        [DataMember]
        public string ref2 { get; set; }
        [DataMember]
        public string ref3 { get; set; }
        [DataMember]
        public string ref4 { get; set; }
        [DataMember]
        public string udf1 { get; set; }
        [DataMember]
        public string udf2 { get; set; }
        [DataMember]
        public string udf3 { get; set; }
        [DataMember]
        public string udf4 { get; set; }
        [DataMember]
        public string udf5 { get; set; }
        [DataMember]
        public string udf6 { get; set; }
        [DataMember]
        public string udf7 { get; set; }
        [DataMember]
        public string udf8 { get; set; }
        [DataMember]
        public string Style { get; set; }
        [DataMember]
        public string Color { get; set; }
        [DataMember]
        public string Size { get; set; }
        [DataMember]
        public string CaseID { get; set; }
        [DataMember]
        public int CaseQty { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Author { get; set; }
        [DataMember]
        public string Publisher { get; set; }
        [DataMember]
        public string OnSaleDate { get; set; }
        [DataMember]
        public string PrintedIn { get; set; }
        [DataMember]
        public string ISBN { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        /// <summary>
        /// Like UnitValue, CoverPrice keeps its unit in a separate string, CoverPriceUnit.
        /// </summary>
        [DataMember]
        public double CoverPrice { get; set; }
        [DataMember]
        public string CoverPriceUnit { get; set; }
        [DataMember]
        public int OriginalQty { get; set; }
        [DataMember]
        public string MarksAndNumbers { get; set; }
        [DataMember]
        public string InsularPossessionImportDate { get; set; }
        [DataMember]
        public string IncorporatedImportDate { get; set; }
        /// <summary>
        /// PreferenceCriterion is a separate member from PreferenceCriteria above, and each is read
        /// and written on its own.
        /// </summary>
        [DataMember]
        public string PreferenceCriterion { get; set; }
        [DataMember]
        public string ExportInformation { get; set; }
        [DataMember]
        public string LicenseCode { get; set; }
        [DataMember]
        public string RegistrationNumber { get; set; }
        /// <summary>
        /// LicenseLineValue is a double with no currency field of its own.
        /// </summary>
        [DataMember]
        public double LicenseLineValue { get; set; }
        [DataMember]
        public string ITARExemption { get; set; }
        [DataMember]
        public string USMLCategory { get; set; }
        [DataMember]
        public bool IsEligibleParty { get; set; }
        /// <summary>
        /// This is held as a string despite the Is prefix, unlike IsEligibleParty, so any text
        /// value is accepted.
        /// </summary>
        [DataMember]
        public string IsSignificantMilitaryEquipment { get; set; }
        [DataMember]
        public string ACMNumber { get; set; }
    }
}
