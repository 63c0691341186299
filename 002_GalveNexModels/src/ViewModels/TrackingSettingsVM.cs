/*
 * Tracking settings with prefix, suffix and useCD flags, checkDigit and tracking ints, and two
 * strings. DataMember sets no Name, so serialized names keep the lower-case first letter.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class TrackingSettingsVM
    {
        [DataMember] public bool usePrefix { get; set; }
        [DataMember] public bool useSuffix { get; set; }
        [DataMember] public bool useCD { get; set; }
        [DataMember] public int checkDigit { get; set; }
        [DataMember] public int tracking { get; set; }
        [DataMember] public string numberToUpdate { get; set; }
        [DataMember] public string trackingString { get; set; }
    }
}
