/*
 * Report request naming a report and carrier, with a start date, end date and client Guid; unlike
 * most sibling types it has no class-level attributes.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    public class ReconciallationReportVM
    {
        [DataMember]
        public string ReportName { get; set; }
        [DataMember]
        public string Carrier { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public Guid ClientId { get; set; }
    }
}
