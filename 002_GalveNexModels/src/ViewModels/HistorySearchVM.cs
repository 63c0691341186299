/*
 * Holds criteria for a shipment history search: ship-date bounds, status flags, profile scope and
 * free-form conditions. Each condition is a SearchFieldVM that pairs a field name, comparer, value
 * and conjunction.
 */
using static GalveNex.Models.Enums.BusinessRules;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class HistorySearchVM
    {
        [DataMember]
        public int NumberOfResults { get; set; }
        [DataMember]
        public DateTime? ShipDate_Low { get; set; }
        [DataMember]
        public DateTime? ShipDate_High { get; set; }
        [DataMember]
        public bool IsShippedOrders { get; set; }
        [DataMember]
        public bool Voided { get; set; }
        [DataMember]
        public bool IsProcessingOrders { get; set; }
        [DataMember]
        public bool IsPickedOrders { get; set; }
        [DataMember]
        public bool SearchAllProfiles { get; set; }
        [DataMember]
        public Guid ProfileId { get; set; }
        [DataMember]
        public List<SearchFieldVM> CustomParameters { get; set; }
        [DataMember]
        public string MasterShipmentNumber { get; set; }
        /// <summary>
        /// Starts CustomParameters as an empty list so callers can add conditions without a null
        /// check; DataContractSerializer does not run this constructor when deserializing, so the
        /// list can still arrive null.
        /// </summary>
        public HistorySearchVM()
        {
            this.CustomParameters = new List<SearchFieldVM>();
        }

        [DataMember]
        public Guid ClientId { get; set; }
    }

    /// <summary>
    /// A single condition, whose Comparer and Conjunction use the RuleComparer and RuleConjunction
    /// enums brought in by the static using of BusinessRules.
    /// </summary>
    [DataContract(Namespace = "")]
    [Serializable]
    public class SearchFieldVM
    {
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public RuleComparer Comparer { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public RuleConjunction Conjunction { get; set; }
    }
}
