/*
 * Describes a profile for transfer. It holds the profile's identity and API key, feature switches,
 * end-of-day state, email and packing-list settings, and ten free-text udf strings. It also holds
 * the origin address and contact data, and collections of services, translations, rate shops,
 * documents, box types, field defaults, users, business rules, batch templates, end-of-day
 * processes and providers. Newtonsoft.Json attributes sit beside the data-contract ones, so JSON
 * and data-contract output differ for two members. The constructor creates a new API key and every
 * collection except PeopleCanUse.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class ProfileVM
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Symbol { get; set; }
        /// <summary>
        /// The constructor sets this to a fresh random Guid. Json.NET calls that constructor and
        /// then overwrites the key with any payload value. DataContractSerializer skips the
        /// constructor, so it never generates a key.
        /// </summary>
        [DataMember]
        public Guid APIKey { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        /// <summary>
        /// JsonIgnore drops Client from Json.NET output, while DataMember keeps it in data-contract
        /// output; virtual lets a derived type override the accessors.
        /// </summary>
        [DataMember, JsonIgnore]
        public virtual Client Client { get; set; }
        [DataMember]
        public bool TestMode { get; set; }
        [DataMember]
        public bool EnableRebundle { get; set; }
        [DataMember]
        public bool EnableASN { get; set; }
        [DataMember]
        public bool EnableParcel { get; set; }
        [DataMember]
        public bool EnableLTL { get; set; }
        [DataMember]
        public bool EnableCustomEmails { get; set; }
        [DataMember]
        public bool CustomEmails_Consolidated { get; set; }
        [DataMember]
        public bool EnableEODProcess { get; set; }
        /// <summary>
        /// Stored as a string, not a DateTime, so its format is whatever the writer put there.
        /// </summary>
        [DataMember]
        public string EODLastRan { get; set; }
        [DataMember]
        public bool EODRunning { get; set; }
        [DataMember]
        public bool EnableLoadFromBSH { get; set; }
        [DataMember]
        public bool EnableLoadFromIntegration { get; set; }
        [DataMember]
        public bool EnableBatchProcessing { get; set; }
        [DataMember]
        public bool EnableElectronicCI { get; set; }
        [DataMember]
        public bool EnableBoxTypes { get; set; }
        [DataMember]
        public bool EnablePacking { get; set; }
        [DataMember]
        public bool EnableAutoSyncing { get; set; }
        [DataMember]
        public bool PackingQuickMode { get; set; }
        [DataMember]
        public bool ShipAfterPackComplete { get; set; }
        [DataMember]
        public bool AutoCompletePacking { get; set; }
        [DataMember]
        public int IntegrationId { get; set; }
        [DataMember]
        public int DefaultEmailTemplate { get; set; }
        [DataMember]
        public int DefaultEmailServer { get; set; }
        [DataMember]
        public bool AutoValidateShipTo { get; set; }
        [DataMember]
        public bool AutoSaveShipTo { get; set; }
        [DataMember]
        public string RateMethod { get; set; }
        [DataMember]
        public bool EnablePL_LabelCombo { get; set; }
        /// <summary>
        /// Nullable, so a profile may have no template id, unlike the int ids DefaultEmailTemplate
        /// and DefaultEmailServer, which default to 0.
        /// </summary>
        [DataMember]
        public int? PLTemplateId { get; set; }
        [DataMember]
        public string CompanyLogo { get; set; }
        [DataMember]
        public string DefaultPLMessage { get; set; }
        [DataMember]
        public string DefaultPLQRCodeMessage { get; set; }
        [DataMember]
        public bool RequireAlertInitials_Load { get; set; }
        [DataMember]
        public bool RequireAlertInitials_PreShip { get; set; }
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
        [DataMember]
        public ProfileAddress OriginAddress { get; set; }
        /// <summary>
        /// Plain id kept beside the OriginAddress object; both are serialized, and nothing here
        /// keeps them in step.
        /// </summary>
        [DataMember]
        public int OriginAddress_Id { get; set; }
        [DataMember]
        public string Fax { get; set; }
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string CompanyURL { get; set; }
        [DataMember]
        public List<ProfileServiceParcel> ParcelServices { get; set; }
        [DataMember]
        public List<ProfileServiceLTL> LTLServices { get; set; }
        [DataMember]
        public List<ServiceTranslation> ServiceTranslations { get; set; }
        [DataMember]
        public List<CountryTranslation> CountryTranslations { get; set; }
        [DataMember]
        public List<Rateshop> Rateshops { get; set; }
        [DataMember]
        public List<Document> Documents { get; set; }
        [DataMember]
        public List<BoxType> BoxTypes { get; set; }
        [DataMember]
        public List<FieldDefault> FieldDefaults { get; set; }
        /// <summary>
        /// Like Client, this is left out of Json.NET output. The constructor does not create it, so
        /// it is null until assigned.
        /// </summary>
        [DataMember, JsonIgnore]
        public List<Person> PeopleCanUse { get; set; }
        [DataMember]
        public List<EventBusinessRule> BusinessRules { get; set; }
        [DataMember]
        public List<BatchTemplate> BatchTemplates { get; set; }
        [DataMember]
        public List<TrailerEvent> EODProcesses { get; set; }
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public int DisplayPriority { get; set; }
        [DataMember]
        public List<ProfileProviderVM> Providers { get; set; }

        /// <summary>
        /// Each instance gets its own new API key, and every list except PeopleCanUse starts empty,
        /// so code can add to Providers or ParcelServices at once. Bool flags such as TestMode
        /// start false, and int ids start at 0.
        /// </summary>
        public ProfileVM()
        {
            APIKey = Guid.NewGuid();
            Providers = new List<ProfileProviderVM>();
            ParcelServices = new List<ProfileServiceParcel>();
            LTLServices = new List<ProfileServiceLTL>();
            ServiceTranslations = new List<ServiceTranslation>();
            CountryTranslations = new List<CountryTranslation>();
            Rateshops = new List<Rateshop>();
            Documents = new List<Document>();
            BoxTypes = new List<BoxType>();
            FieldDefaults = new List<FieldDefault>();
            BusinessRules = new List<EventBusinessRule>();
            BatchTemplates = new List<BatchTemplate>();
            EODProcesses = new List<TrailerEvent>();
        }
    }
}
