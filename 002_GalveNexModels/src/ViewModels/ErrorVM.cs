/*
 * Builds a serializable error record either from loose values or from an Error, which the
 * assignment to SystemException shows is an Exception.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class ErrorVM
    {

        [DataMember]
        public string Origin { get; set; }

        [DataMember]
        public DateTime TimeStamp { get; set; }

        [DataMember]
        public string SystemMessage { get; set; }

        [DataMember]
        public string UserMessage { get; set; }

        [DataMember]
        public string Resolution { get; set; }

        [DataMember]
        public Exception SystemException { get; set; }


        public ErrorVM()
        {
        }
        /// <summary>
        /// Resolution defaults to an empty string when omitted; every other field is stored exactly
        /// as passed, including null.
        /// </summary>
        public ErrorVM(string msg, Exception ex, string origin, string usermessage, DateTime timestamp, string resolution = "")
        {
            this.Origin = origin;
            this.TimeStamp = timestamp;
            this.SystemMessage = msg;
            this.SystemException = ex;
            this.UserMessage = usermessage;
            this.Resolution = resolution;
        }
        /// <summary>
        /// SystemMessage is taken from the exception's Message, and the Error object itself is kept
        /// as SystemException.
        /// </summary>
        public ErrorVM(Error err)
        {
            this.Origin = err.Origin;
            this.TimeStamp = err.TimeStamp;
            this.SystemMessage = err.Message;
            this.SystemException = err;
            this.UserMessage = err.UserMessage;
            this.Resolution = err.Resolution;
        }
    }
}
