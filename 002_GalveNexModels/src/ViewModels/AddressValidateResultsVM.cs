/*
 * Wraps the address validation outcomes of one request together with errors and alerts for the
 * whole request.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class AddressValidateResultsVM
    {
        [DataMember()]
        public
        List<AddressValidateResult> results { get; set; }
        [DataMember()]
        public
        List<ErrorVM> Errors { get; set; }
        [DataMember()]
        public
        List<AlertVM> Alerts { get; set; }

        /// <summary>
        /// All three lists start empty, so callers can Add without null checks.
        /// DataContractSerializer does not run this constructor when it builds an instance, so a
        /// list missing from the payload arrives as null.
        /// </summary>
        public AddressValidateResultsVM()
        {
            this.results = new List<AddressValidateResult>();
            this.Errors = new List<ErrorVM>();
            this.Alerts = new List<AlertVM>();
        }
    }
}
