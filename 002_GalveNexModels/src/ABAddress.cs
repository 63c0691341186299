/*
 * Address-book entry that adds client ownership, a required code, contact details, free text
 * fields and a list of carrier accounts to the base address. It is stored through Entity Framework
 * and sent over the wire by both DataContract and JSON serializers, and each carrier account
 * points back to it.
 */
using GalveNex.Models.BaseClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class ABAddress : Address
    {
        /// <summary>
        /// The database assigns Id on insert, so a new entry keeps zero until it is saved.
        /// </summary>
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int ClientId { get; set; }
        /// <summary>
        /// Required and a 50-character limit are checked by validation and the database schema, not
        /// by the setter.
        /// </summary>
        [StringLength(50)]
        [Required]
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string UDF1 { get; set; }
        [DataMember]
        public string UDF2 { get; set; }
        [DataMember]
        public string UDF3 { get; set; }
        [DataMember]
        public bool Disabled { get; set; }
        [DataMember]
        public bool Residential { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public List<ABCarrierAccount> CarrierAccounts { get; set; }

        public ABAddress()
        {
            // Starting with an empty list lets callers add accounts without a null check;
            // DataContractSerializer skips constructors, so the list can still be null after that
            // kind of deserialization.
            CarrierAccounts = new List<ABCarrierAccount>();
        }
    }
}
