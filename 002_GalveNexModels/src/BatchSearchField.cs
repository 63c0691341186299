/*
 * Search field for an integrated batch template, extending the view-model search field with a key
 * and a template link.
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
    public class BatchSearchField : IntegrationSearchFieldVM
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Hidden from JSON because BatchTemplate.SearchFields already holds these fields.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual BatchTemplate Template { get; set; }
        [ForeignKey("Template")]
        [DataMember]
        public int BatchTemplate_Id { get; set; }
    }
}
