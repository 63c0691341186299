/*
 * A plain invoice header that points to its source file through InvoiceFileId and holds its
 * shipments in InvoiceShipments, which is null until assigned; Active is three-valued.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models
{
    public class Invoice
    {
        public int Id { get; set; }
        public int Provider_Id { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public double Total { get; set; }
        public string Currency { get; set; }
        public string Type { get; set; }

        public int CustomerInvoiceId { get; set; }
        public int InvoiceFileId { get; set; }

        public ICollection<InvoiceShipment> InvoiceShipments { get; set; }

        public bool? Active { get; set; }
    }
}
