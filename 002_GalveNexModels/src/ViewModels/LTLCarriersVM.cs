/*
 * Wraps LTL carrier data with an optional client id. LTLCarrierVM holds one carrier and
 * LTLCarriersVM a list, both serialized as data contracts with an empty namespace.
 */
using GalveNex.Models;
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class LTLCarrierVM
    {
        [System.Runtime.Serialization.DataMember]
        public LTLCarrier Carrier { get; set; }

        /// <summary>
        /// Nullable, so a carrier may be sent without any client.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Guid? ClientId { get; set; }

    }

    [Serializable]
    [System.Runtime.Serialization.DataContract(
       Namespace = "")]
    public class LTLCarriersVM
    {
        [System.Runtime.Serialization.DataMember]
        public List<LTLCarrier> Carriers { get; set; }

        [System.Runtime.Serialization.DataMember]
        public Guid? ClientId { get; set; }
    }
}
