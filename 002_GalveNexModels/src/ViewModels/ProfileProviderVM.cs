/*
 * Describes one carrier provider configuration. It covers carrier account details, tracking number
 * generation for parcel and LTL shipments, automatic tracking over FTP or SFTP with EDI parsing
 * options, fuel surcharge and dimensional figures, login token state and ten spare strings. Every
 * property is a DataMember with no Name, so each serializes under its property name, and renaming
 * one changes the wire format. The class has no constructor, so reference and nullable members
 * start as null, flags as false and numbers as 0.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class ProfileProviderVM
    {

        [DataMember()]
        public
        int Id { get; set; }

        [DataMember()]
        public
        Nullable<int> ChildAccountId { get; set; }

        [DataMember()]
        public
        string Engine { get; set; }

        [DataMember()]
        public
        string PlainText { get; set; }

        [DataMember()]
        public
        string CarrierName { get; set; }

        [DataMember()]
        public
        string CarrierMeter { get; set; }

        [DataMember()]
        public
        string CarrierAccount { get; set; }

        [DataMember()]
        public
        string CarrierAccessKey { get; set; }

        [DataMember()]
        public
        string UserName { get; set; }

        [DataMember()]
        public
        string Password { get; set; }

        [DataMember()]
        public
        bool EnablePickups { get; set; }

        /// <summary>
        /// The flag is independent of the settings below. Setting it to true does not create
        /// GenerateTrackingSettings_Parcel, which stays null until assigned.
        /// </summary>
        [DataMember()]
        public
        bool GenerateTrackingNumber_Parcel { get; set; }

        /// <summary>
        /// Nothing in this class links this id to GenerateTrackingSettings_Parcel; each is set
        /// independently.
        /// </summary>
        [DataMember()]
        public
        Nullable<int> GenerateTrackingSettings_Parcel_Id { get; set; }

        [DataMember()]
        public
        TrackingGenerationSettings GenerateTrackingSettings_Parcel { get; set; }

        /// <summary>
        /// As with the parcel members, the LTL flag, id and settings object are separate properties
        /// with no coupling here.
        /// </summary>
        [DataMember()]
        public
        bool GenerateTrackingNumber_LTL { get; set; }

        [DataMember()]
        public
        Nullable<int> GenerateTrackingSettings_LTL_Id { get; set; }

        [DataMember()]
        public
        TrackingGenerationSettings GenerateTrackingSettings_LTL { get; set; }

        [DataMember()]
        public
        string SmartPostHub { get; set; }

        [DataMember()]
        public
        bool HandlesAutomaticReturns { get; set; }

        [DataMember()]
        public
        string SCAC { get; set; }

        [DataMember()]
        public
        bool UseDensity { get; set; }

        /// <summary>
        /// A plain double with no range check in this class.
        /// </summary>
        [DataMember()]
        public
        double DIMFactor { get; set; }

        [DataMember()]
        public
        string udf1 { get; set; }

        [DataMember()]
        public
        string udf2 { get; set; }

        [DataMember()]
        public
        string udf3 { get; set; }

        [DataMember()]
        public
        string udf4 { get; set; }

        [DataMember()]
        public
        string udf5 { get; set; }

        [DataMember()]
        public
        string udf6 { get; set; }

        [DataMember()]
        public
        string udf7 { get; set; }

        [DataMember()]
        public
        string udf8 { get; set; }

        [DataMember()]
        public
        string udf9 { get; set; }

        [DataMember()]
        public
        string udf10 { get; set; }

        [DataMember()]
        public
        bool EnableAutoTrack { get; set; }

        [DataMember()]
        public
        bool TrackingUpdateRunning { get; set; }

        [DataMember()]
        public
        Nullable<System.DateTime> TrackingLastUpdated { get; set; }

        [DataMember()]
        public
        string TrackingSource { get; set; }

        [DataMember()]
        public
        bool TrackingFTPUseSFTP { get; set; }

        [DataMember()]
        public
        string TrackingFTPServer { get; set; }

        /// <summary>
        /// Nullable, so a configuration may carry no port at all.
        /// </summary>
        [DataMember()]
        public
        Nullable<int> TrackingFTPPort { get; set; }

        [DataMember()]
        public
        string TrackingFTPUsername { get; set; }

        [DataMember()]
        public
        string TrackingFTPPassword { get; set; }

        [DataMember()]
        public
        string TrackingFTPRemotePath { get; set; }

        /// <summary>
        /// MaxLength(1) limits the separator to one character under data annotation validation. It
        /// does not shorten the value during serialization.
        /// </summary>
        [DataMember()]
        [MaxLength(1)]
        public
        string TrackingEDILineSeparator { get; set; }

        [DataMember()]
        [MaxLength(1)]
        public
        string TrackingEDIFieldSeparator { get; set; }

        [DataMember()]
        public
        bool TrackingEDIValidateTransactionNumber { get; set; }

        /// <summary>
        /// FuelSurchargeUpdated is a separate nullable date, and nothing here changes it when this
        /// value changes.
        /// </summary>
        [DataMember()]
        public
        double FuelSurcharge { get; set; }

        [DataMember()]
        public
        Nullable<DateTime> FuelSurchargeUpdated { get; set; }

        [DataMember()]
        public
        bool NeedsLoginToken { get; set; }

        /// <summary>
        /// Nothing in this class ties the token fields to NeedsLoginToken, and nothing here
        /// compares the expiration with the current time.
        /// </summary>
        [DataMember]
        public
        Nullable<DateTime> LoginTokenExpiration { get; set; }

        [DataMember]
        public
        string LoginToken { get; set; }

        [DataMember]
        public
        string RefreshToken { get; set; }
    }
}
