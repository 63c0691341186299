/*
 * Field default that applies to a single batch run, built on the shared field-default base plus an
 * override flag.
 */
using Newtonsoft.Json;
using GalveNex.BaseClasses;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class BatchRunFieldDefault : BaseFieldDefault
    {
        [DataMember]
        public bool OverrideValue { get; set; }

        /// <summary>
        /// Having no DataMember on an opted-in DataContract class, this link is left out of XML as
        /// well as JSON.
        /// </summary>
        [JsonIgnore]
        public BatchRun BatchRun { get; set; }
        [ForeignKey("BatchRun"), DataMember]
        public int BatchRun_Id { get; set; }
    }
}
