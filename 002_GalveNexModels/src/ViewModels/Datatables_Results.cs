/*
 * Holds one page of table data as rows of strings, plus record counts and an echo string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class Datatables_Results
    {
        [DataMember]
        public int iTotalRecords { get; set; }
        [DataMember]
        public int iTotalDisplayRecords { get; set; }
        [DataMember]
        public int iColumns { get; set; }
        [DataMember]
        public String sEcho { get; set; }
        /// <summary>
        /// Each inner list is one row of cell text. Nothing initializes this list, so it is null
        /// until assigned.
        /// </summary>
        [DataMember]
        public List<List<String>> aaData { get; set; }
    }
}
