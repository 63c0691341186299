/*
 * Returns the result of one batch run: a plain-text value, the run id, and an error object that
 * can describe a failure.
 */
using GalveNex.Enums;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class BatchRunVM

    {
        [DataMember]
        public string PlainText { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public ErrorVM Error { get; set; }
    }
}
