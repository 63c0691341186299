/*
 * Request to save a Station for a client, with an Error list that has no initializer and so starts
 * null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class SaveStationAPIVM
    {
        [DataMember] public Station Station { get; set; }
        [DataMember] public Guid ClientId { get; set; }
        [DataMember] public List<Error> Errors { get; set; }
    }
}
