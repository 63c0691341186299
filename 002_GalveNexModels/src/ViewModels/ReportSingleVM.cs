/*
 * Identifies a single report request by document and record ids, together with the profile,
 * station, user and client.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class ReportSingleVM
    {
        /// <summary>
        /// Both ids are plain ints, so an unset one reads as 0.
        /// </summary>
        [DataMember()]
        public
        int DocumentId { get; set; }
        [DataMember()]
        public
        int RecordId { get; set; }
        [DataMember()]
        public
        Guid ProfileId { get; set; }
        [DataMember()]
        public
        string StationName { get; set; }
        [DataMember()]
        public
        string Username { get; set; }
        [DataMember()]
        public
        Guid ClientId { get; set; }
    }
}
