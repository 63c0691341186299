/*
 * One entry in a list of services: symbol, plain text, service code and rateshop flag.
 * DisplayInList is a string, not a bool.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class ServiceListItem
    {
        [DataMember] public string Symbol { get; set; }
        [DataMember] public string PlainText { get; set; }
        [DataMember] public string ServiceCode { get; set; }
        [DataMember] public bool IsRateshop { get; set; }
        [DataMember] public string DisplayInList { get; set; }
    }
}
