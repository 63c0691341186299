/*
 * Describes an uploaded invoice file: its label, original and stored names, path, version, upload
 * time, an optional parse status with its log, a provider id and an optional active flag.
 */
using GalveNex.Enums;
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    /// <summary>
    /// Has no DataContract or Serializable attribute, so DataContractSerializer handles it as a
    /// plain type and serializes all public properties, ignoring the DataMember markers.
    /// </summary>
    public class InvoiceFileImportVM
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public string FileOriginalName { get; set; }
        [DataMember]
        public double FileVersion { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public DateTime UploadedOn { get; set; }
        [DataMember]
        public CommonEnums.FileParseStatus? Status { get; set; }
        [DataMember]
        public string StatusLog { get; set; }
        [DataMember]
        public int Provider_Id { get; set; }
        [DataMember]
        public bool? Active { get; set; }

    }
}
