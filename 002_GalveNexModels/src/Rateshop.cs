/*
 * Describes a rate-shopping configuration attached to a profile, its list of services, and the
 * business rules under each service, forming a three-level tree linked by integer foreign keys.
 * Each child keeps a JsonIgnore back reference to its parent, so JSON output walks the tree
 * downward only, while DataMember still marks those references for DataContract serialization.
 */
using Newtonsoft.Json;
using GalveNex.Models.BaseClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class Rateshop
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string APIKey { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        [DataMember]
        public string SortBy { get; set; }
        [DataMember]
        public string DisplayInList { get; set; }
        /// <summary>
        /// No initializer, so Services is null on a new Rateshop until assigned or loaded, unlike
        /// BusinessRules, which RateshopService's constructor seeds.
        /// </summary>
        [DataMember]
        public List<RateshopService> Services { get; set; }
        [DataMember]
        public int DisplayPriority { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual Profile Profile { get; set; }
        [ForeignKey("Profile")]
        [DataMember]
        public int Profile_Id { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class RateshopService
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        [DataMember]
        public string ServiceCode { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual Rateshop Rateshop { get; set; }
        /// <summary>
        /// The ForeignKey argument must match the navigation property name Rateshop exactly; the
        /// key property itself is spelled RateShop_Id.
        /// </summary>
        [ForeignKey("Rateshop")]
        [DataMember]
        public int RateShop_Id { get; set; }
        [DataMember]
        public List<RateshopServiceBusinessRule> BusinessRules { get; set; }

        public RateshopService()
        {
            this.BusinessRules = new List<RateshopServiceBusinessRule>();
        }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class RateshopServiceBusinessRule : DynamicAction
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        [JsonIgnore]
        public virtual RateshopService Service { get; set; }
        [ForeignKey("Service")]
        [DataMember]
        public int Service_Id { get; set; }
    }
}
