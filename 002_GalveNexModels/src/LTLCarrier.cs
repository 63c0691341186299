/*
 * One LTL carrier setup for a client, owning four child lists: accessorials, rates, services and
 * LTLFAK rows. Each child class shown here links back with a Carrier reference and Carrier_Id. The
 * tracking fields describe a number range with a current position, a prefix, a suffix and a
 * check-digit format. This class neither advances CurrentTrackingNumber nor keeps it between
 * TrackingLow and TrackingHigh.
 */
using GalveNex.Models.BaseClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class LTLCarrier
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public Guid ClientId { get; set; }
        [DataMember]
        public Guid APIKey { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        [DataMember]
        public string Engine { get; set; }
        [DataMember]
        public string CarrierAccount { get; set; }
        [DataMember]
        public string SCAC { get; set; }
        [DataMember]
        public int CurrentTrackingNumber { get; set; }
        [DataMember]
        public int TrackingLow { get; set; }
        [DataMember]
        public int TrackingHigh { get; set; }
        [DataMember]
        public string TrackingCheckDigitFormat { get; set; }
        [DataMember]
        public string TrackingPrefex { get; set; }
        [DataMember]
        public string TrackingSuffix { get; set; }
        [DataMember]
        public List<LTLAccessorial> Accessorials { get; set; }
        [DataMember]
        public List<LTLRate> Rates { get; set; }
        [DataMember]
        public List<LTLService> Services { get; set; }
        [DataMember]
        public List<LTLFAK> FAKS { get; set; }
        [DataMember]
        public bool Deleted { get; set; }

        /// <summary>
        /// New carriers start with empty lists so callers can Add without a null check;
        /// DataContractSerializer skips constructors, so deserialized objects get these lists only
        /// from the payload.
        /// </summary>
        public LTLCarrier()
        {
            Accessorials = new List<LTLAccessorial>();
            Rates = new List<LTLRate>();
            Services = new List<LTLService>();
            FAKS = new List<LTLFAK>();
        }
    }
}
