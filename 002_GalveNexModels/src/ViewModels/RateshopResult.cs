/*
 * Holds one rate quote for a service. The charge is split into total, base, special and discount
 * parts in three sets: plain, List and Markup. It also holds commitment time, zone, billed weight,
 * an error, an IgnoreResult flag and the shipment that was rated.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class RateshopResult
    {
        [DataMember()]
        public
        int ID { get; set; }
        [DataMember()]
        public
        string ServiceCode { get; set; }
        [DataMember()]
        public
        string ServiceName { get; set; }
        [DataMember()]
        public
        string Engine { get; set; }
        /// <summary>
        /// Each Total is stored as given. Nothing in this class adds up the matching Base, Special
        /// and Discount, so the four figures agree only if the producer set them that way.
        /// </summary>
        [DataMember()]
        public
        double Total { get; set; }
        [DataMember()]
        public
        double Base { get; set; }
        [DataMember()]
        public
        double Special { get; set; }
        [DataMember()]
        public
        double Discount { get; set; }
        [DataMember()]
        public
        double ListTotal { get; set; }
        [DataMember()]
        public
        double ListBase { get; set; }
        [DataMember()]
        public
        double ListSpecial { get; set; }
        [DataMember()]
        public
        double ListDiscount { get; set; }
        [DataMember()]
        public
        double MarkupTotal { get; set; }
        [DataMember()]
        public
        double MarkupBase { get; set; }
        [DataMember()]
        public
        double MarkupSpecial { get; set; }
        [DataMember()]
        public
        double MarkupDiscount { get; set; }
        [DataMember()]
        public
        int CommitmentTime { get; set; }
        [DataMember()]
        public
        string Zone { get; set; }
        [DataMember()]
        public
        double BilledWeight { get; set; }
        [DataMember()]
        public
        ErrorVM Error { get; set; }
        [DataMember()]
        public
        bool IgnoreResult { get; set; }
        /// <summary>
        /// The class has no constructor, so this is null unless the producer attaches a shipment.
        /// </summary>
        [DataMember()]
        public
        Shipment ShipmentData { get; set; }
    }
}
