/*
 * Holds a profile's parcel services and LTL services in two separate lists, with ServiceType as a
 * free string and ProfileId naming the profile.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class ServiceVM
    {
        [DataMember] public List<ProfileServiceParcel> ParcelServices { get; set; }
        [DataMember] public List<ProfileServiceLTL> LTLServices { get; set; }
        [DataMember] public string ServiceType { get; set; }
        [DataMember] public Guid ProfileId { get; set; }
    }
}
