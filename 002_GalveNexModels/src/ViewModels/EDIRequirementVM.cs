/*
 * Pairs a requirement type with the list of field references it applies to.
 */
using GalveNex.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class EDIRequirementVM
    {
        [DataMember] public List<string> refFields { get; set; }
        [DataMember] public EDIEnums.RequirementTypes type { get; set; }

        public EDIRequirementVM() { }

        /// <summary>
        /// Stores the given list by reference, while the parameterless constructor leaves refFields
        /// null.
        /// </summary>
        public EDIRequirementVM(List<string> fields, EDIEnums.RequirementTypes _type)
        {
            refFields = fields;
            type = _type;
        }
    }
}
