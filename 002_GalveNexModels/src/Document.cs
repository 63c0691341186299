/*
 * Describes a report or label document: where its template lives, its language, the query text,
 * output file naming and label placement. It owns a list of parameters and can be linked to many
 * profiles and many clients, and both of those links are kept out of JSON output.
 */
namespace GalveNex.Models
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Namespace = "")]
    public class Document
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string Language { get; set; }
        /// <summary>
        /// Queries is one string; how several queries are separated inside it is decided by the
        /// code that reads it.
        /// </summary>
        [DataMember]
        public string Queries { get; set; }
        [DataMember]
        public string FileNameFormat { get; set; }
        [DataMember]
        public bool ShowColumnNames { get; set; }
        [DataMember]
        public bool FindSingleRecord { get; set; }
        [DataMember]
        public string DisplayOnPage { get; set; }
        /// <summary>
        /// LabelX, LabelY and LabelRotation are plain ints with no unit or range declared here; a
        /// zero value is indistinguishable from unset.
        /// </summary>
        [DataMember]
        public int LabelX { get; set; }
        [DataMember]
        public int LabelY { get; set; }
        [DataMember]
        public int LabelRotation { get; set; }

        /// <summary>
        /// ICollection lets the data layer supply its own collection type when loading, while the
        /// constructor supplies a List for new objects.
        /// </summary>
        [DataMember]
        public ICollection<ReportParameter> Parameters { get; set; }

        [JsonIgnore]
        [DataMember]
        public ICollection<Profile> Profiles { get; set; }
        /// <summary>
        /// Profiles and Clients together let one document be shared across owners rather than
        /// belonging to a single one.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public ICollection<Client> Clients { get; set; }

        #region Constructors
        /// <summary>
        /// The constructor prepares Parameters and Profiles only, so Clients starts as null on a
        /// new Document.
        /// </summary>
        public Document()
        {
            Parameters = new List<ReportParameter>();
            Profiles = new List<Profile>();
        }
        #endregion // Constructors
    }
}
