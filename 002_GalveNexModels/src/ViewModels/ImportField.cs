/*
 * Describes one column of an import source: its name, a sample value, plaintext, a data type kept
 * as a string, and a flag to skip the column.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class ImportField
    {
        public ImportField()
        {
        }

        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public string SampleData { get; set; }
        [DataMember]
        public string Plaintext { get; set; }
        [DataMember]
        public string DataType { get; set; }
        [DataMember]
        public bool IgnoreField { get; set; }
    }
}
