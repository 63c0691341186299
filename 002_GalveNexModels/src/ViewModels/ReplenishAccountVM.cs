/*
 * Carries a provider id, an amount and the station and user names; Amount is a double, so
 * fractional values fit.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class ReplenishAccountVM
    {
        [DataMember]
        public int ProviderId { get; set; }
        [DataMember]
        public double Amount { get; set; }
        [DataMember]
        public string StationName
        {
            get;
            set;
        }

        [DataMember]
        public string UserName
        {
            get;
            set;
        }

    }
}
