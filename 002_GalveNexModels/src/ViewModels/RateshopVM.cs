/*
 * Pairs one rate shop, or a list of them, with a profile id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class RateshopVM
    {
        [DataMember()]
        public
        Rateshop Rateshop { get; set; }
        [DataMember()]
        public
        Guid ProfileId { get; set; }
    }

    [DataContract(Namespace = "")]
    [Serializable]
    public class RateshopsVM
    {
        /// <summary>
        /// Not initialized, so the list is null until assigned.
        /// </summary>
        [DataMember()]
        public
        List<Rateshop> Rateshops { get; set; }
        [DataMember()]
        public
        Guid ProfileId { get; set; }
    }
}
