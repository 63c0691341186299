/*
 * Carries a list of Integration items with a non-nullable client Guid, serialized as a data
 * contract in the empty namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class IntegrationsVM
    {
        [DataMember]
        public List<Integration> Integrations { get; set; }
        [DataMember]
        public Guid ClientId { get; set; }
    }
}
