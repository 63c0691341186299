/*
 * Carries the settings and preview for one import: the field list, sample rows as strings, the
 * chosen worksheet, a headers flag, a description, three free UDF strings and any errors.
 */
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class DynamicImportVM
    {
        [DataMember] public List<ImportField> ImportFields { get; set; }
        [DataMember] public List<string> SampleData { get; set; }
        [DataMember] public bool UseDynamic { get; set; }
        [DataMember] public bool HeadersIncluded { get; set; }
        [DataMember] public string SelectedWorksheet { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public List<ErrorVM> Error { get; set; }
        [DataMember] public string UDF1 { get; set; }
        [DataMember] public string UDF2 { get; set; }
        [DataMember] public string UDF3 { get; set; }

        /// <summary>
        /// Starts both lists empty, UseDynamic true and Description empty, so callers can Add
        /// without null checks. A serializer that skips constructors, such as
        /// DataContractSerializer, leaves these at null or false when the input omits them.
        /// </summary>
        public DynamicImportVM()
        {
            ImportFields = new List<ImportField>();
            SampleData = new List<string>();
            UseDynamic = true;
            Description = "";
            Error = new List<ErrorVM>();
        }
    }
}
