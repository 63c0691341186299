/*
 * Describes one EDI transaction as a node in a tree. It holds position, ID, name, required kind,
 * MaxUse and Repeat counts, requirement rules, its own fields and nested child transactions, plus
 * flags for counting it in a summary and trimming trailing characters.
 */
using GalveNex.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class EDITransactionVM
    {
        [DataMember] public int Position { get; set; }
        [DataMember] public string ID { get; set; }
        [DataMember] public string TransName { get; set; }
        [DataMember] public EDIEnums.RequiredTypes Required { get; set; }
        [DataMember] public int MaxUse { get; set; }
        [DataMember] public int Repeat { get; set; }
        [DataMember] public List<EDITransactionVM> Transactions { get; set; }
        [DataMember] public List<EDIRequirementVM> Requirements { get; set; }
        [DataMember] public bool CountInTransactionSummary { get; set; }
        [DataMember] public bool TrimTrailingCharacters { get; set; }
        [DataMember] public List<EDIFieldVM> Fields { get; set; }

        /// <summary>
        /// Creates Transactions and Requirements but leaves Fields null, while the full constructor
        /// creates all three.
        /// </summary>
        public EDITransactionVM()
        {
            Transactions = new List<EDITransactionVM>();
            Requirements = new List<EDIRequirementVM>();
        }

        /// <summary>
        /// countInSummary defaults to true and trim to false, so a call with only the six leading
        /// arguments counts the transaction and does not trim.
        /// </summary>
        public EDITransactionVM(int position, string id, string transName, EDIEnums.RequiredTypes req, 
                                    int maxUse, int repeat, List<EDIRequirementVM> requirements = null, 
                                    bool countInSummary = true, bool trim = false)
        {
            Position = position;
            ID = id;
            TransName = transName;
            Required = req;
            MaxUse = maxUse;
            Repeat = repeat;
            // A null argument becomes a new empty list, so Requirements is not null right after
            // this constructor, and a non-null list is kept by reference.
            Requirements = requirements == null ? new List<EDIRequirementVM>() : requirements;
            CountInTransactionSummary = countInSummary;
            TrimTrailingCharacters = trim;
            Fields = new List<EDIFieldVM>();
            Transactions = new List<EDITransactionVM>();
        }
    }
}
