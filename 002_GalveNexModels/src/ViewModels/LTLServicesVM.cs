/*
 * Wraps LTL service data with an optional client id. LTLServiceVM holds one service and
 * LTLServicesVM a list, both as data contracts with an empty namespace.
 */
using GalveNex.Models;
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class LTLServiceVM
    {
        [System.Runtime.Serialization.DataMember]
        public LTLService Service { get; set; }

        [System.Runtime.Serialization.DataMember]
        public Guid? ClientId { get; set; }

    }

    [Serializable]
    [System.Runtime.Serialization.DataContract(
       Namespace = "")]
    public class LTLServicesVM
    {
        [System.Runtime.Serialization.DataMember]
        public List<LTLService> Services { get; set; }

        /// <summary>
        /// ClientId is nullable in both classes, so having no client is a valid value.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Guid? ClientId { get; set; }
    }
}
