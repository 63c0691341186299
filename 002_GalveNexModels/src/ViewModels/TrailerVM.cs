/*
 * Carries a trailer request. It names the profile and client Guids, station and user names, and
 * engine and action strings. It also holds free-form input data, an optional date, and a Closeout
 * with its shipments. There is no constructor, so CloseOut and CloseoutShipments are null until
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GalveNex.Models;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class TrailerVM
    {
        [DataMember]
        public Guid ProfileId { get; set; }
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
        public string Engine { get; set; }

        [DataMember]
        public string Action
        {
            get;
            set;
        }

        /// <summary>
        /// A plain string, so any structure inside it is agreed between sender and receiver.
        /// </summary>
        [DataMember]
        public string InData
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

        [DataMember]
        public Closeout CloseOut
        {
            get;
            set;
        }

        [DataMember]
        public List<Shipment> CloseoutShipments
        {
            get;
            set;
        }

        [DataMember]
        public Guid ClientId { get; set; }
    }
}
