/*
 * Named package size with a display priority and a numeric value, tied to one profile.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class BoxType
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// A string here, unlike the Guid key on BatchProcess, and nothing in this class fills it
        /// in.
        /// </summary>
        [DataMember]
        public string APIKey { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        /// <summary>
        /// Free text, so any parsing into separate measurements happens elsewhere.
        /// </summary>
        [DataMember]
        public string Dimensions { get; set; }
        [DataMember]
        public double Value { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public int DisplayPriority { get; set; }
        /// <summary>
        /// The profile has no foreign-key property in this class, so Entity Framework manages its
        /// column.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual Profile Profile { get; set; }
    }
    
}
