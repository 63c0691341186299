/*
 * Per-package tracking data: tracking number, status and location, with nullable actual and
 * estimated delivery dates that stay null when unknown.
 */
using GalveNex.Models;
using System;

namespace GalveNex.Models.ViewModels
{
    public class TrackingResultsPackageVM
    {
        #region |header|
        //main shipment
        public string TrackingNumber { get; set; }
        public string TrackingStatus { get; set; }
        public string TrackingLocation { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public DateTime? EstimatedDeliveryDate { get; set; }
        #endregion
    }
}
