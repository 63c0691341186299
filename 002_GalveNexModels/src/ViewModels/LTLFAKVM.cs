/*
 * Pairs LTLFAK data with an optional client id. LTLFAKVM carries one FAK and LTLFAKsVM a list,
 * both as data contracts with an empty namespace.
 */
using GalveNex.Models;
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(
       Namespace = "")]
    public class LTLFAKVM
    {
        [System.Runtime.Serialization.DataMember]
        public LTLFAK FAK { get; set; }

        [System.Runtime.Serialization.DataMember]
        public Guid? ClientId { get; set; }
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract(
      Namespace = "")]
    public class LTLFAKsVM
    {
        /// <summary>
        /// The list is not created here and stays null unless it is set or deserialized.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public List<LTLFAK> FAKS { get; set; }

        [System.Runtime.Serialization.DataMember]
        public Guid? ClientId { get; set; }
    }
}
