/*
 * Defines the stored and serialized record for a client account: its key, options and feature
 * flags, plus lists of the related records that hang off it, such as providers, profiles,
 * stations, email settings, rules and reports. Members marked DataMember take part in data
 * contract serialization under an empty XML namespace, while the unmarked lists and the secret and
 * token fields are left out of that contract. The constructor gives each new instance a fresh
 * random API key and empty lists for most collections, so callers can add children at once without
 * a null check.
 */
namespace GalveNex.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    /// <summary>
    /// Serializable allows binary serialization of every field, while DataContract limits contract
    /// serialization to the DataMember members; the two therefore carry different sets of data.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class Client
    {
        #region Client Basics 
            /// <summary>
            /// Primary key of the client row; Key marks it explicitly rather than leaving it to
            /// naming convention.
            /// </summary>
            [Key]
            [DataMember]
            public int Id { get; set; }
            [DataMember]
            public string IconLocation { get; set; }
            [DataMember]
            public int OTID { get; set; }
            [DataMember]
            public List<Provider> Providers { get; set; }
            [DataMember]
            public List<Integration> Integrations { get; set; }
            [DataMember]
            public List<Profile> Profiles { get; set; }
            [DataMember]
            public List<Station> Stations { get; set; }
            /// <summary>
            /// Addresses carries no DataMember, so a data contract round trip drops it even though
            /// the constructor fills it with an empty list.
            /// </summary>
            public List<ABAddress> Addresses { get; set; }
            [DataMember]
            public List<Person> People { get; set; }
            /// <summary>
            /// Items, Uploads and Waves (below) are likewise left out of the data contract and
            /// travel only with the in-memory object.
            /// </summary>
            public List<ItemBookItem> Items { get; set; }
            public List<Upload> Uploads { get; set; }
            [DataMember]
            public List<EmailTemplate> EmailTemplates { get; set; }
            [DataMember]
            public List<EmailServer> EmailServers { get; set; }
            [DataMember]
            public List<LabelMappingHeader> LabelMappings { get; set; }
            public List<Wave> Waves { get; set; }
        #endregion

        #region Options
            [DataMember]
            public bool AllowDuplicateOrderLoading { get; set; }
            [DataMember]
            public string PlainText { get; set; }
            [DataMember]
            public string Referal { get; set; }
        #endregion // Options
        #region Flags
            [DataMember]
            public bool GlobalEOD { get; set; }
            [DataMember]
            public bool OrderEntryOverwriteOnImport { get; set; }
            /// <summary>
            /// ClientSecret and RefreshTokenExpirationDays are not DataMembers, so serializing a
            /// Client through the data contract never emits them.
            /// </summary>
            public string ClientSecret { get; set; } 
            public int RefreshTokenExpirationDays { get; set; }
            /// <summary>
            /// The unique index makes the store reject a second client with the same key, and
            /// Required forbids an unset value; the constructor's Guid.NewGuid keeps new instances
            /// from colliding in practice.
            /// </summary>
            [Index(IsUnique = true)]
            [Required]
            [DataMember]
            public Guid APIKey { get; set; }
            [DataMember]
            public string InternalNotes { get; set; }
            [DataMember]
            public int MaxShipmentCount { get; set; }
            [DataMember]
            public int TimesExceededTier { get; set; }
            [DataMember]
            public bool Deleted { get; set; }
            [DataMember]
            public bool EnableOrderTrack { get; set; }
            [DataMember]
            public bool EnableBatch { get; set; }
            [DataMember]
            public bool EnablePacking { get; set; }
            [DataMember]
            public bool EnableASN { get; set; }
            [DataMember]
            public bool EnableEmailNotifications { get; set; }
            [DataMember]
            public bool EnableProfiles { get; set; }
            [DataMember]
            public bool EnableBusinessLogic { get; set; }
            [DataMember]
            public bool EnableMerchant { get; set; }
            [DataMember]
            public bool EnableOrderEntry { get; set; }
            [DataMember]
            public bool EnableLabelMapping { get; set; }
            [DataMember]
            public bool UseManagedLTL { get; set; }
            [DataMember]
            public bool EnableCustomReports { get; set; }
        #endregion // Flags
        #region Translations
            [DataMember]
            public List<ServiceTranslation> ServiceTranslations { get; set; }
            [DataMember]
            public List<CountryTranslation> CountryTranslations { get; set; }
        #endregion // Translations
        #region Report Management
            [DataMember]
            public List<Document> Documents { get; set; }
        #endregion // Report Management
        #region Business Logic
            [DataMember]
            public List<EventBusinessRule> BusinessRules { get; set; }
        #endregion // Business Logic
        #region Batching
            [DataMember]
            public List<BatchTemplate> BatchTemplates { get; set; }
        #endregion // Batching
        #region Flat Rate
            [DataMember]
            public List<FieldDefault> FieldDefaults { get; set; }
        #endregion // Flat Rate
        #region Custom Reports
            [DataMember]
            public List<CustomReport> CustomReports { get; set; }
        #endregion // Custom Reports
        /// <summary>
        /// A data contract deserializer does not call constructors, so a Client read that way has
        /// null for any list missing from the payload; only code that runs this constructor gets
        /// the empty lists and new key. When the data layer loads a stored row, the generated key
        /// here is replaced by the stored APIKey value.
        /// </summary>
        public Client()
        {
            // A new random key is produced per instance, so copying a client by constructing a new
            // one and copying fields must set APIKey explicitly or it will get a different key.
            APIKey = Guid.NewGuid();
            Providers = new List<Provider>();
            Documents = new List<Document>();
            Profiles = new List<Profile>();
            Stations = new List<Station>();
            Addresses = new List<ABAddress>();
            People = new List<Person>();
            Items = new List<ItemBookItem>();
            Uploads = new List<Upload>();
            EmailServers = new List<EmailServer>();
            EmailTemplates = new List<EmailTemplate>();
            ServiceTranslations = new List<ServiceTranslation>();
            CountryTranslations = new List<CountryTranslation>();
            FieldDefaults = new List<FieldDefault>();
            BusinessRules = new List<EventBusinessRule>();
            BatchTemplates = new List<BatchTemplate>();
            Integrations = new List<Integration>();
            Waves = new List<Wave>();
            CustomReports = new List<CustomReport>();
        }
    }
}
