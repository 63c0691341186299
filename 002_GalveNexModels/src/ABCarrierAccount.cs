/*
 * Carrier account number kept for one address-book entry, optionally tied to a location. It
 * references its address both by navigation and by Address_Id.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class ABCarrierAccount
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Carrier { get; set; }
        [DataMember]
        public string AccountNum { get; set; }
        /// <summary>
        /// Excluded from JSON so that serializing an address with its accounts does not loop back
        /// into the address.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual ABAddress Address { get; set; }
        /// <summary>
        /// Address_Id is the stored key behind the Address navigation.
        /// </summary>
        [ForeignKey("Address")]
        [DataMember]
        public int Address_Id { get; set; }
        [DataMember]
        public string LocationId { get; set; }
    }
}
