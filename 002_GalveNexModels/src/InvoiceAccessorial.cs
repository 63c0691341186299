/*
 * Extends InvoiceAccessorialFees with ids tying one accessorial line to a shipment, an invoice and
 * a package; these ints are 0 when unset, and Active keeps null distinct from false.
 */
using GalveNex.Models.BaseClasses;

namespace GalveNex.Models
{
    public class InvoiceAccessorial : InvoiceAccessorialFees
    {
        public int Id { get; set; }
        public int InvoiceShipmentId { get; set; }
        public int InvoiceId { get; set; }
        public int InvoicePackageId { get; set; }
        public bool Invoiced { get; set; }
        public string Source { get; set; }
        public int Quantity { get; set; }
        public bool? Active { get; set; }
    }
}
