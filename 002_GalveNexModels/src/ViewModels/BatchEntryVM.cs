/*
 * Carries a list of batch entries with the numeric batch id and the profile Guid they belong to,
 * serialized under an empty data-contract namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GalveNex.Models;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class BatchEntryVM
    {
        [DataMember]
        public List<BatchEntry> Entries { get; set; }
        [DataMember]
        public int BatchId { get; set; }
        [DataMember]
        public Guid ProfileId { get; set; }
    }
}
