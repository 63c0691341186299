/*
 * Defines the stored and serialized shape of a provider: account and login fields, tracking and
 * FTP settings, fuel surcharge and token state. It also defines two child types: tracking-number
 * generation settings, referenced separately for parcel and LTL, and billing addresses owned by
 * one provider. Every property declared here carries DataMember, so DataContractSerializer writes
 * it with an empty XML namespace, while Newtonsoft JSON skips members marked JsonIgnore. Key and
 * ForeignKey tell a data-annotation mapper each row's identity and which integer holds each link.
 */
using Newtonsoft.Json;
using GalveNex.Models.BaseClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class Provider
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Engine { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        [DataMember]
        public string CarrierName { get; set; }
        [DataMember]
        public string CarrierMeter { get; set; }
        [DataMember]
        public string CarrierAccount { get; set; }
        [DataMember]
        public string CarrierAccessKey { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public bool EnablePickups { get; set; }
        /// <summary>
        /// DefaultValue only describes the default to serializers and tools; the value starts false
        /// because that is the bool default.
        /// </summary>
        [DefaultValue(false)]
        [DataMember]
        public bool GenerateTrackingNumber_Parcel { get; set; }
        /// <summary>
        /// The ForeignKey argument names the navigation property below; int? makes the link
        /// optional, so null means no parcel settings row.
        /// </summary>
        [ForeignKey("GenerateTrackingSettings_Parcel")]
        [DataMember]
        public int? GenerateTrackingSettings_Parcel_Id { get; set; }
        [DataMember]
        public TrackingGenerationSettings GenerateTrackingSettings_Parcel { get; set; }
        [DefaultValue(false)]
        [DataMember]
        public bool GenerateTrackingNumber_LTL { get; set; }
        /// <summary>
        /// This key is separate from the parcel one, so parcel and LTL may point at different
        /// settings rows or at the same row.
        /// </summary>
        [ForeignKey("GenerateTrackingSettings_LTL")]
        [DataMember]
        public int? GenerateTrackingSettings_LTL_Id { get; set; }
        [DataMember]
        public TrackingGenerationSettings GenerateTrackingSettings_LTL { get; set; }
        [DataMember]
        public string SmartPostHub { get; set; }
        [DataMember]
        public bool HandlesAutomaticReturns { get; set; }
        [DataMember]
        public List<Closeout> Closeouts { get; set; }
        [DataMember]
        public int CloseoutSequenceId { get; set; }
        [DataMember]
        public List<ProviderAddress> BillingAddresses { get; set; }
        [DataMember]
        public string SCAC { get; set; }
        [DataMember]
        public bool UseDensity { get; set; }
        [DataMember]
        public double DIMFactor { get; set; }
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
        public string udf9 { get; set; }
        [DataMember]
        public string udf10 { get; set; }

        /// <summary>
        /// JsonIgnore drops this from JSON but DataMember keeps it in DataContract output; with no
        /// initializer it is null until assigned or loaded.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual ICollection<ProviderProfile> Profiles { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual Client Client { get; set; }

        [DataMember]
        public bool EnableAutoTrack { get; set; }

        [DataMember]
        public bool TrackingUpdateRunning { get; set; }

        [DataMember]
        public DateTime? TrackingLastUpdated { get; set; }

        /// <summary>
        /// MaxLength bounds validation and mapped column width: a 21-character value fails, and
        /// null passes.
        /// </summary>
        [DataMember]
        [MaxLength(20)]
        public string TrackingSource { get; set; }

        [DataMember]
        public bool TrackingFTPUseSFTP { get; set; }

        [DataMember]
        [MaxLength(30)]
        public string TrackingFTPServer { get; set; }

        [DataMember]
        public int? TrackingFTPPort { get; set; }

        [DataMember]
        [MaxLength(30)]
        public string TrackingFTPUsername { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string TrackingFTPPassword { get; set; }

        [DataMember]
        [MaxLength(50)]
        public string TrackingFTPRemotePath { get; set; }

        /// <summary>
        /// At most one character per separator; null and empty both pass the length check.
        /// </summary>
        [DataMember]
        [MaxLength(1)]
        public string TrackingEDILineSeparator { get; set; }

        [DataMember]
        [MaxLength(1)]
        public string TrackingEDIFieldSeparator { get; set; }

        [DataMember]
        public bool TrackingEDIValidateTransactionNumber { get; set; }

        [DataMember]
        public double FuelSurcharge { get; set; }

        [DataMember]
        public DateTime? FuelSurchargeUpdated { get; set; }

        [DataMember]
        public bool NeedsLoginToken { get; set; }

        [DataMember]
        public DateTime? LoginTokenExpiration { get; set; }

        [DataMember]
        public string LoginToken { get; set; }

        [DataMember]
        public string RefreshToken { get; set; }

        /// <summary>
        /// DataContractSerializer creates objects without running this constructor, so a
        /// deserialized Provider whose payload omits Closeouts or BillingAddresses has them null,
        /// not empty.
        /// </summary>
        public Provider()
        {
            this.BillingAddresses = new List<ProviderAddress>();
            this.Closeouts = new List<Closeout>();
        }
    }

    /// <summary>
    /// Has no back reference to Provider, so the link can be navigated only from the provider's two
    /// keys.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class TrackingGenerationSettings
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string TrackingPrefix { get; set; }
        [DataMember]
        public string TrackingSuffix { get; set; }
        /// <summary>
        /// Both counters are nullable, so unset differs from zero; this type sets no relation
        /// between CurrentTracking and MaxTracking.
        /// </summary>
        [DataMember]
        public int? MaxTracking { get; set; }
        [DataMember]
        public int? CurrentTracking { get; set; }
        [DataMember]
        public GalveNex.Enums.CommonEnums.TrackingFormat? TrackingFormat { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class ProviderAddress : Address
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// JsonIgnore stops Newtonsoft following BillingAddresses into each address and back to its
        /// provider, which its default settings reject as a self-referencing loop.
        /// </summary>
        [DataMember]
        [JsonIgnore]
        public virtual Provider Provider { get; set; }
        /// <summary>
        /// Non-nullable, so every address row must name an owning provider.
        /// </summary>
        [DataMember]
        [ForeignKey("Provider")]
        public int Provider_Id { get; set; }
        [DataMember]
        public string CarrierAccount { get; set; }
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string PlainText { get; set; }
    }
}
