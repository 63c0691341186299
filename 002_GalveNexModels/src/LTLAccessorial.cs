/*
 * One accessorial row owned by an LTLCarrier and joined to it by Carrier_Id. AccessorialType and
 * ChargeType are enums brought in from ManageLTL by a static using. Value is a bare double that
 * the class itself never applies.
 */
using static GalveNex.Models.Enums.ManageLTL;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GalveNex.Models
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class LTLAccessorial
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        [DataMember]
        public string ServiceCode { get; set; }
        [DataMember]
        public AccesorialTypes AccessorialType { get; set; }
        [DataMember]
        public ChargeTypes ChargeType { get; set; }
        [DataMember]
        public double Value { get; set; }
        /// <summary>
        /// JsonIgnore keeps JSON output of a carrier's Accessorials from looping back through this
        /// reference.
        /// </summary>
        [DataMember]
        [JsonIgnore]
        public virtual LTLCarrier Carrier { get; set; }
        [ForeignKey("Carrier")]
        [DataMember]
        public int Carrier_Id { get; set; }
    }
}
