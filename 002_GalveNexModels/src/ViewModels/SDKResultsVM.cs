/*
 * Bundles the outcome of an SDK call: an untyped payload, errors, alerts, browser messages, and
 * the export documents and labels received.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class SDKResultsVM
    {
        [DataMember()]
        public
        object obj { get; set; }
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

        /// <summary>
        /// Creates every list up front so results can be appended. obj is left null, and readers
        /// must cast it to the type the producer stored.
        /// </summary>
        public SDKResultsVM()
        {
            this.Errors = new List<ErrorVM>();
            this.Alerts = new List<AlertVM>();
            this.BrowserMessage = new List<String>();
            this.ExportDocumentsReceived = new List<ExportDocument>();
            this.LabelsReceived = new List<ShipmentLabel>();
        }
    }
}
