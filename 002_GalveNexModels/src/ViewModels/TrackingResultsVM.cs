/*
 * Returns tracking outcomes. TrackingResultsVM wraps a list of TrackingResultVM items along with
 * batch-level errors and alerts. Each TrackingResultVM holds one shipment's or package's status,
 * location, dates, origin, ship-to, carrier, service and weight, plus its own errors and alerts.
 * Both constructors create empty lists, so problems can be recorded at either level without null
 * checks.
 */
using GalveNex.Models;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    public class TrackingResultsVM
    {
        [DataMember]
        public List<TrackingResultVM> results { get; set; }
        [DataMember]
        public List<ErrorVM> Errors { get; set; }
        [DataMember]
        public List<AlertVM> Alerts { get; set; }
        public TrackingResultsVM()
        {
            results = new List<TrackingResultVM>();
            Errors = new List<ErrorVM>();
            Alerts = new List<AlertVM>();
        }
    }

    public class TrackingResultVM
    {
        #region |header|
        //main shipment
        [DataMember]
        public string TrackingNumber { get; set; }
        [DataMember]
        public int ShipmentId { get; set; }
        /// <summary>
        /// Nullable, matching TrackingRequestVM.PackageId, so a result can carry no package id.
        /// </summary>
        [DataMember]
        public int? PackageId { get; set; }
        [DataMember]
        public string TrackingStatus { get; set; }
        /// <summary>
        /// This flag is kept apart from the TrackingStatus text and DeliveryDate; nothing here
        /// derives one from the others.
        /// </summary>
        [DataMember]
        public bool TrackingComplete { get; set; }
        [DataMember]
        public string TrackingLocation { get; set; }
        [DataMember]
        public DateTime? LastUpdated { get; set; }
        [DataMember]
        public DateTime? DeliveryDate { get; set; }
        [DataMember]
        public DateTime? EstimatedDeliveryDate { get; set; }
        [DataMember]
        public string Origin { get; set; }
        [DataMember]
        public string ShipTo { get; set; }
        [DataMember]
        public string Carrier { get; set; }
        [DataMember]
        public string Service { get; set; }
        [DataMember]
        public double Weight { get; set; }
        #endregion

        [DataMember]
        public List<ErrorVM> Errors { get; set; }
        [DataMember]
        public List<AlertVM> Alerts { get; set; }
        public TrackingResultVM()
        {
            Errors = new List<ErrorVM>();
            Alerts = new List<AlertVM>();
        }
    }
}
