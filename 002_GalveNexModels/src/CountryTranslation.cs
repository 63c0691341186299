/*
 * Maps a country value to a host country code, owned either by a profile or by a client through
 * navigation properties that no explicit foreign key field backs.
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
    public class CountryTranslation
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string HostCountryCode { get; set; }

        /// <summary>
        /// Both navigations are hidden from JSON, so a serialized translation carries no owner
        /// information.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual Profile Profile { get; set; }
        [JsonIgnore]
        [DataMember]
        public virtual Client Client { get; set; }
    }
}
