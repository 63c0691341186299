/*
 * A profile that groups rateshops, parcel and LTL services, box types, country translations and an
 * origin address. EnableBoxTypes is a separate flag stored beside the BoxTypes list. The lists
 * start null unless a caller sets them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class Profile
    {
        [DataMember] public List<Rateshop> Rateshops { get; set; }
        [DataMember] public List<ProfileServiceParcel> ParcelServices { get; set; }
        [DataMember] public List<ProfileServiceLTL> LTLServices { get; set; }
        [DataMember] public List<BoxType> BoxTypes { get; set; }
        [DataMember] public List<CountryTranslation> CountryTranslations { get; set; }
        [DataMember] public bool EnableBoxTypes { get; set; }
        [DataMember] public ProfileAddress OriginAddress { get; set; }
        [DataMember] public int Id { get; set; }
    }
}
