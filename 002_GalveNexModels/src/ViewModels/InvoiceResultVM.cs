/*
 * Returns invoice outcomes: a success flag, the shipments involved, per-invoice results, and any
 * errors and alerts.
 */
using GalveNex.Models;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class InvoiceResultVM
    {
        [DataMember]
        public bool IsSuccess { get; set; }
        [DataMember]
        public List<Shipment> Shipments { get; set; }
        [DataMember]
        public List<InvoiceVM> Results { get; set; }
        [DataMember]
        public List<ErrorVM> Errors { get; set; }
        [DataMember]
        public List<AlertVM> Alerts { get; set; }
        /// <summary>
        /// All four lists start empty, so a new result has empty collections and IsSuccess is false
        /// until set.
        /// </summary>
        public InvoiceResultVM()
        {
            Shipments = new List<Shipment>();
            Results = new List<InvoiceVM>();
            Errors = new List<ErrorVM>();
            Alerts = new List<AlertVM>();
        }
    }
}
