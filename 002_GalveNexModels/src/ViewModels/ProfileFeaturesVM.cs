/*
 * Plain settings record with no serialization attributes, keyed by an APIKey Guid. It holds bool
 * switches along with int ids for the integration, the default email template and the default
 * email server, and a RateMethod string.
 */
using System;

namespace GalveNex.Models.ViewModels
{
    public class ProfileFeaturesVM
    {
        public Guid APIKey { get; set; }
        /// <summary>
        /// Each bool defaults to false, so a new instance has every flag false until it is set.
        /// </summary>
        public bool TestMode { get; set; }
        public bool EnableRebundle { get; set; }
        public bool EnableParcel { get; set; }
        public bool EnableLTL { get; set; }
        public bool EnableCustomEmails { get; set; }
        public bool EnableEODProcess { get; set; }
        public bool EnableLoadFromBSH { get; set; }
        public bool EnableBatchProcessing { get; set; }
        public bool EnableBoxTypes { get; set; }
        public bool EnablePacking { get; set; }
        public int IntegrationId { get; set; }
        public int DefaultEmailTemplate { get; set; }
        public int DefaultEmailServer { get; set; }
        public bool AutoValidateShipTo { get; set; }
        public bool AutoSaveShipTo { get; set; }
        public string RateMethod { get; set; }
        public bool EnableLoadFromIntegration { get; set; }
    }
}
