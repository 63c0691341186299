/*
 * Abstract serializable address record shared by the concrete address types; it holds company,
 * contact, three street lines, city, state, zip, country, phone, EIN and CarrierId as plain
 * strings with no validation.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.BaseClasses
{
    /// <summary>
    /// The empty Namespace makes DataContractSerializer write these members with no XML namespace.
    /// Because the class is abstract, only a subclass can be created or deserialized.
    /// </summary>
    [Serializable, DataContract(Namespace = "")]
    [KnownType(typeof(Address))]
    public abstract class Address
    {
        [DataMember] public string Code { get; set; }
        [DataMember] public string Company { get; set; }
        [DataMember] public string Contact { get; set; }
        [DataMember] public string Address1 { get; set; }
        [DataMember] public string Address2 { get; set; }
        [DataMember] public string Address3 { get; set; }
        [DataMember] public string City { get; set; }
        [DataMember] public string State { get; set; }
        [DataMember] public string Zip { get; set; }
        [DataMember] public string Country { get; set; }
        [DataMember] public string Phone { get; set; }
        [DataMember] public string EIN { get; set; }
        [DataMember] public string CarrierId { get; set; }
    }
}
