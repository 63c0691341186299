/*
 * Returns the outcome of a packing operation. It holds the packing data, errors, alerts, browser
 * messages, the export documents and shipment labels received, and five spare strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class PackingResultsVM
    {
        /// <summary>
        /// The constructor does not create this, so it is null until assigned.
        /// </summary>
        [DataMember()]
        public
        PackingVM Packing { get; set; }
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
        /// Lists are created up front so callers can append to them. Packing and the UDF strings
        /// are left null.
        /// </summary>
        public PackingResultsVM()
        {
            this.LabelsReceived = new List<ShipmentLabel>();
            this.Errors = new List<ErrorVM>();
            this.Alerts = new List<AlertVM>();
            this.BrowserMessage = new List<String>();
            this.ExportDocumentsReceived = new List<ExportDocument>();
        }
    }
}
