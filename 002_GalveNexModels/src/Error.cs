namespace GalveNex.Models
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Exception that also carries where it was caught, a message for users and a suggested
    /// resolution.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class Error : Exception
    {
        #region Private Variables
        private DateTime timeStamp;
        #endregion // Private Variables

        #region Properties
        [DataMember]
        public string Origin { get; set; } //Where the error was caught
        [DataMember]
        public string UserMessage { get; set; } //User friendly, non technical message
        [DataMember]
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        } //time that the error message is created
        [DataMember]
        public string Resolution { get; set; }// What to do to rectify the error.
        #endregion // Properties

        #region Methods
        /// <summary>
        /// resolution defaults to an empty string when the caller gives none.
        /// </summary>
        public Error(string msg, Exception ex, string origin, string usermessage, DateTime timestamp, string resolution = "")
            : base(msg, ex)
        {
            Origin = origin;
            UserMessage = usermessage;
            TimeStamp = timestamp;
            Resolution = resolution;
        }
        #endregion // Methods
    }
}
