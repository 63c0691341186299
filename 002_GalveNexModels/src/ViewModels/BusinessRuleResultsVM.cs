/*
 * Carries the result of running business rules. It holds an untyped payload in obj, errors,
 * alerts, browser messages, the export documents and labels received, and five spare strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class BusinessRuleResultsVM
    {
        /// <summary>
        /// Typed as object, so readers must cast it to whatever the producer stored. The
        /// constructor does not set it, so it starts as null.
        /// </summary>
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
        /// Creates every list, so results can be appended directly; obj and the five UDF strings
        /// stay null until set.
        /// </summary>
        public BusinessRuleResultsVM()
        {
            this.Errors = new List<ErrorVM>();
            this.Alerts = new List<AlertVM>();
            this.BrowserMessage = new List<String>();
            this.ExportDocumentsReceived = new List<ExportDocument>();
            this.LabelsReceived = new List<ShipmentLabel>();
        }
    }
}
