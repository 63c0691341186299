/*
 * Request payload giving profile and client Guids, station and user names, and an optional date;
 * InDate is nullable, so it may be left out.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class UpdateHostVM
    {
        [DataMember]
        public Guid ProfileId { get; set; }
        [DataMember]
        public Guid ClientId { get; set; }
        [DataMember]
        public string StationName
        {
            get;
            set;
        }

        [DataMember]
        public string UserName
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? InDate
        {
            get;
            set;
        }
    }
}
