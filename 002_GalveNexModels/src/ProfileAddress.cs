/*
 * A BaseClasses.Address that carries its own Id as a data member.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class ProfileAddress : BaseClasses.Address
    {
        [DataMember] public int Id { get; set; }
    }
}
