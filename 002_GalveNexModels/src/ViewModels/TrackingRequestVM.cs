/*
 * Identifies a shipment to track by shipment id, optional package id, load id, service code, ship
 * date, tracking number, void id and profile Guid.
 */
using System;

namespace GalveNex.Models.ViewModels
{
    public class TrackingRequestVM
    {
        public int ShipmentId { get; set; }
        public int? PackageId { get; set; }
        public string LoadId { get; set; }
        public string ServiceCode { get; set; }
        public DateTime ShipDate { get; set; }
        public string TrackingNumber { get; set; }
        public string VoidID { get; set; }
        public Guid ProfileId { get; set; }
    }
}
