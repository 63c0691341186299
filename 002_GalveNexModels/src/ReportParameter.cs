/*
 * Stores one report parameter as question, parameter and type strings, plus a list of Document
 * entries that JSON omits but DataContract serialization carries; that list is null until assigned
 * or loaded.
 */
using Newtonsoft.Json;
using GalveNex.Models.BaseClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class ReportParameter
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Question { get; set; }
        [DataMember]
        public string Parameter { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        [JsonIgnore]
        public List<Document> Reports { get; set; }
        
    }
}
