/*
 * A printer record with its name, language, service, type, offsets, cutter and inversion flags.
 * Station_Id is a plain integer that links it to a station. Nothing in this type applies the
 * offsets or flags itself.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class Printer
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Language { get; set; }
        [DataMember] public string Service { get; set; }
        [DataMember] public string Type { get; set; }
        [DataMember] public int LeftOffset { get; set; }
        [DataMember] public int TopOffset { get; set; }
        [DataMember] public bool UseCutter { get; set; }
        [DataMember] public bool InvertLabel { get; set; }
        [DataMember] public int Station_Id { get; set; }
    }
}
