/*
 * Models one closeout run for a provider: a sequence number, the run date, the documents it
 * produced and ten free-form string slots. The Provider link is kept out of JSON output, and the
 * plain Provider_Id field carries the relationship instead, which the constructor complements by
 * starting with an empty document list.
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
    public class Closeout
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// SequenceId is separate from the Id key, so numbering per provider or per run can follow
        /// its own rules.
        /// </summary>
        [DataMember]
        public int SequenceId { get; set; }
        [DataMember]
        public List<CloseoutDocument> Documents { get; set; }
        [DataMember]
        public DateTime RunDate { get; set; }

        /// <summary>
        /// JsonIgnore keeps Json.NET from walking back to the provider and its lists, which avoids
        /// cycles; data contract serialization still includes it because of DataMember.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual Provider Provider { get; set; }
        /// <summary>
        /// ForeignKey ties this int to the Provider navigation, so setting Provider_Id alone is
        /// enough to link a closeout without loading the provider.
        /// </summary>
        [ForeignKey("Provider")]
        [DataMember]
        public int Provider_Id { get; set; }
        /// <summary>
        /// udf1 to udf10 are untyped string slots with no length limit declared here; their meaning
        /// is set by the code that fills them.
        /// </summary>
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

        public Closeout()
        {
            Documents = new List<CloseoutDocument>();
        }
    }
}
