/*
 * Carries a wave's line items, wave id, profile and client Guids, and user name;
 * WaveOrderLineItems is null until set.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    public class WavePostVM
    {
        public List<WaveOrderLineItem> WaveOrderLineItems { get; set; }
        public int WaveId { get; set; }
        public Guid ProfileId { get; set; }
        public Guid ClientId { get; set; }
        public string UserName { get; set; }
    }
}
