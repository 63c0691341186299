/*
 * Sends printer data for a station, identified by its int StationId. PrinterVM holds one Printer
 * and PrintersVM a list, both as data contracts with an empty namespace.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class PrinterVM
    {
        [System.Runtime.Serialization.DataMember]
        public Printer Printer { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int StationId { get; set; }
    }
    [Serializable]
    [System.Runtime.Serialization.DataContract(
       Namespace = "")]
    public class PrintersVM
    {
        /// <summary>
        /// The list is null unless it is assigned or deserialized.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public List<Printer> Printers { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int StationId { get; set; }
    }
}
