/*
 * Join record between a batch run and a batch entry, storing the status and error for that entry
 * in that run. One entry can therefore show different results across runs.
 */
using Newtonsoft.Json;
using GalveNex.Models.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class BatchRunEntry
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Both navigations are hidden from JSON because run and entry each list these records.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public BatchRun BatchRun { get; set; }
        [ForeignKey("BatchRun")]
        [DataMember]
        public int BatchRun_Id { get; set; }
        [JsonIgnore]
        [DataMember]
        public BatchEntry Entry { get; set; }
        /// <summary>
        /// Unlike BatchRun_Id, no ForeignKey attribute names this column.
        /// </summary>
        [DataMember]
        public int Entry_Id { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
