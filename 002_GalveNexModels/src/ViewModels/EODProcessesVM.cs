/*
 * Carries a list of TrailerEvent items plus optional profile and client Guids in one data contract
 * with an empty namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class EODProcessesVM
    {
        [DataMember]
        public List<TrailerEvent> EODProcesses { get; set; }
        [DataMember]
        public Guid? ProfileId { get; set; }
        [DataMember]
        public Guid? ClientId { get; set; }
    }
}
