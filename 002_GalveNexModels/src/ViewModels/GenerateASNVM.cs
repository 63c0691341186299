/*
 * Request payload naming the profile, client, station and user, with an optional date and a
 * transmission id.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class GenerateASNVM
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

        /// <summary>
        /// Nullable, so a caller may omit the date; TransmissionId, being an int, is 0 when not
        /// sent.
        /// </summary>
        [DataMember]
        public DateTime? InDate
        {
            get;
            set;
        }

        [DataMember]
        public int TransmissionId
        {
            get;
            set;
        }
    }
}
