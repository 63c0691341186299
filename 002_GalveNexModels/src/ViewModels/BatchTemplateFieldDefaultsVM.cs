/*
 * Carries a list of batch template field defaults and an optional client Guid; FieldDefaults has
 * no initializer and is null until set.
 */
using GalveNex.Models;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class BatchTemplateFieldDefaultsVM
    {
        [DataMember]
        public List<BatchTemplateFieldDefault> FieldDefaults { get; set; }
        [DataMember]
        public Guid? ClientId { get; set; }
    }
}
