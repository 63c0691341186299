/*
 * Defines event-driven business rules as a tree: each rule has a process and event type, criteria
 * to match, actions to run and optional child rules. Criteria and actions point back to their rule
 * through EventBusinessRule_Id, while child rules point to their parent through the nullable
 * ParentRule_Id, so top-level rules have it null. A rule can belong to a profile (optional) and to
 * a client, and every back link is hidden from JSON so serialization walks only downward.
 */
namespace GalveNex.Models
{
    using static GalveNex.Models.Enums.BusinessRules;
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Namespace = "")]
    public class EventBusinessRule
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string PlainText { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// ProcessType and the other enums used here come from the BusinessRules enums through the
        /// static using.
        /// </summary>
        [DataMember]
        public ProcessType Process { get; set; }
        /// <summary>
        /// EventType is a free string, so matching it against raised events depends on exact text.
        /// </summary>
        [DataMember]
        public string EventType { get; set; }
        [DataMember]
        public List<BusinessRuleCriteria> Criteria { get; set; }
        [DataMember]
        public List<BusinessRuleAction> Actions { get; set; }
        [DataMember]
        public List<EventBusinessRule> ChildRules { get; set; }
        /// <summary>
        /// Priority is an int with no range set here; the order it implies is decided by the code
        /// that evaluates rules.
        /// </summary>
        [DataMember]
        public int Priority { get; set; }
        [DataMember]
        public bool Activated { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual Profile Profile { get; set; }
        /// <summary>
        /// Nullable, so a rule need not belong to a profile; 0 would be an invalid key, null means
        /// none.
        /// </summary>
        [DataMember]
        [ForeignKey("Profile")]
        public int? Profile_Id { get; set; }

        /// <summary>
        /// The parent navigation and ChildRules form the two sides of the self-reference that
        /// builds the rule tree.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual EventBusinessRule ParentRule { get; set; }
        [DataMember]
        [ForeignKey("ParentRule")]
        public int? ParentRule_Id { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual Client Client { get; set; }

        /// <summary>
        /// Starting with empty lists lets a rule be built up by adding criteria, actions and
        /// children directly.
        /// </summary>
        public EventBusinessRule()
        {
            Criteria = new List<BusinessRuleCriteria>();
            Actions = new List<BusinessRuleAction>();
            ChildRules = new List<EventBusinessRule>();
        }
    }

    /// <summary>
    /// One condition of a rule: it selects a value from an object, compares it with Value using
    /// Comparer, and may also check it against ValidationRegex.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class BusinessRuleCriteria
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public ObjectType Object { get; set; }
        /// <summary>
        /// ObjectIndex and ParentIndex are plain ints with no constraint here; their meaning comes
        /// from the rule engine that reads them.
        /// </summary>
        [DataMember]
        public int ObjectIndex { get; set; }
        [DataMember]
        public int ParentIndex { get; set; }
        [DataMember]
        public string Selector { get; set; }
        [DataMember]
        public RuleComparer Comparer { get; set; }
        [DataMember]
        public string ValidationRegex { get; set; }
        [DataMember]
        public string Value { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual EventBusinessRule EventBusinessRule { get; set; }
        [DataMember]
        [ForeignKey("EventBusinessRule")]
        public int EventBusinessRule_Id { get; set; }
    }

    /// <summary>
    /// An action run by a rule; its behaviour fields come from DynamicAction, and this class adds
    /// only the key and the rule link.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class BusinessRuleAction : BaseClasses.DynamicAction
    {
        [Key]
        [DataMember]
        public int Id { get; set; }

        [JsonIgnore]
        [DataMember]
        public virtual EventBusinessRule EventBusinessRule { get; set; }
        [DataMember]
        [ForeignKey("EventBusinessRule")]
        public int EventBusinessRule_Id { get; set; }

        /// <summary>
        /// DocumentParameters is inherited, and the constructor gives it an empty list so
        /// parameters can be added straight away.
        /// </summary>
        public BusinessRuleAction()
        {
            DocumentParameters = new List<BaseClasses.DynamicReportParameter>();
        }
    }
}
