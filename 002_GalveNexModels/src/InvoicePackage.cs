/*
 * One package row under an invoice shipment, linked by InvoiceShipmentId. EnteredWeight and
 * BilledWeight are kept side by side with no unit stored, and Dimensions is a single string whose
 * format nothing here checks.
 */
using System;

namespace GalveNex.Models
{
    public class InvoicePackage
    {
        public int Id { get; set; }
        public int InvoiceShipmentId { get; set; }
        public string TrackingNumber { get; set; }
        public double EnteredWeight { get; set; }
        public double BilledWeight { get; set; }
        public string Dimensions { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public string ref1 { get; set; }
        public string ref2 { get; set; }
        public string ref3 { get; set; }
        public string ref4 { get; set; }

        public bool? Active { get; set; }
    }
}
