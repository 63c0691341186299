/*
 * Carries a list of EventBusinessRule items with a non-nullable profile Guid and, unlike the
 * single-rule wrapper, no client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class EventBusinessRulesVM
    {
        [DataMember]
        public List<EventBusinessRule> BusinessRules { get; set; }
        [DataMember]
        public Guid ProfileId { get; set; }
    }
}
