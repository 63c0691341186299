/*
 * Extends Address with the outcome of validating one address: a Residential flag, a Quality score,
 * an IgnoreResult flag and an Error.
 */
using System;
using System.Runtime.Serialization;
using GalveNex.Models.BaseClasses;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class AddressValidateResult : Address
    {
        [DataMember()]
        public
        bool Residential { get; set; }
        [DataMember()]
        public
        double Quality { get; set; }
        [DataMember()]
        public
        bool IgnoreResult { get; set; }
        [DataMember()]
        public
        ErrorVM Error { get; set; }
    }
}
