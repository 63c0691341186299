/*
 * Holds one report parameter value tied to a ParameterId; the data-annotations Key attribute marks
 * Id as the entity key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace GalveNex.Models.BaseClasses
{
    [Serializable]
    public class DynamicReportParameter
    {
        [DataMember, Key]public int Id { get; set; }
        [DataMember] public string Value { get; set; }
        [DataMember] public int ParameterId { get; set; }
    }
}
