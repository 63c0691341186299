/*
 * Result envelope for shipment processing: shipments, address validation and rateshop results,
 * errors, alerts, browser messages, received export documents and five user-defined strings.
 */
using GalveNex.Models.ViewModels;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class ShipmentsResultsVM
    {
        /// <summary>
        /// The lists start empty through initializers, but DataContractSerializer skips those, so a
        /// deserialized result may hold null for any list absent from the payload.
        /// </summary>
        [DataMember] public List<Shipment> Shipments { get; set; } = new List<Shipment>();
        [DataMember] public List<AddressValidateResult> AVResults { get; set; } = new List<AddressValidateResult>();
        [DataMember] public List<RateshopResult> RateShopResults { get; set; } = new List<RateshopResult>();
        [DataMember] public List<ErrorVM> Errors { get; set; } = new List<ErrorVM>();
        [DataMember] public List<AlertVM> Alerts { get; set; } = new List<AlertVM>();
        [DataMember] public List<string> BrowserMessage { get; set; } = new List<string>();
        [DataMember] public List<ExportDocument> ExportDocumentsReceived { get; set; } = new List<ExportDocument>();
        /// <summary>
        /// Unlike the lists, UDF1 to UDF5 have no initializer and default to null.
        /// </summary>
        [DataMember] public string UDF1 { get; set; }
        [DataMember] public string UDF2 { get; set; }
        [DataMember] public string UDF3 { get; set; }
        [DataMember] public string UDF4 { get; set; }
        [DataMember] public string UDF5 { get; set; }
    }
}
