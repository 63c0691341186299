/*
 * Holds one EDI document definition: identity fields (code, name, version, author, trading
 * partner), three terminator strings, the top-level transaction list, an error list and a
 * transaction count.
 */
using GalveNex.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class EDIFileVM
    {
        [DataMember] public List<EDITransactionVM> Transactions { get; set; }
        [DataMember] public string Code { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Version { get; set; }
        [DataMember] public string Author { get; set; }
        [DataMember] public string TradingPartner { get; set; }
        [DataMember] public string TransactionTerminator { get; set; }
        [DataMember] public string FieldTerminator { get; set; }
        [DataMember] public string ComponentElementTerminator { get; set; }
        [DataMember] public List<ErrorVM> Errors { get; set; }
        /// <summary>
        /// TransactionCount is a plain stored int, and nothing here updates it when Transactions
        /// changes.
        /// </summary>
        [DataMember] public int TransactionCount { get; set; }

        public EDIFileVM()
        {
            this.Transactions = new List<EDITransactionVM>();
            this.Errors = new List<ErrorVM>();
        }

        /// <summary>
        /// Both constructors create empty Transactions and Errors lists. This one also sets the
        /// five identity fields but leaves the terminators null and TransactionCount at 0.
        /// </summary>
        public EDIFileVM(string code, string name, string version, string author, string partner)
        {
            Code = code;
            Name = name;
            Version = version;
            Author = author;
            TradingPartner = partner;
            this.Transactions = new List<EDITransactionVM>();
            this.Errors = new List<ErrorVM>();
        }
    }
}
