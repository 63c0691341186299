/*
 * Describes a user-defined report: a key, a name field, a deleted flag, and the search and data
 * fields it exposes. Each field type derives from BaseFieldDefault and points back to its report
 * through CustomReport_Id, while the report links to its client and to the people attached to it.
 * RuleComparer comes from the BusinessRules enums through the static using.
 */
namespace GalveNex.Models
{
    using static GalveNex.Models.Enums.BusinessRules;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations.Schema;

    [Serializable]
    [DataContract(Namespace = "")]
    public class CustomReport
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// MaxLength(40) caps the stored key; a Guid in its usual 36-character text form fits, but
        /// longer values fail validation.
        /// </summary>
        [MaxLength(40)]
        [DataMember]
        public string ApiKey { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        /// <summary>
        /// Deleted is a flag, so removed reports stay in the table and queries must filter on it.
        /// </summary>
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public List<CustomReportSearchField> SearchFields { get; set; }
        [DataMember]
        public List<CustomReportDataField> DataFields { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual Client Client { get; set; }
        /// <summary>
        /// People is hidden from JSON and, unlike Client, not virtual, so it is not loaded on first
        /// access and stays null unless loaded or assigned.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public List<Person> People { get; set; }
    }

    /// <summary>
    /// A column shown in the report output; DataType is a free string up to 20 characters rather
    /// than a typed enum.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class CustomReportDataField : GalveNex.BaseClasses.BaseFieldDefault
    {
        [DataMember]
        [MaxLength(20)]
        public string DataType { get; set; }
        /// <summary>
        /// Index orders the columns, and nothing here stops two fields sharing the same value.
        /// </summary>
        [DataMember]
        public int Index { get; set; }
        [MaxLength(50)]
        [DataMember]
        public string FieldCaption { get; set; }
        [DataMember]
        public bool Visible { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual CustomReport CustomReport { get; set; }
        [DataMember]
        [ForeignKey("CustomReport")]
        public int CustomReport_Id { get; set; }
    }

    /// <summary>
    /// A filter the report offers to users; DefaultComparer preselects how the entered value is
    /// compared.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class CustomReportSearchField : GalveNex.BaseClasses.BaseFieldDefault
    {
        [MaxLength(50)]
        [DataMember]
        public string FieldCaption { get; set; }
        [DataMember]
        public RuleComparer DefaultComparer { get; set; }
        [DataMember]
        public bool Visible { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual CustomReport CustomReport { get; set; }
        [DataMember]
        [ForeignKey("CustomReport")]
        public int CustomReport_Id { get; set; }
    }
}
