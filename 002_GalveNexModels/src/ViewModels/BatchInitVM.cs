/*
 * Carries the settings needed to start a batch run: the merchant, station, batch and run it
 * belongs to, output modes, label type, field defaults, profile, order-status choice, an optional
 * start time and a results email. Every property is a data member, so all of them are written out
 * under an empty data-contract namespace.
 */
using GalveNex.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class BatchInitVM

    {
        [DataMember]
        public int MerchantId { get; set; }

        [DataMember]
        public int StationId { get; set; }

        [DataMember]
        public int BatchId { get; set; }
        [DataMember]
        public int BatchRunId { get; set; }
        [DataMember]
        public bool PDFMode { get; set; }
        [DataMember]
        public bool SlowMode { get; set; }
        [DataMember]
        public bool RateOnly { get; set; }
        [DataMember]
        public string LabelType { get; set; }
        [DataMember]
        public List<BatchRunFieldDefault> Defaults { get; set; }
        [DataMember]
        public Guid ProfileId { get; set; }
        [DataMember]
        public bool UpdateOrderStatus { get; set; }
        /// <summary>
        /// Null means no scheduled start was given.
        /// </summary>
        [DataMember]
        public DateTime? ScheduledStartDate { get; set; }
        [DataMember]
        public string ResultsEmail { get; set; }
    }
}
