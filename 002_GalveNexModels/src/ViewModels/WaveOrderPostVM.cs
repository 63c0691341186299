/*
 * One order line in a wave: order number, ship-to, product code, status, description and quantity,
 * with ids for the record, wave, order and line item, plus profile and client Guids.
 */
using System;

namespace GalveNex.Models.ViewModels
{
    public class WaveOrderPostVM
    {
        public string OrderNumber { get; set; }
        public string ShipTo { get; set; }
        public string ProductCode { get; set; }
        public string Status { get; set; }
        public string ItemDescription { get; set; }
        public int Quantity { get; set; }
        public int Id { get; set; }
        public int WaveId { get; set; }
        public int OrderId { get; set; }
        public int OrderLineItemId { get; set; }
        public Guid ProfileId { get; set; }
        public Guid ClientId { get; set; }


    }
}
