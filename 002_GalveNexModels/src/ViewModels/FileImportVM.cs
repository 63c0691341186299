/*
 * Describes one file import request: the file and worksheet, the import kind, a DynamicImportVM
 * format, five free-text udf values, and client, user, batch and provider identifiers.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class FileImportVM
    {
        [DataMember]
        public Guid? ProfileId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string SelectedWorksheet { get; set; }
        [DataMember]
        public ImportType ImportType { get; set; }
        [DataMember]
        public DynamicImportVM Format { get; set; }

        [DataMember]
        public string udf1 { get; set; }
        [DataMember]
        public string udf2 { get; set; }
        [DataMember]
        public string udf3 { get; set; }
        [DataMember]
        public string udf4 { get; set; }
        [DataMember]
        public string udf5 { get; set; }

        /// <summary>
        /// Unlike ProfileId this Guid is not nullable, so it always holds a value and cannot signal
        /// absence with null.
        /// </summary>
        [DataMember]
        public Guid ClientId { get; set; }

        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public int BatchId { get; set; }

        [DataMember]
        public int Provider_Id { get; set; }
    }
}
