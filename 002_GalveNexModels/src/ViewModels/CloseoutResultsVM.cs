/*
 * Describes closeout outcomes. CloseoutResultsVM gathers CloseoutResultVM items for one provider
 * id, along with errors, alerts and received export documents. Each CloseoutResultVM holds a
 * Closeout, its shipments, its own export documents and five free-text UDF strings. Both
 * constructors create empty lists, so callers can add items without null checks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class CloseoutResultsVM
    {
        [DataMember]
        public List<CloseoutResultVM> Closeouts { get; set; }
        [DataMember]
        public int ProviderId { get; set; }
        [DataMember]
        public List<ErrorVM> Errors { get; set; }
        [DataMember]
        public List<AlertVM> Alerts { get; set; }
        [DataMember]
        public List<ExportDocument> ExportDocumentsReceived { get; set; }
        /// <summary>
        /// Lists start empty rather than null; DataContractSerializer does not run constructors, so
        /// after that kind of deserialization a list missing from the payload is null.
        /// </summary>
        public CloseoutResultsVM()
        {
            Closeouts = new List<CloseoutResultVM>();
            Errors = new List<ErrorVM>();
            Alerts = new List<AlertVM>();
            ExportDocumentsReceived = new List<ExportDocument>();
        }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class CloseoutResultVM
    {
        [DataMember]
        public Closeout Closeout { get; set; }
        [DataMember]
        public List<Shipment> Shipments { get; set; }
        [DataMember]
        public List<ExportDocument> ExportDocumentsReceived { get; set; }
        [DataMember]
        public string UDF1 { get; set; }
        [DataMember]
        public string UDF2 { get; set; }
        [DataMember]
        public string UDF3 { get; set; }
        [DataMember]
        public string UDF4 { get; set; }
        [DataMember]
        public string UDF5 { get; set; }
        public CloseoutResultVM()
        {
            Shipments = new List<Shipment>();
            ExportDocumentsReceived = new List<ExportDocument>();
        }
    }
}
