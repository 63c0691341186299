/*
 * Wraps one LTLAccessorial with an optional client Guid as a data contract in the empty XML
 * namespace.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class LTLAccessorialVM 
    {
        [DataMember]
        public Guid? ClientId { get; set; }
        [DataMember]
        public LTLAccessorial Accessorial { get; set; }
    }
}
