/*
 * Import column for a batch template, adding a position and a template link to the inherited
 * import field settings.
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
    public class BatchImportField : ImportField
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Position of the column within the template's import, presumably used to order
        /// ImportFields.
        /// </summary>
        [DataMember]
        public int Index { get; set; }
        /// <summary>
        /// Hidden from JSON because BatchTemplate.ImportFields already holds these fields.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual BatchTemplate Template { get; set; }
        [ForeignKey("Template")]
        [DataMember]
        public int BatchTemplate_Id { get; set; }
    }
}
