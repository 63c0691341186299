/*
 * One execution pass over a batch process's entries, with mode flags, label type, station and
 * merchant, audit data, progress counters and scheduling times. Its Entries hold the per-entry
 * results and its Defaults hold field values that apply to this run.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class BatchRun
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Not virtual, so Entity Framework will not lazy-load the process; it must be included or
        /// attached explicitly.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public BatchProcess BatchProcess { get; set; }
        /// <summary>
        /// Entity Framework's naming conventions do not match the underscored name, so the
        /// ForeignKey attribute links the run to its BatchProcess.
        /// </summary>
        [ForeignKey("BatchProcess")]
        [DataMember]
        public int BatchProcess_Id { get; set; }
        /// <summary>
        /// Stored as given; nothing here makes RunNumber unique within a process.
        /// </summary>
        [DataMember]
        public int RunNumber { get; set; }
        [DataMember]
        public bool PDFMode { get; set; }
        [DataMember]
        public bool SlowMode { get; set; }
        [DataMember]
        public string LabelType { get; set; }
        [DataMember]
        public int StationId { get; set; }
        [DataMember]
        public int MerchantId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public string CompletedBy { get; set; }
        [DataMember]
        public DateTime? CompletedDate { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// ActiveIndex and TotalOrders are plain counters; nothing here keeps ActiveIndex within
        /// zero and TotalOrders.
        /// </summary>
        [DataMember]
        public int ActiveIndex { get; set; }
        [DataMember]
        public int TotalOrders { get; set; }
        [DataMember]
        public string ResultsEmail { get; set; }
        [DataMember]
        public List<BatchRunEntry> Entries { get; set; }
        [DataMember]
        public List<BatchRunFieldDefault> Defaults { get; set; }
        /// <summary>
        /// StartedDate stays null until the run begins, and ScheduledStartDate is null for runs
        /// with no schedule.
        /// </summary>
        [DataMember]
        public DateTime? StartedDate { get; set; }
        [DataMember]
        public DateTime? ScheduledStartDate { get; set; }

        /// <summary>
        /// Both lists start empty so entries and defaults can be added at once.
        /// </summary>
        public BatchRun()
        {
            Entries = new List<BatchRunEntry>();
            Defaults = new List<BatchRunFieldDefault>();
        }
    }
}
