/*
 * One shipment on an invoice, linked up through InvoiceId and down through three child collections
 * for packages, accessorials and corrected addresses. None of the collections is initialized, so
 * each is null until assigned. Charges come in two parallel sets of four doubles, customer and
 * carrier, each with total, base, special and discount parts. The class only stores these values
 * and derives none of them from another.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models
{
    public class InvoiceShipment
    {
        public int Id { get; set; }
        public int InvoiceId { get; set; }
        public string CarrierName { get; set; }
        public int TotalPackageCount { get; set; }
        /// <summary>
        /// Each service flag is a nullable bool, so null (not recorded) stays distinct from false.
        /// </summary>
        public bool? SaturdayDelivery { get; set; }
        public bool? SaturdayPickup { get; set; }
        public bool? ResidentialDelivery { get; set; }
        public bool? ResidentialPickup { get; set; }
        public bool? RestrictedDelivery { get; set; }
        public bool? RestrictedPickup { get; set; }
        public bool? HolidayDelivery { get; set; }
        public bool? HolidayPickup { get; set; }
        public bool? ShipmentIsLTL { get; set; }
        public string ref1 { get; set; }
        public string ref2 { get; set; }
        public string ref3 { get; set; }
        public string ref4 { get; set; }
        public int ShipToId { get; set; }
        public int ShipFromId { get; set; }
        public int BillToId { get; set; }
        public int OriginId { get; set; }
        public string MasterTrackingNumber { get; set; }
        public double CustomerTotalCharge { get; set; }
        public double CustomerBaseCharge { get; set; }
        public double CustomerSpecialCharge { get; set; }
        public double CustomerDiscountCharge { get; set; }
        public double CarrierTotalCharge { get; set; }
        public double CarrierBaseCharge { get; set; }
        public double CarrierSpecialCharge { get; set; }
        public double CarrierDiscountCharge { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public DateTime? EntryDate { get; set; }
        public string Zone { get; set; }

        public ICollection<InvoicePackage> InvoicePackages { get; set; }
        public ICollection<InvoiceAccessorial> InvoiceAccessorials { get; set; }
        public ICollection<InvoiceShipmentAddress> InvoiceShipmentAddresses { get; set; }

        public bool? Active { get; set; }
        public int ShipmentId { get; set; }
        /// <summary>
        /// This is nullable here, unlike Invoice.Provider_Id, so a shipment can lack a provider id
        /// even though an invoice always holds an int.
        /// </summary>
        public int? Provider_Id { get; set; }
    }
}
