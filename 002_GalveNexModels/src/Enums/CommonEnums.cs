namespace GalveNex.Enums
{
    /// <summary>
    /// Nested enums shared by the libraries and the station program.
    /// </summary>
    public class CommonEnums
    {
        /// <summary>
        /// Callers pass both spellings of the info and error levels; Common.Log maps each to its
        /// logger level.
        /// </summary>
        public enum LogLevels
        {
            DEBUG,
            INFO,
            Info,
            EXCEPTION,
            Error,
            FATAL
        }

        public enum EngineTypes
        {
            API,
            OldEngine,
            Generic
        }

        public enum ItemRotation
        {
            Normal,
            NormalFlipped,
            SideNormal,
            SideFlipped,
            RotatedNormal,
            RotatedFlipped
        }

        public enum FileParseStatus
        {
            Uploaded,
            Parsing,
            Parsed,
            Failed
        }

        public enum TrackingFormat
        {
            Numeric,
            Alphanumeric
        }
    }
}
