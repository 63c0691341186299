/*
 * Defines two result shapes for order operations: OrderResultsVM for one order and OrdersResultsVM
 * for a batch. Both bundle the order data with address validation and rate shop results, errors,
 * alerts, browser messages, received export documents and five spare strings. Their constructors
 * create every list, so producers can append without null checks. Members carry no DataMember
 * Name, so each one serializes under its property name, and renaming a property changes the wire
 * format.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class OrderResultsVM
    {
        /// <summary>
        /// Left null by the constructor, which creates only the lists.
        /// </summary>
        [DataMember()]
        public
        Order Order { get; set; }
        [DataMember()]
        public
        List<AddressValidateResult> AVResults { get; set; }
        [DataMember()]
        public
        List<RateshopResult> RateShopResults { get; set; }
        [DataMember()]
        public
        List<ErrorVM> Errors { get; set; }
        [DataMember()]
        public
        List<AlertVM> Alerts { get; set; }
        [DataMember()]
        public
        List<String> BrowserMessage { get; set; }
        [DataMember()]
        public List<ExportDocument> ExportDocumentsReceived { get; set; }
        [DataMember()]
        public List<ShipmentLabel> LabelsReceived { get; set; }
        [DataMember()]
        public String UDF1 { get; set; }
        [DataMember()]
        public String UDF2 { get; set; }
        [DataMember()]
        public String UDF3 { get; set; }
        [DataMember()]
        public String UDF4 { get; set; }
        [DataMember()]
        public String UDF5 { get; set; }

        /// <summary>
        /// DataContractSerializer does not run this constructor when it builds an instance, so any
        /// list missing from incoming data stays null on that path.
        /// </summary>
        public OrderResultsVM()
        {
            this.AVResults = new List<AddressValidateResult>();
            this.RateShopResults = new List<RateshopResult>();
            this.Errors = new List<ErrorVM>();
            this.Alerts = new List<AlertVM>();
            this.BrowserMessage = new List<String>();
            this.ExportDocumentsReceived = new List<ExportDocument>();
            this.LabelsReceived = new List<ShipmentLabel>();
        }
    }

    /// <summary>
    /// Differs from OrderResultsVM in two ways: it holds a list of orders, and it has no
    /// LabelsReceived list.
    /// </summary>
    [DataContract(Namespace = "")]
    [Serializable]
    public class OrdersResultsVM
    {
        /// <summary>
        /// The constructor creates this list empty, so a batch with no orders serializes as an
        /// empty list rather than null.
        /// </summary>
        [DataMember()]
        public
        List<Order> Orders { get; set; }
        [DataMember()]
        public
        List<AddressValidateResult> AVResults { get; set; }
        [DataMember()]
        public
        List<RateshopResult> RateShopResults { get; set; }
        [DataMember()]
        public
        List<ErrorVM> Errors { get; set; }
        [DataMember()]
        public
        List<AlertVM> Alerts { get; set; }
        [DataMember()]
        public
        List<String> BrowserMessage { get; set; }
        [DataMember()]
        public List<ExportDocument> ExportDocumentsReceived { get; set; }
        /// <summary>
        /// None of the five UDF strings is initialized; each stays null unless a caller sets it.
        /// </summary>
        [DataMember()]
        public String UDF1 { get; set; }
        [DataMember()]
        public String UDF2 { get; set; }
        [DataMember()]
        public String UDF3 { get; set; }
        [DataMember()]
        public String UDF4 { get; set; }
        [DataMember()]
        public String UDF5 { get; set; }

        public OrdersResultsVM()
        {
            this.Orders = new List<Order>();
            this.AVResults = new List<AddressValidateResult>();
            this.RateShopResults = new List<RateshopResult>();
            this.Errors = new List<ErrorVM>();
            this.Alerts = new List<AlertVM>();
            this.BrowserMessage = new List<String>();
            this.ExportDocumentsReceived = new List<ExportDocument>();
        }
    }
}
