/*
 * Flat shipment status record. It holds tracking and PO numbers, the current status with its code,
 * reason and description, ship and status-update dates, and delivered and returned flags. It also
 * holds carrier SCAC and name, origin and ship-to addresses, references, signer, weight with unit,
 * package count and an optional estimated delivery.
 */
using System;

namespace GalveNex.Models.ViewModels
{
    public class VMEDIShipment
    {
        public VMEDIShipment()
        {

        }
        public string TrackingNumber { get; set; }
        public string PONumber { get; set; }
        public string CurrentStatus { get; set; }
        public string CurrentLocation { get; set; }
        public DateTime CurrentStatusUpdated { get; set; }
        public DateTime ShipDate { get; set; }
        public Boolean Delivered { get; set; }
        public Boolean Returned { get; set; }
        public string SCAC { get; set; }
        public string CarrierName { get; set; }
        public ShipmentAddress Origin { get; set; }
        public ShipmentAddress ShipTo { get; set; }
        public string ShipperReference { get; set; }
        public string SignedBy { get; set; }
        public string ConsigneeReference { get; set; }
        public string ShipperID { get; set; }
        public string Department { get; set; }
        /// <summary>
        /// Weight is an int with its unit in WeightUoM, so fractional weights cannot be held here,
        /// unlike the double Weight in TrackingResultVM.
        /// </summary>
        public int ShipmentWeight { get; set; }
        public string WeightUoM { get; set; }
        public int NumPackages { get; set; }
        public string CurrentStatusCode { get; set; }
        public string CurrentReasonCode { get; set; }
        public string CurrentStatusDescription { get; set; }
        public DateTime? EstimatedDelivery { get; set; }
    }
}
