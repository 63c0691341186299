/*
 * Carries a merchant login request: user name, password and station name, plus the
 * SSOAuthenticated flag. It is serialized as a data contract with an empty namespace.
 */
using System;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class MerchantLoginVM
    {
        [System.Runtime.Serialization.DataMember]
        public string UserName { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Password { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string StationName { get; set; }
        [System.Runtime.Serialization.DataMember]
        public bool SSOAuthenticated { get; set; }

    }
}
