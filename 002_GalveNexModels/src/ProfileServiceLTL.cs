/*
 * An LTL service entry that pairs a ServiceCode with its PlainText, plus an Id.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class ProfileServiceLTL
    {
        [DataMember] public string ServiceCode { get; set; }
        [DataMember] public string PlainText { get; set; }
        [DataMember] public int Id { get; set; }
    }
}
