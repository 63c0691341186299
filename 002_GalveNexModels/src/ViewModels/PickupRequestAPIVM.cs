/*
 * Describes a pickup request for the API: pickup date, ready time, pick-up-by time, special
 * instructions and a profile id, plus a list of ErrorVM entries.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class PickupRequestAPIVM
    {
        [System.Runtime.Serialization.DataMember]
        public DateTime PickupDate { get; set; }
        [System.Runtime.Serialization.DataMember]
        public DateTime PickupReadyTime { get; set; }
        [System.Runtime.Serialization.DataMember]
        public DateTime PickupByTime { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string SpecialInstructions { get; set; }
        /// <summary>
        /// ProfileId is a string here, unlike the Guid ProfileId in other view models, so this
        /// class does not check it as a Guid.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ProfileId { get; set; }
        [System.Runtime.Serialization.DataMember]
        public List<ErrorVM> Errors { get; set; }
    }
}
