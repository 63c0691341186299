/*
 * One rate row for an LTLCarrier, keyed by service code, rate type, origin zip and ComClass. The
 * destination is either a single zip or a low-high zip range. The doubles from MinCharge through
 * TL, plus PerPallet, are stored side by side. The class holds no rule for choosing among them or
 * applying them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GalveNex.Models
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class LTLRate
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string ServiceCode { get; set; }
        [DataMember]
        public string RateType { get; set; }
        /// <summary>
        /// Zips are strings, so leading zeros are kept; the class does not check that
        /// DestinationZip_Low is at or below DestinationZip_High.
        /// </summary>
        [DataMember]
        public string OriginZip { get; set; }
        [DataMember]
        public string DestinationZip { get; set; }
        [DataMember]
        public string DestinationZip_Low { get; set; }
        [DataMember]
        public string DestinationZip_High { get; set; }
        [DataMember]
        public double ComClass { get; set; }
        [DataMember]
        public double MinCharge { get; set; }
        [DataMember]
        public double MinL1C { get; set; }
        [DataMember]
        public double M1C { get; set; }
        [DataMember]
        public double L5C { get; set; }
        [DataMember]
        public double M5C { get; set; }
        [DataMember]
        public double M1M { get; set; }
        [DataMember]
        public double M2M { get; set; }
        [DataMember]
        public double M5M { get; set; }
        [DataMember]
        public double M10M { get; set; }
        [DataMember]
        public double M15M { get; set; }
        [DataMember]
        public double M20M { get; set; }
        [DataMember]
        public double M25M { get; set; }
        [DataMember]
        public double M30M { get; set; }
        [DataMember]
        public double M40M { get; set; }
        [DataMember]
        public double TL { get; set; }
        /// <summary>
        /// TNT is an int, 0 when unset.
        /// </summary>
        [DataMember]
        public int TNT { get; set; }
        [DataMember]
        public double PerPallet { get; set; }
        /// <summary>
        /// JsonIgnore keeps a carrier's Rates from serializing back into the carrier.
        /// </summary>
        [DataMember]
        [JsonIgnore]
        public virtual LTLCarrier Carrier { get; set; }
        [ForeignKey("Carrier")]
        [DataMember]
        public int Carrier_Id { get; set; }
    }
}
