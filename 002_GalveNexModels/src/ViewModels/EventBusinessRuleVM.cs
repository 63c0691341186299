/*
 * Wraps one EventBusinessRule with optional profile and client Guids and an integer ParentId,
 * which stays 0 when unset.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class EventBusinessRuleVM
    {
        [DataMember]
        public EventBusinessRule BusinessRule { get; set; }
        [DataMember]
        public Guid? ProfileId { get; set; }
        [DataMember]
        public int ParentId { get; set; }
        [DataMember]
        public Guid? ClientId { get; set; }

    }
}
