/*
 * Holds two request payloads. CloseoutVM names the profile, client, station, user and provider id,
 * plus the shipments it carries. RunEODVM carries only the profile, client, station and user.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class CloseoutVM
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

        /// <summary>
        /// The  username sending the shipment
        /// </summary>
        [DataMember]
        public string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// The provider id.
        /// </summary>
        [DataMember]
        public int ProviderId { get; set; }

        /// <summary>
        /// No constructor initializes Shipments, so it is null unless the sender supplies it.
        /// </summary>
        [DataMember]
        public List<Shipment> Shipments { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class RunEODVM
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
    }
    
}
