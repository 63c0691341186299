/*
 * Carries a list of batch import fields plus an optional client Guid; there is no constructor, so
 * ImportFields is null until assigned.
 */
using GalveNex.Models;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class BatchImportFieldsVM
    {
        [DataMember]
        public List<BatchImportField> ImportFields { get; set; }
        [DataMember]
        public Guid? ClientId { get; set; }
    }
}
