/*
 * Wraps a Station with a nullable client id and two flags, CreateCopy and UpdateStationOnly, sent
 * along with it.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class StationVM
    {
        [DataMember] public Guid? ClientId { get; set; }
        [DataMember] public Station Station {get; set; }
        [DataMember] public bool CreateCopy { get; set; }
        [DataMember] public bool UpdateStationOnly { get; set; }
    }
}
