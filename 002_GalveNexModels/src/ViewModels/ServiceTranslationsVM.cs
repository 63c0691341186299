/*
 * List counterpart of ServiceTranslationVM: many ServiceTranslation records with the same nullable
 * profile and client ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class ServiceTranslationsVM
    {
        [DataMember] public List<ServiceTranslation> ServiceTranslations { get; set; }
        [DataMember] public Guid? ProfileId { get; set; }
        [DataMember] public Guid? ClientId { get; set; }
    }
}
