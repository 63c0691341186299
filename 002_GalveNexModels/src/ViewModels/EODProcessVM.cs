/*
 * Wraps a single TrailerEvent with optional profile and client Guids as a data contract with an
 * empty XML namespace.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class EODProcessVM
    {
        [DataMember]
        public TrailerEvent EODProcess { get; set; }
        [DataMember]
        public Guid? ProfileId { get; set; }
        [DataMember]
        public Guid? ClientId { get; set; }
    }
}
