/*
 * A station identified by ComputerName, with a PlainText label, the Scale configured for it and
 * its list of Printers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class Station
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string ComputerName { get; set; }
        [DataMember] public string PlainText { get; set; }
        [DataMember] public Scale Scale { get; set; }
        [DataMember] public List<Printer> Printers { get; set; }
    }
}
