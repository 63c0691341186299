/*
 * Result of a file call: a success flag, the returned bytes, and lists of errors and alerts. The
 * constructor creates the lists empty, while Results stays null until filled.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class UploadFileResultsVM
    {
        [DataMember]
        public bool IsSuccess { get; set; }
        [DataMember]
        public byte[] Results { get; set; }
        [DataMember]
        public List<ErrorVM> Errors { get; set; }
        [DataMember]
        public List<AlertVM> Alerts { get; set; }
        public UploadFileResultsVM()
        {
            Errors = new List<ErrorVM>();
            Alerts = new List<AlertVM>();
        }
    }
}
