/*
 * Carries the inputs and output of a rate analysis: an optional date range, profile and client, an
 * output file name and any error.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class RateAnalysisVM
    {
        /// <summary>
        /// Both bounds are nullable, and nothing here checks that MinDate precedes MaxDate.
        /// </summary>
        [DataMember]
        public DateTime? MinDate { get; set; }
        [DataMember]
        public DateTime? MaxDate { get; set; }
        [DataMember]
        public Guid? ProfileId { get; set; }
        [DataMember]
        public string OutFile { get; set; }
        [DataMember]   
        public ErrorVM Error { get; set; }
        [DataMember]
        public Guid? ClientId { get; set; }
    }
}
