/*
 * Describes one EDI element: its Ref and ID, name, required kind, data type, Min and Max bounds,
 * description and data value, plus padding, requirement rules, a code-to-text option map and a
 * flag marking fields that hold a transaction count.
 */
using GalveNex.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class EDIFieldVM
    {
        [DataMember] public string Ref { get; set; }
        [DataMember] public string ID { get; set; }
        [DataMember] public string ElementName { get; set; }
        [DataMember] public EDIEnums.RequiredTypes Required { get; set; }
        [DataMember] public EDIEnums.DataTypes Type { get; set; }
        [DataMember] public int Min { get; set; }
        [DataMember] public int Max { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string Data { get; set; }
        [DataMember] public EDIEnums.PadDirections PadDir { get; set; }
        [DataMember] public char PadChar { get; set; }
        [DataMember] public List<EDIRequirementVM> Requirements { get; set; }
        [DataMember] public Dictionary<string, string> AvaliableOptions { get; set; }
        [DataMember] public bool IsTransactionCount { get; set; }

        /// <summary>
        /// Leaves both collections null, the ints at 0 and PadChar at '\0'.
        /// </summary>
        public EDIFieldVM() { }

        public EDIFieldVM(string @ref, string id, string elemName, EDIEnums.RequiredTypes req, EDIEnums.DataTypes type, 
                                int min, int max, string desc, string data, EDIEnums.PadDirections padDir = EDIEnums.PadDirections.Default,
                                char padChar = '\0', List<EDIRequirementVM> requirements = null, Dictionary<string, string> options = null,
                                bool isTransCount = false)
        {
            Ref = @ref;
            ID = id;
            ElementName = elemName;
            Required = req;
            Type = type;
            Min = min;
            Max = max;
            Description = desc;
            Data = data;
            PadDir = padDir;
            PadChar = padChar;
            // Both collections keep the caller's references rather than copies, so later edits to
            // those collections show through here, and either may be null.
            Requirements = requirements;
            AvaliableOptions = options;
            IsTransactionCount = isTransCount;
        }
    }
}
