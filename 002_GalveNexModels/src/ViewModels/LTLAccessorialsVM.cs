/*
 * Carries a list of LTLAccessorial items and an optional client Guid, serialized as a data
 * contract in the empty namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class LTLAccessorialsVM 
    {
        [DataMember]
        public Guid? ClientId { get; set; }
        [DataMember]
        public List<LTLAccessorial> Accessorials { get; set; }
    }
}
