/*
 * Defines the Entity Framework entity classes that store a shipment and its child rows, and the
 * data contracts through which they are serialized. Shipment is the root: it holds lists of
 * commodities, packages, pallets, free items, orders, notification events and accessorial fees,
 * plus optional links to one ShipmentAddress per address role. Most children point back to their
 * parent through a virtual navigation property and an explicit *_Id foreign key, and that
 * back-reference is usually marked JsonIgnore so Json.NET serialization of a shipment does not
 * walk from a child back up to its parent. ShipmentPackage in turn owns labels, items and its own
 * accessorial fees, while PackingOrder hangs off a PackingHeader rather than a shipment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GalveNex.Models.BaseClasses;
using static GalveNex.Enums.CommonEnums;

namespace GalveNex.Models
{
    /// <summary>
    /// Opts in to DataContract serialization with an empty XML namespace, so only members marked
    /// DataMember are written, both by DataContractSerializer and by Json.NET, which follows the
    /// same opt-in when a class carries DataContract.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class Shipment : ShipmentHeader
    {
        /// <summary>
        /// Starts every collection empty rather than null, so callers can Add children straight
        /// after construction without a null check.
        /// </summary>
        public Shipment()
        {
            LTLCommodities = new List<ShipmentLTLCommodity>();
            IntlCommodities = new List<ShipmentIntlCommodity>();
            Packages = new List<ShipmentPackage>();
            Pallets = new List<Pallet>();
            NotificationEvents = new List<ShipmentNotificationEvent>();
            AccessorialFees = new List<AccessorialFee>();
            FreeItems = new List<ShipmentFreeItem>();
            Orders = new List<ShipmentOrder>();
        }

        /// <summary>
        /// First column of a composite non-unique index with Status second, so lookups by order
        /// number alone or by order number plus status can seek on it, while a filter on Status
        /// alone cannot; duplicate order numbers are allowed.
        /// </summary>
        [DataMember]
        [MaxLength(50)]
        [Index("IX_Shipment_OrderNumberAndStatus", 1, IsUnique = false, IsClustered = false)]
        public String OrderNumber { get; set; }

        [DataMember]
        [MaxLength(20)]
        [Index("IX_Shipment_OrderNumberAndStatus", 2, IsUnique = false, IsClustered = false)]
        public String Status { get; set; }

        /// <summary>
        /// Not nullable, so a shipment whose date was never set carries DateTime.MinValue rather
        /// than null; indexed on its own for queries by ship date.
        /// </summary>
        [DataMember]
        [Index("IX_Shipment_Shipdate", IsClustered = false)]
        public DateTime ShipDate { get; set; }

        [DataMember]
        public String HostServiceCode_In { get; set; }

        [DataMember]
        public String HostServiceCode_Out { get; set; }

        [DataMember]
        public int TotalPalletCount { get; set; }

        [DataMember]
        public int LoosePieceCount { get; set; }

        /// <summary>
        /// These list properties are not virtual, so EF lazy loading does not fill them; they hold
        /// children only when loaded eagerly or added in code.
        /// </summary>
        [DataMember]
        public List<ShipmentLTLCommodity> LTLCommodities { get; set; }

        [DataMember]
        public List<ShipmentIntlCommodity> IntlCommodities { get; set; }

        [DataMember]
        public List<ShipmentFreeItem> FreeItems { get; set; }

        [DataMember]
        public List<ShipmentPackage> Packages { get; set; }

        [DataMember]
        public List<Pallet> Pallets { get; set; }

        [DataMember]
        [MaxLength(50)]
        public String PostalEndorsement { get; set; }

        [DataMember]
        public bool ReturnReceipt { get; set; }

        [DataMember]
        public List<ShipmentOrder> Orders { get; set; }

        [DataMember]
        public double TotalWeight { get; set; }

        [DataMember]
        public bool FromOrderEntry { get; set; }

        /// <summary>
        /// Each nullable *_Id is the foreign key of the ShipmentAddress property after it. Null means
        /// that role has no address. Several roles may point at the same address row.
        /// </summary>
        [ForeignKey("ShipTo")]
        [DataMember]
        public int? ShipTo_Id { get; set; }
        /// <summary>
        /// Like the other address roles below, this reference is not virtual, so it is filled only
        /// when the address is loaded with the shipment or assigned directly; setting ShipTo_Id
        /// alone is enough to change the link.
        /// </summary>
        [DataMember]
        public ShipmentAddress ShipTo { get; set; }

        [ForeignKey("ShipFrom")]
        [DataMember]
        public int? ShipFrom_Id { get; set; }
        [DataMember]
        public ShipmentAddress ShipFrom { get; set; }

        [ForeignKey("BillTo")]
        [DataMember]
        public int? BillTo_Id { get; set; }
        [DataMember]
        public ShipmentAddress BillTo { get; set; }

        [ForeignKey("ShipFor")]
        [DataMember]
        public int? ShipFor_Id { get; set; }
        [DataMember]
        public ShipmentAddress ShipFor { get; set; }

        [ForeignKey("Return_ShipTo")]
        [DataMember]
        public int? Return_ShipTo_Id { get; set; }
        [DataMember]
        public ShipmentAddress Return_ShipTo { get; set; }

        [ForeignKey("Return_ShipFrom")]
        [DataMember]
        public int? Return_ShipFrom_Id { get; set; }
        [DataMember]
        public ShipmentAddress Return_ShipFrom { get; set; }

        [ForeignKey("Return_BillTo")]
        [DataMember]
        public int? Return_BillTo_Id { get; set; }
        [DataMember]
        public ShipmentAddress Return_BillTo { get; set; }

        [ForeignKey("Importer")]
        [DataMember]
        public int? Importer_Id { get; set; }
        [DataMember]
        public ShipmentAddress Importer { get; set; }

        [ForeignKey("Exporter")]
        [DataMember]
        public int? Exporter_Id { get; set; }
        [DataMember]
        public ShipmentAddress Exporter { get; set; }

        [ForeignKey("Producer")]
        [DataMember]
        public int? Producer_Id { get; set; }
        [DataMember]
        public ShipmentAddress Producer { get; set; }

        [ForeignKey("Origin")]
        [DataMember]
        public int? Origin_Id { get; set; }
        [DataMember]
        public ShipmentAddress Origin { get; set; }

        [ForeignKey("TaxesBillTo")]
        [DataMember]
        public int? TaxesBillTo_Id { get; set; }
        [DataMember]
        public ShipmentAddress TaxesBillTo { get; set; }

        [DataMember]
        public bool SendCustomEmail { get; set; }

        [DataMember]
        public bool EmailSent { get; set; }

        [DataMember]
        public string EmailError { get; set; }

        /// <summary>
        /// Nullable so a shipment with no email attempt stores NULL instead of a default date.
        /// </summary>
        [DataMember]
        public DateTime? LastEmailAttempt { get; set; }

        /// <summary>
        /// Unlike the lists, this is not created by the constructor, so it stays null until
        /// assigned.
        /// </summary>
        [DataMember]
        public ShipmentReturnNotificationEvent ReturnNotification { get; set; }

        [DataMember]
        public List<ShipmentNotificationEvent> NotificationEvents { get; set; }

        [DataMember]
        public bool RebundleEnabled { get; set; }

        [DataMember]
        [MaxLength(50)]
        public String MasterTrackingNumber { get; set; }

        [DataMember]
        [MaxLength(50)]
        public String BookingNumber { get; set; }

        /// <summary>
        /// Charges come in parallel sets (unprefixed, List*, Markup* and Billed*), each with total,
        /// base, special and discount, and some with a fuel surcharge; the class stores them
        /// independently and derives none from another, so whoever changes one must update the
        /// related values.
        /// </summary>
        [DataMember]
        public double TotalCharge { get; set; }

        [DataMember]
        public double BaseCharge { get; set; }

        [DataMember]
        public double SpecialCharge { get; set; }

        [DataMember]
        public double DiscountCharge { get; set; }

        [DataMember]
        public double ListTotalCharge { get; set; }

        [DataMember]
        public double ListBaseCharge { get; set; }

        [DataMember]
        public double ListSpecialCharge { get; set; }

        [DataMember]
        public double ListDiscountCharge { get; set; }

        [DataMember]
        public int CommitmentTime { get; set; }

        //Has limit of 20 char
        [DataMember]
        [MaxLength(20)]
        public String Zone { get; set; }

        [DataMember]
        public double MarkupTotalCharge { get; set; }

        [DataMember]
        public double MarkupBaseCharge { get; set; }

        [DataMember]
        public double MarkupSpecialCharge { get; set; }

        [DataMember]
        public double MarkupDiscountCharge { get; set; }

        /// <summary>
        /// Fees attached directly to the shipment; fees for a single package sit on that package's
        /// own AccessorialFees list, and both lists use the same AccessorialFee entity.
        /// </summary>
        [DataMember]
        public List<AccessorialFee> AccessorialFees { get; set; }

        [DataMember]
        public bool ProactiveResponse { get; set; }

        [DataMember]
        [MaxLength(50)]
        public String PickupNumber { get; set; }

        [DataMember]
        public bool ClosedOut { get; set; }

        /// <summary>
        /// Null until set; no foreign key is declared, so the database does not check that the id
        /// exists.
        /// </summary>
        [DataMember]
        public int? CloseoutId { get; set; }

        [DataMember]
        public bool ElectronicCISuccess { get; set; }

        [DataMember]
        public bool EnableBPRS { get; set; }

        [DataMember]
        public int PrinterId { get; set; }

        [DataMember]
        [MaxLength(10)]
        public string LabelType { get; set; }

        [DataMember]
        public bool EODSent { get; set; }

        /// <summary>
        /// Plain int with no navigation or foreign key, so an unset value is stored as 0.
        /// </summary>
        [DataMember]
        public int PackingHeaderId { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string VoidedBy { get; set; }

        [DataMember]
        public DateTime? VoidedDate { get; set; }

        [DataMember]
        public String PackListMessage { get; set; }

        [DataMember]
        public string SpecialQRCodeMessage { get; set; }

        [DataMember]
        public double FuelSurcharge { get; set; }

        [DataMember]
        public double ListFuelSurcharge { get; set; }

        #region Billing Info
        [DataMember]
        public double BilledTotalCharge { get; set; }

        [DataMember]
        public double BilledSpecialCharge { get; set; }

        [DataMember]
        public double BilledDiscountCharge { get; set; }

        [DataMember]
        public double BilledBaseCharge { get; set; }

        [DataMember]
        public double BilledFuelSurcharge { get; set; }
        #endregion

        #region Consolidation
        /// <summary>
        /// Stored as a single string whose format this class neither defines nor parses, unlike
        /// ConsolidatedShipmentId below, which holds one nullable id.
        /// </summary>
        [DataMember]
        public string ConsolidatedShipmentIds { get; set; }

        [DataMember]
        public int? ConsolidatedShipmentId { get; set; }

        [DataMember]
        public DateTime? ConsolidatedDate { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string ConsolidatedBy { get; set; }
        #endregion

        [DataMember]
        [MaxLength(50)]
        public string HazmatEmergencyContact { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string HazmatEmergencyPhone { get; set; }

        [DataMember]
        public bool IsBatchProcessed { get; set; }

        /// <summary>
        /// Optional link to a BatchEntry; null leaves the shipment outside any batch entry, and
        /// this class does not tie it to the IsBatchProcessed flag above.
        /// </summary>
        [ForeignKey("BatchEntry")]
        [DataMember]
        public int? BatchEntry_Id { get; set; }

        [DataMember]
        public BatchEntry BatchEntry { get; set; }

        #region Open Distribution
        [DataMember]
        public bool EnableOD { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string ODFacilityType { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string ODFacilityName { get; set; }

        [DataMember]
        public bool ODIsTray { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string ODMailClass { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string ODMailClassOther { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string LineHaulHub { get; set; }
        #endregion

        /// <summary>
        /// Shipment-level tracking fields; ShipmentPackage carries its own set, and nothing here
        /// rolls package values up to the shipment.
        /// </summary>
        [DataMember]
        [MaxLength(150)]
        public string TrackingStatus { get; set; }

        [DataMember]
        public DateTime? DeliveryDate { get; set; }

        [DataMember]
        public DateTime? EstimatedDeliveryDate { get; set; }

        [DataMember]
        [MaxLength(75)]
        public string TrackingLocation { get; set; }

        [DataMember]
        public DateTime? LastTracked { get; set; }

        [DataMember]
        public bool TrackingComplete { get; set; }
    }

    /// <summary>
    /// A fee row that can belong to a shipment, a package, or both, since the two foreign keys
    /// below are nullable and independent; with both null it belongs to neither.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class AccessorialFee
    {
        [Key]
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public double FeeAmount { get; set; }

        [DataMember]
        public double FeePercentage { get; set; }

        /// <summary>
        /// Hidden from Json.NET so serializing a fee list does not recurse back into the shipment;
        /// Shipment_Id below still carries the link.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual Shipment Shipment { get; set; }

        [ForeignKey("Shipment")]
        [DataMember]
        public int? Shipment_Id { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual ShipmentPackage Package { get; set; }

        /// <summary>
        /// Named ShipmentPackage_Id rather than Package_Id, unlike the label and item classes, so
        /// queries on the package link must use this name.
        /// </summary>
        [ForeignKey("Package")]
        [DataMember]
        public int? ShipmentPackage_Id { get; set; }

        [DataMember]
        public int Level { get; set; }

        public AccessorialFee() { }
    }

    /// <summary>
    /// An address row referenced by the shipment's role properties; the key is declared here, and
    /// the address fields come from Address.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class ShipmentAddress : Address
    {
        [Key]
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Carries neither DataMember nor JsonIgnore, and the DataContract opt-in alone keeps it
        /// out of serialized output.
        /// </summary>
        public virtual Shipment Shipment { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class ShipmentIntlCommodity : IntlCommodity
    {
        [JsonIgnore]
        [DataMember]
        public virtual Shipment Shipment { get; set; }

        /// <summary>
        /// Non-nullable, so every commodity row needs a parent shipment; when the commodity is
        /// added through Shipment.IntlCommodities, EF fills this in on save, and when it is set by
        /// hand it must name an existing shipment.
        /// </summary>
        [ForeignKey("Shipment")]
        [DataMember]
        public int Shipment_Id { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class ShipmentLTLCommodity : LTLCommodity
    {
        [JsonIgnore]
        [DataMember]
        public virtual Shipment Shipment { get; set; }

        [ForeignKey("Shipment")]
        [DataMember]
        public int Shipment_Id { get; set; }
    }

    /// <summary>
    /// Order lines attached to a shipment; Shipment and Shipment_Id lack DataMember, so neither
    /// appears in serialized output and the link exists only in the database.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class ShipmentOrder
    {
        [Key]
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string PONumber { get; set; }

        [DataMember]
        public DateTime? OrderDate { get; set; }

        [DataMember]
        public double OrderTotal { get; set; }

        [DataMember]
        public string StoreName { get; set; }

        [DataMember]
        public string StoreNumber { get; set; }

        [JsonIgnore]
        public virtual Shipment Shipment { get; set; }

        [ForeignKey("Shipment")]
        public int Shipment_Id { get; set; }
    }

    /// <summary>
    /// Same shape as ShipmentOrder without the store fields, but owned by a PackingHeader through
    /// the required Header_Id.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class PackingOrder
    {
        [Key]
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string PONumber { get; set; }

        [DataMember]
        public DateTime? OrderDate { get; set; }

        [DataMember]
        public double OrderTotal { get; set; }

        [JsonIgnore]
        public virtual PackingHeader Header { get; set; }

        [ForeignKey("Header")]
        public int Header_Id { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class ShipmentPackage : Package
    {
        /// <summary>
        /// Starts labels, fees and items as empty lists, matching Shipment's constructor, so
        /// children can be added at once.
        /// </summary>
        public ShipmentPackage()
        {
            Labels = new List<ShipmentLabel>();
            AccessorialFees = new List<AccessorialFee>();
            Items = new List<ShipmentPackageItem>();
        }
        
        [DataMember]
        [MaxLength(50)]
        public String SSCC { get; set; }

        /// <summary>
        /// Non-unique index, so a tracking number can be looked up directly and may repeat across
        /// packages.
        /// </summary>
        [DataMember]
        [MaxLength(150)]
        [Index("IX_ShipmentPackage_TrackingNumber", IsClustered = false)]
        public String TrackingNumber { get; set; }

        [DataMember]
        [MaxLength(150)]
        public String ReturnTrackingNumber { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual Shipment Shipment { get; set; }

        [ForeignKey("Shipment")]
        [DataMember]
        public int Shipment_Id { get; set; }

        [DataMember]
        [MaxLength(250)]
        public string PackageOrderNumber { get; set; }

        /// <summary>
        /// PackingPackageId and PalletNumber are plain nullable ints with no foreign key, so
        /// nothing checks them against packing or pallet rows.
        /// </summary>
        [DataMember]
        public int? PackingPackageId { get; set; }

        [DataMember]
        public int? PalletNumber { get; set; }

        [DataMember]
        [MaxLength(250)]
        public string VoidID { get; set; }

        [DataMember]
        public List<ShipmentLabel> Labels { get; set; }

        [DataMember]
        public double Total { get; set; }

        [DataMember]
        public double Base { get; set; }

        [DataMember]
        public double Special { get; set; }

        [DataMember]
        public double Discount { get; set; }

        [DataMember]
        public double ListTotal { get; set; }

        [DataMember]
        public double ListBase { get; set; }

        [DataMember]
        public double ListSpecial { get; set; }

        [DataMember]
        public double ListDiscount { get; set; }

        [DataMember]
        public List<AccessorialFee> AccessorialFees { get; set; }

        [DataMember]
        public double BilledWeight { get; set; }

        [DataMember]
        public double MarkupTotal { get; set; }

        [DataMember]
        public double MarkupBase { get; set; }

        [DataMember]
        public double MarkupSpecial { get; set; }

        [DataMember]
        public double MarkupDiscount { get; set; }

        [DataMember]
        public bool BalloonShape { get; set; }

        [DataMember]
        public List<ShipmentPackageItem> Items { get; set; }

        #region Tracking
        [DataMember]
        [MaxLength(150)]
        public string TrackingStatus { get; set; }

        [DataMember]
        public DateTime? DeliveryDate { get; set; }

        /// <summary>
        /// EstimatedDeliveryDate, TrackingLocation and LastTracked have no DataMember, so they are
        /// stored but not serialized, unlike their counterparts on Shipment.
        /// </summary>
        public DateTime? EstimatedDeliveryDate { get; set; }

        [MaxLength(75)]
        public string TrackingLocation { get; set; }

        public DateTime? LastTracked { get; set; }

        [DataMember]
        public bool TrackingComplete { get; set; }        
        #endregion
    }

    /// <summary>
    /// One label for a package, tied to it by the required Package_Id; the LabelType enum comes
    /// from CommonEnums.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class ShipmentLabel
    {
        [Key]
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public LabelType Type { get; set; }

        [DataMember]
        public bool RetreiveFromFile { get; set; }

        /// <summary>
        /// varchar(MAX) is non-Unicode, so characters outside the database code page are not kept;
        /// MaxLength(int.MaxValue) only lifts the length check.
        /// </summary>
        [DataMember]
        [MaxLength(int.MaxValue)]
        [Column(TypeName = "varchar(MAX)")]
        public string Content { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual ShipmentPackage Package { get; set; }

        [ForeignKey("Package")]
        [DataMember]
        public int Package_Id { get; set; }
    }
    
    /// <summary>
    /// A packlist item tied straight to the shipment rather than to a package, through the required
    /// Shipment_Id; none of its own members carry DataMember, so only inherited members marked that
    /// way are serialized.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class ShipmentFreeItem : PacklistItem
    {
        [JsonIgnore]
        public virtual Shipment Shipment { get; set; }

        [ForeignKey("Shipment")]
        public int Shipment_Id { get; set; }

        /// <summary>
        /// Not a data member and not a foreign key, so EF stores it without checking it against any
        /// packing item.
        /// </summary>
        public int? PackingPackageItemId { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class ShipmentPackageItem : PacklistItem
    {
        /// <summary>
        /// Package-level counterpart of ShipmentFreeItem; here Package and Package_Id are data
        /// members, though Package stays hidden from Json.NET.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual ShipmentPackage Package { get; set; }

        [ForeignKey("Package")]
        [DataMember]
        public int Package_Id { get; set; }

        public int? PackingPackageItemId { get; set; }
    }
}
