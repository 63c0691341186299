/*
 * Describes a custom report query: a result count, search parameters, the report fields to return,
 * an optional client Guid and a report key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class ReportSearchVM
    {
        [DataMember]
        public int NumberOfResults { get; set; }

        // search parameters
        [DataMember]
        public List<SearchFieldVM> CustomParameters { get; set; }

        [DataMember]
        public List<CustomReportDataField> Fields { get; set; }

        [DataMember]
        public Guid? ClientId { get; set; }

        [DataMember]
        public string ReportKey { get; set; }

        /// <summary>
        /// Both lists start empty, so a search can be built by adding items; NumberOfResults starts
        /// at 0.
        /// </summary>
        public ReportSearchVM()
        {
            CustomParameters = new List<SearchFieldVM>();
            Fields = new List<CustomReportDataField>();
        }
    }
}
