using System;
using System.Linq;
using System.Runtime.Serialization;

namespace GalveNex.Models.BaseClasses
{
    /// <summary>
    /// Abstract base for customs line items built on Item; most fields are free-text strings with
    /// no format checks here.
    /// </summary>
    [Serializable, DataContract(Namespace = "")]
    [KnownType(typeof(IntlCommodity))]
    public abstract class IntlCommodity : Item
    {
        [DataMember] public string CountryOfManufacture { get; set; }
        [DataMember] public string CertificateOfOrigin { get; set; }
        [DataMember] public string ECCN { get; set; }
        [DataMember] public string HarmonizedCode { get; set; }
        /// <summary>
        /// A bool, so it defaults to false when omitted.
        /// </summary>
        [DataMember] public bool ScheduleB { get; set; }
        [DataMember] public string MarksAndNumbers { get; set; }
        [DataMember] public string InsularPossessionImportDate { get; set; }
        [DataMember] public string IncorporatedImportDate { get; set; }
        [DataMember] public string PreferenceCriterion { get; set; }
        [DataMember] public string ExportInformation { get; set; }
        [DataMember] public string LicenseCode { get; set; }        // licence exception code
                                                                   // ITAR Exemption information for DHL
        [DataMember] public string RegistrationNumber { get; set; }    // Registration Number
        /// <summary>
        /// Stored as a double, so amounts are not kept exactly as decimals.
        /// </summary>
        [DataMember] public double LicenseLineValue { get; set; }    // License value amount
        [DataMember] public string ITARExemption { get; set; }        // ITAR exemption code
        [DataMember] public string USMLCategory { get; set; }    // U.S. Munitions list category
        [DataMember] public bool IsEligibleParty { get; set; }  // Is expot broker entity list of parties
        [DataMember] public bool IsSignificantMilitaryEquipment { get; set; }    // Significant military equipment
        [DataMember] public string ACMNumber { get; set; }
        [DataMember] public string LicenseExpiration { get; set; }    // Expiration date of the Canadian license
        [DataMember] public string LicenseNumber { get; set; }    // Canadian export permit number
        // this is for DHL
        [DataMember] public string PreferenceCriteria { get; set; }                // D: Products that are wholly obtained or produced in the territory of one or more Parties; D-1: Products that are wholly obtained or produced entirely from originating materials; B: Goods produced in the territory of one or more of the parties exclusively from originating materials; P: the good is an intermediate material; 
        [DataMember] public string ProducerInfo { get; set; }        // Items must be self-produced -or- produced by other(s). If supllier(s) are not the same than goods are produced by other. Information is corresponding to supplier(s).
        /// <summary>
        /// False selects Transaction Value, which is also the default.
        /// </summary>
        [DataMember] public bool RVC_NetCost { get; set; }            // Regional Value Content: True = RVC Qualifying Method Net Cost.  False = RVC Qualifying Method is Transaction Value.
        /// <summary>
        /// Dates are kept as strings, so their format is left to the sender.
        /// </summary>
        [DataMember] public string RVC_StartDate { get; set; }        // Regional Value Content: Period of time over which the good is being produced. Or defaults to shipment ship date.
        [DataMember] public string RVC_EndDate { get; set; }        // Regional Value Content: Period of time over which the good is being produced. Or defaults to shipment ship date.
    }
}
