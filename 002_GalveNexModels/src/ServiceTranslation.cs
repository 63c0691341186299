/*
 * Maps a service code to a host service code with a description, owned by a profile and a client,
 * and attaches per-field default values to each translation. Each default records an object type
 * from the BusinessRules enums, a field name and the default as a string.
 */
using GalveNex.Models.BaseClasses;
using static GalveNex.Models.Enums.BusinessRules;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class ServiceTranslation
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string ServiceCode { get; set; }
        [DataMember]
        public string HostServiceCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Neither Profile nor Client has an id property here, so their key columns follow the
        /// mapper's conventions; both are left out of JSON.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual Profile Profile { get; set; }
        [DataMember]
        public List<ServiceTranslationDefault> Defaults { get; set; }
        [JsonIgnore]
        [DataMember]
        public virtual Client Client { get; set; }

        public ServiceTranslation()
        {
            this.Defaults = new List<ServiceTranslationDefault>();
        }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class ServiceTranslationDefault
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [JsonIgnore]
        [DataMember]
        public virtual ServiceTranslation Service { get; set; }
        /// <summary>
        /// Required link: each default belongs to exactly one translation.
        /// </summary>
        [ForeignKey("Service")]
        [DataMember]
        public int Service_Id { get; set; }
        [DataMember]
        public ObjectType Object { get; set; }
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public string DefaultValue { get; set; }
    }
}
