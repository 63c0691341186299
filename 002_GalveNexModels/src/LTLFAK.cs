/*
 * One LTLFAK row owned by an LTLCarrier through Carrier_Id, pairing an InClass value with an
 * OutClass value as doubles. JsonIgnore keeps the Carrier reference out of JSON, which stops a
 * carrier's FAKS list from looping back to its carrier.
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
    public class LTLFAK
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        [DataMember]
        public double InClass { get; set; }
        [DataMember]
        public double OutClass { get; set; }
        [DataMember]
        [JsonIgnore]
        public virtual LTLCarrier Carrier { get; set; }
        [ForeignKey("Carrier")]
        [DataMember]
        public int Carrier_Id { get; set; }
    }
}
