/*
 * Describes one configurable rule action: the ActionType to perform, the ObjectType and field it
 * targets, the value and how SetType applies it, and any user prompt with optional initials and
 * regex validation. Inheriting ExportSettings lets an action that generates a document carry its
 * delivery settings too.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using static GalveNex.Models.Enums.BusinessRules;

namespace GalveNex.Models.BaseClasses
{
    [Serializable, DataContract(Namespace = "")]
    [KnownType(typeof(DynamicAction))]
    public class DynamicAction : ExportSettings
    {
        /// <summary>
        /// Starts DocumentParameters empty so parameters can be added at once.
        /// DataContractSerializer does not run this constructor, so a deserialized action keeps
        /// whatever list the payload holds.
        /// </summary>
        public DynamicAction()
        {
            DocumentParameters = new List<DynamicReportParameter>();
        }

        [DataMember] public string Description { get; set; }
        [DataMember] public ActionType Action { get; set; }
        [DataMember] public string Value { get; set; }
        [DataMember] public string FieldName { get; set; }
        [DataMember] public ObjectType Object { get; set; }
        [DataMember] public int ObjectIndex { get; set; }
        [DataMember] public int ParentIndex { get; set; }
        [DataMember] public SetType SetType { get; set; }
        [DataMember] public string SetObjectMethod { get; set; }      // method to call if we're setting to an object
        [DataMember] public PromptType Prompt { get; set; }
        [DataMember] public bool RequireUserInitials { get; set; }
        [DataMember] public string ValidationRegex { get; set; }     // regex to validate the user input
        [DataMember] public int Priority { get; set; }
    }
}
