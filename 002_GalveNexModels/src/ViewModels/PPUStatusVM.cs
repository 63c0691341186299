/*
 * Reports progress for one PPU value: per-order entries with UPC and status, errors, and total and
 * shipped order counts.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    public class PPUStatusVM
    {
        public PPUStatusVM()
        {
            this.PPUEntries = new List<PPUEntry>();
            this.Errors = new List<ErrorVM>();
        }
        public String PPU { get; set; }
        public List<PPUEntry> PPUEntries { get; set; }
        public List<ErrorVM> Errors { get; set; }
        /// <summary>
        /// Both counts are set separately and are not derived from PPUEntries; each defaults to 0.
        /// </summary>
        public int totalOrders { get; set; }
        public int shippedOrders { get; set; }
    }
    public class PPUEntry
    {
        public String OrderNumber { get; set; }
        public String UPC { get; set; }
        public String Status { get; set; }
    }
}
