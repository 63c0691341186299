/*
 * A new instance starts with an empty Errors list, so callers can add errors without a null check.
 * ClientId is optional.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class PersonResultsVM
    {
        [DataMember] public List<ErrorVM> Errors { get; set; } = new List<ErrorVM>();
        [DataMember] public Guid? ClientId { get; set; }
    }
}
