/*
 * Request payload giving profile and client Guids, station and user names, and a UseClient flag
 * that is false unless set.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class SendEmailsVM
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
        public bool UseClient
        {
            get;
            set;
        }
    }
}
