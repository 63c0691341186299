/*
 * Request to save a Profile for a client, with a CopyProfile flag alongside it.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class SaveProfileAPIVM
    {
        [DataMember] public Profile Profile { get; set; }
        [DataMember] public bool CopyProfile { get; set; }
        [DataMember] public Guid ClientId { get; set; }
    }
}
