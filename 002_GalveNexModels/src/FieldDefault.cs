/*
 * Stores a default value for a field within a given process, owned by a profile or a client; the
 * field and value members themselves come from BaseFieldDefault.
 */
namespace GalveNex.Models
{
    using static GalveNex.Models.Enums.BusinessRules;
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Namespace = "")]
    public class FieldDefault : GalveNex.BaseClasses.BaseFieldDefault
    {
        #region Properties
        [DataMember]
        public ProcessType Process { get; set; }

        /// <summary>
        /// Both owner links are hidden from JSON and have no explicit foreign key field here.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual Profile Profile { get; set; }
        [JsonIgnore]
        [DataMember]
        public virtual Client Client { get; set; }
        #endregion // Properties
    }
}
