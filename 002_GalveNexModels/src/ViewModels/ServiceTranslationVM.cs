/*
 * Wraps one ServiceTranslation with a profile id and a client id; either id may be null.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class ServiceTranslationVM
    {
        [DataMember] public ServiceTranslation ServiceTranslation { get; set; }
        [DataMember] public Guid? ProfileId { get; set; }
        [DataMember] public Guid? ClientId { get; set; }
    }
}
