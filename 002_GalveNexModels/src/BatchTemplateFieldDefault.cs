/*
 * Field default stored on a batch template, carrying the same override flag as the per-run
 * default.
 */
using Newtonsoft.Json;
using GalveNex.BaseClasses;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class BatchTemplateFieldDefault : BaseFieldDefault
    {
        [DataMember]
        public bool OverrideValue { get; set; }

        /// <summary>
        /// Left out of both JSON and DataContract output because it lacks DataMember.
        /// </summary>
        [JsonIgnore]
        public virtual BatchTemplate Template { get; set; }
        [ForeignKey("Template"), DataMember]
        public int BatchTemplate_Id { get; set; }
    }
}
