/*
 * Pairs a report document with a profile, station, user and client.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class ReportVM
    {
        /// <summary>
        /// The class has no constructor, so this is null until assigned.
        /// </summary>
        [DataMember()]
        public
        Document Report { get; set; }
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
