/*
 * Holds settings for a scale tied to a station: parity and port, weight position and length,
 * command and mask strings, HID vendor and product ids, and TCP address fields, all side by side
 * in one record. Nothing here checks which group of fields applies.
 */
using GalveNex.Models.BaseClasses;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class Scale
    {
        [DataMember]
        public string Parity { get; set; }
        [DataMember]
        public string Port { get; set; }
        [DataMember]
        public int WeightStartPos { get; set; }
        [DataMember]
        public int WeightLength { get; set; }
        [DataMember]
        public string WeighCommand { get; set; }
        [DataMember]
        public int WeighTimeout { get; set; }
        [DataMember]
        public string ETX { get; set; }
        [DataMember]
        public string GoodValue { get; set; }
        [DataMember]
        public string GoodMask { get; set; }
        [DataMember]
        public string MotionMask { get; set; }
        [DataMember]
        public string MotionValue { get; set; }
        [DataMember]
        public string ZeroMask { get; set; }
        [DataMember]
        public string ZeroValue { get; set; }
        [DataMember]
        public string TareCommand { get; set; }
        [DataMember]
        public int StatusPos { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string HIDVendorID { get; set; }
        [DataMember]
        public string HIDProductID { get; set; }

        [DataMember]
        public string TCPURL { get; set; }
        [DataMember]
        public int TCPPort { get; set; }

        /// <summary>
        /// Excluded from JSON so that serializing a scale does not pull in its station.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual GalveNex.Models.Station Station { get; set; }
        /// <summary>
        /// Station_Id is both primary key and foreign key, so each station can have at most one
        /// Scale row, and a Scale cannot exist without its station's id.
        /// </summary>
        [Key]
        [ForeignKey("Station")]
        [DataMember]
        public int Station_Id { get; set; }
    }
}
