/*
 * Outcome of a void request: an IsSuccess flag plus result text, errors and alerts, each list
 * starting empty through its initializer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class VoidResultsVM
    {
        [DataMember] public bool IsSuccess { get; set; }
        [DataMember] public List<string> Results { get; set; } = new List<string>();
        [DataMember] public List<ErrorVM> Errors { get; set; } = new List<ErrorVM>();
        [DataMember] public List<AlertVM> Alerts { get; set; } = new List<AlertVM>();
    }

}
