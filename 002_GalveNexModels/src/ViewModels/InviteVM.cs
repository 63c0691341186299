/*
 * Carries the details of an invitation (email, name, tier, referral text, notes, registration key
 * and URL) together with a postal address.
 */
using GalveNex.Models.BaseClasses;
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class InviteVM
    {
        [DataMember]
        public InviteAddress Address { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Tier { get; set; }
        [DataMember]
        public string Referal { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string RegistrationKey { get; set; }
        [DataMember]
        public string URL { get; set; }
    }

    /// <summary>
    /// Adds no members to Address and only gives that base a data contract under the empty
    /// namespace for use in InviteVM.
    /// </summary>
    [DataContract(Namespace = "")]
    [Serializable]
    public class InviteAddress : Address
    {

    }
}
