/*
 * Records one uploaded invoice file, with its storage name and path, its parse Status plus a text
 * StatusLog, and the Invoices linked to it. Status is nullable, so null means no status has been
 * set, and Invoices is null until assigned.
 */
using GalveNex.Enums;
using System;
using System.Collections.Generic;

namespace GalveNex.Models
{
    public class InvoiceFile
    {
        public int Id { get; set; }
        public string Label { get; set; }
        public string FileOriginalName { get; set; }
        public double FileVersion { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public DateTime UploadedOn { get; set; }
        public CommonEnums.FileParseStatus? Status { get; set; }
        public string StatusLog { get; set; }
        public int Provider_Id { get; set; }

        public ICollection<Invoice> Invoices { get; set; }

        public bool? Active { get; set; }
    }
}
