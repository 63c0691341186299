/*
 * Top-level batch job for a profile, holding the entries to process and the runs made over them
 * along with audit names and dates. It may be built from a template. The constructor prepares
 * empty entry and run lists and gives each new process its own random key.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace ="")]
    public class BatchProcess
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Set to a fresh Guid in the constructor; a deserializer that supplies this member
        /// overwrites that value afterwards.
        /// </summary>
        [DataMember]
        public Guid APIKey { get; set; }
        [JsonIgnore]
        [DataMember]
        public virtual Profile Profile { get; set; }
        [ForeignKey("Profile")]
        [DataMember]
        public int Profile_Id { get; set; }
        /// <summary>
        /// Nullable and without a navigation, so a process can exist without a template and the
        /// template is never loaded through this class.
        /// </summary>
        [DataMember]
        public int? BatchTemplate_Id { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public bool IsIntegrated { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public List<BatchEntry> BatchEntries { get; set; }
        [DataMember]
        public List<BatchRun> BatchRuns { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime EditedDate { get; set; }
        [DataMember]
        public string EditedBy { get; set; }
        /// <summary>
        /// Both completion fields stay null until the process is marked complete.
        /// </summary>
        [DataMember]
        public DateTime? CompletedDate { get; set; }
        [DataMember]
        public string CompletedBy { get; set; }

        /// <summary>
        /// A new Guid is drawn here, so two processes created in memory never share a key before
        /// one is saved.
        /// </summary>
        public BatchProcess()
        {
            BatchRuns = new List<BatchRun>();
            BatchEntries = new List<BatchEntry>();
            APIKey = Guid.NewGuid();
        }
    }
}
