/*
 * One order line inside a batch process. It holds order identifiers and ship-to text, a status and
 * error message, ten free text fields, and a link to the shipment produced for it. Its BatchRuns
 * list holds the join records that show how each run handled this entry.
 */
using Newtonsoft.Json;
using GalveNex.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class BatchEntry
    {
        /// <summary>
        /// Key, database identity and data member set together; Id is assigned on insert.
        /// </summary>
        [Key, DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity), DataMember]
        public int Id { get; set; }

        /// <summary>
        /// The parent process is kept out of JSON to avoid a loop through
        /// BatchProcess.BatchEntries.
        /// </summary>
        [JsonIgnore, DataMember]
        public BatchProcess BatchProcess { get; set; }

        [ForeignKey("BatchProcess"), DataMember]
        public int BatchProcess_Id { get; set; }

        /// <summary>
        /// Unlike the parent and shipment links, the order is serialized along with the entry.
        /// </summary>
        [DataMember]
        public Order Order { get; set; }

        /// <summary>
        /// These number fields are separate columns, so an entry can carry them even when Order is
        /// not loaded.
        /// </summary>
        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string CONumber { get; set; }

        [DataMember]
        public string PONumber { get; set; }

        [DataMember]
        public string ShipTo { get; set; }

        [DataMember]
        public List<BatchRunEntry> BatchRuns { get; set; }

        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Virtual so Entity Framework can lazy-load it, and left out of JSON.
        /// </summary>
        [JsonIgnore, DataMember]
        public virtual Shipment Shipment { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// udf1 to udf10 are uninterpreted text slots with no length limits set here.
        /// </summary>
        [DataMember]
        public string udf1 { get; set; }

        [DataMember]
        public string udf2 { get; set; }

        [DataMember]
        public string udf3 { get; set; }

        [DataMember]
        public string udf4 { get; set; }

        [DataMember]
        public string udf5 { get; set; }

        [DataMember]
        public string udf6 { get; set; }

        [DataMember]
        public string udf7 { get; set; }

        [DataMember]
        public string udf8 { get; set; }

        [DataMember]
        public string udf9 { get; set; }

        [DataMember]
        public string udf10 { get; set; }

        /// <summary>
        /// Only BatchRuns is given an empty list; Order and Shipment stay null until assigned.
        /// </summary>
        public BatchEntry()
        {
            BatchRuns = new List<BatchRunEntry>();
        }
    }
}
