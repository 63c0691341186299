/*
 * Returns the outcome of a shipment operation. It holds the shipment, address validation and rate
 * shop results, errors, alerts, browser messages, the export documents and labels received, and
 * five spare strings. Its layout matches OrderResultsVM, with a Shipment in place of the Order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class ShipmentResultsVM
    {
        /// <summary>
        /// Left null by the constructor, which creates only the lists.
        /// </summary>
        [DataMember()]
        public
        Shipment Shipment { get; set; }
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
        /// Creates all seven lists so producers can append without null checks.
        /// DataContractSerializer skips constructors, so on that path any list absent from the
        /// payload stays null.
        /// </summary>
        public ShipmentResultsVM()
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
}
