/*
 * Records one file path produced by a closeout, linked to its parent Closeout through the
 * Closeout_Id foreign key. Like Closeout, it hides the parent navigation from JSON and offers ten
 * free-form string slots.
 */
namespace GalveNex.Models
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Namespace = "")]
    public class CloseoutDocument
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Only the path is stored, not the file contents, so moving or deleting the file leaves
        /// this record pointing at nothing.
        /// </summary>
        [DataMember]
        public string DocumentPath { get; set; }

        /// <summary>
        /// Hidden from JSON so that serializing a Closeout's Documents list does not recurse back
        /// into the Closeout.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual Closeout Closeout { get; set; }
        [ForeignKey("Closeout")]
        [DataMember]
        public int Closeout_Id { get; set; }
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
        /// An empty public constructor lets serializers and the data layer create instances; no
        /// lists need initializing here.
        /// </summary>
        public CloseoutDocument()
        {
        }
    }
}
