/*
 * Serializable settings for one carrier notification: the event that triggers it, who receives it,
 * where undeliverable mail goes, the sender's identity, and the subject, subject code and memo.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.BaseClasses
{
    [Serializable, DataContract(Namespace = "")]
    [KnownType(typeof(CarrierNotification))]
    public class CarrierNotification
    {
        /// <summary>
        /// Types: Default=Blank, Pickup=1, Delivery=2, Both=3, OnLabel3=5, OnLabel7=6, OnLabel10=7
        /// </summary>
        [DataMember] public string EventType { get; set; }
        /// <summary>
        /// Recipients are held in a single string, so any list of addresses travels as one value.
        /// </summary>
        [DataMember] public string ToEmailAddresses { get; set; }
        [DataMember] public string UndeliverableEmailAddress { get; set; }

        [DataMember] public string FromEmailAddress { get; set; }
        [DataMember] public string FromName { get; set; }
        [DataMember] public string Memo { get; set; }
        [DataMember] public string Subject { get; set; }
        [DataMember] public string SubjectCode { get; set; }
    }
}
