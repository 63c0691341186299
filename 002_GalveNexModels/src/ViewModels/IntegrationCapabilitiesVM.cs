/*
 * Lists eleven independent yes-or-no flags for what an integration supports, from searching and
 * loading through rating, shipping, voiding and token retrieval. Each flag defaults to false, so a
 * newly constructed instance reports no capabilities until they are set.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class IntegrationCapabilitiesVM
    {
        [DataMember]
        public bool CanSearch { get; set; }
        [DataMember]
        public bool CanLoad { get; set; }
        [DataMember]
        public bool CanBatchLoad { get; set; }
        [DataMember]
        public bool CanSync { get; set; }
        [DataMember]
        public bool CanPack { get; set; }
        [DataMember]
        public bool CanRate { get; set; }
        [DataMember]
        public bool CanShip { get; set; }
        [DataMember]
        public bool CanBatchShip { get; set; }
        [DataMember]
        public bool CanVoid { get; set; }
        [DataMember]
        public bool CanBatchVoid { get; set; }
        [DataMember]
        public bool CanGetToken { get; set; }
    }
}
