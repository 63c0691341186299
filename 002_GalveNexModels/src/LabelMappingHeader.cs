/*
 * One label layout for a client, grouping its LabelMappingItem entries in Items, and each item
 * points back through LabelMappingHeader_Id. The constructor starts Items empty, and the Client
 * reference is kept out of JSON. AppendLabel and Landscape are stored flags the class itself never
 * acts on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GalveNex.Models
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class LabelMappingHeader
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string APIKey { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public bool AppendLabel { get; set; }
        [DataMember]
        public bool Landscape { get; set; }
        [DataMember]
        public List<LabelMappingItem> Items { get; set; }

        public LabelMappingHeader()
        {
            Items = new List<LabelMappingItem>();
        }
        [DataMember]
        [JsonIgnore]
        public virtual Client Client { get; set; }
    }
}
