/*
 * Enums for EDI segment and field definitions, nested in EDIEnums. None of the members sets a
 * value, so each number follows declaration order, and Mandatory, AN, Default, Paired and SSCC are
 * each enum's default value.
 */
namespace GalveNex.Enums
{
    /// <summary>
    /// Enums of the EDI segment and field definitions.
    /// </summary>
    public class EDIEnums
    {
        public enum RequiredTypes
        {
            Mandatory,
            Optional,
            Conditional
        }

        public enum DataTypes
        {
            AN,
            ID,
            DT,
            TM,
            N0,
            N2,
            R
        }

        public enum PadDirections
        {
            Default,
            Left,
            Right
        }

        public enum RequirementTypes
        {
            Paired,
            Required,
            Exclusion,
            Conditional,
            ListConditional
        }

        public enum UniqueIdType
        {
            SSCC,
            TrackingNumber
        }
    }
}
