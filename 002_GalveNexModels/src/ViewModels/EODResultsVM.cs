/*
 * Result envelope for an EOD run, tagged with profile, client, station and user. It gathers text
 * results, local, remote and export documents received, outgoing shipments, errors, closeouts and
 * alerts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class EODResultsVM
    {
        [DataMember] public Guid ProfileId { get; set; }
        [DataMember] public Guid ClientId { get; set; }
        [DataMember] public string StationName { get; set; }
        [DataMember] public string UserName { get; set; }
        /// <summary>
        /// Each list starts empty through its initializer so callers can add without null checks.
        /// DataContractSerializer skips initializers, so any list missing from a payload
        /// deserializes as null.
        /// </summary>
        [DataMember] public List<string> Results { get; set; } = new List<string>();
        [DataMember] public List<string> LocalDocumentReceived { get; set; } = new List<string>();
        [DataMember] public List<string> RemoteDocumentReceived { get; set; } = new List<string>();
        [DataMember] public List<ExportDocument> ExportDocumentsReceived { get; set; } = new List<ExportDocument>();
        [DataMember] public List<Shipment> OutShipments { get; set; } = new List<Shipment>();
        [DataMember] public List<ErrorVM> Errors { get; set; } = new List<ErrorVM>();
        [DataMember] public List<CloseoutResultsVM> Closeouts { get; set; } = new List<CloseoutResultsVM>();
        [DataMember] public List<AlertVM> Alerts { get; set; } = new List<AlertVM>();
    }

}
