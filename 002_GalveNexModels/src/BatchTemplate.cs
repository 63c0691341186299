/*
 * Reusable batch setup with mode flags, file-import settings and import columns, integration
 * settings with search fields, and field defaults. It is linked to a client and to the profiles
 * that use it, and both of those links are hidden from JSON.
 */
using Newtonsoft.Json;
using GalveNex.BaseClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class BatchTemplate
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Symbol { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        [DataMember]
        public bool PDFMode { get; set; }
        [DataMember]
        public bool SlowMode { get; set; }
        [DataMember]
        public bool IsFileImport { get; set; }
        [DataMember]
        public bool HeadersIncluded { get; set; }
        /// <summary>
        /// Filled when IsFileImport is set, while SearchFields go with IsIntegrated; nothing here
        /// stops both from being set at once.
        /// </summary>
        [DataMember]
        public List<BatchImportField> ImportFields { get; set; }
        [DataMember]
        public bool IsIntegrated { get; set; }
        [DataMember]
        public string IntegrationSymbol { get; set; }
        [DataMember]
        public List<BatchSearchField> SearchFields { get; set; }
        [DataMember]
        public List<BatchTemplateFieldDefault> Defaults { get; set; }
        [JsonIgnore]
        [DataMember]
        public virtual List<Profile> Profiles { get; set; }
        /// <summary>
        /// The client has no foreign-key property in this class, so Entity Framework maps its
        /// column.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual Client Client { get; set; }

        /// <summary>
        /// Only the three child lists are created; Profiles and Client stay null until loaded or
        /// assigned.
        /// </summary>
        public BatchTemplate()
        {
            ImportFields = new List<BatchImportField>();
            SearchFields = new List<BatchSearchField>();
            Defaults = new List<BatchTemplateFieldDefault>();
        }
    }
}
