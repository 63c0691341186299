/*
 * Record of one file sent for an ASN account: its path, status text, last error and the times of
 * the last attempt and of success. It links back to its account by key.
 */
using Newtonsoft.Json;
using GalveNex.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class ASNEDITransmission
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// Stays null until a send succeeds; LastTransmissionAttempt can be set while this is still
        /// null.
        /// </summary>
        [DataMember]
        public DateTime? SuccessfullyTransmitted { get; set; }
        [DataMember]
        public string LastTransmissionError { get; set; }
        [DataMember]
        public DateTime? LastTransmissionAttempt { get; set; }
        /// <summary>
        /// Hidden from JSON so that an account serialized with its transmissions does not recurse.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public ASNAccount Account { get; set; }
        [ForeignKey("Account")]
        [DataMember]
        public int Account_Id { get; set; }
    }
}
