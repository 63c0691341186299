/*
 * Holds the settings of one integration as a plain serializable record with no behavior. Three
 * separate connection strings cover load, ship and void. File import and file export each pair a
 * location with a type. Seven free UDF strings carry extra values. Sync flags, the last sync time
 * and login token data sit on the same object, so code reading or updating any of them works on
 * this one record.
 */
using GalveNex.Models.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GalveNex.Models
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class Integration
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Symbol { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Type_Sub { get; set; }
        [DataMember]
        public string ConnectionString_Load { get; set; }
        [DataMember]
        public string ConnectionString_Ship { get; set; }
        [DataMember]
        public string ConnectionString_Void { get; set; }
        [DataMember]
        public string ImportFileLocation { get; set; }
        [DataMember]
        public string ImportFileType { get; set; }
        [DataMember]
        public string ExportFileLocation { get; set; }
        [DataMember]
        public string ExportFileType { get; set; }
        [DataMember]
        public string UDF1 { get; set; }
        [DataMember]
        public string UDF2 { get; set; }
        [DataMember]
        public string UDF3 { get; set; }
        [DataMember]
        public string UDF4 { get; set; }
        [DataMember]
        public string UDF5 { get; set; }
        [DataMember]
        public string UDF6 { get; set; }
        [DataMember]
        public string UDF7 { get; set; }
        [DataMember]
        public bool UpdateAfterShip { get; set; }
        [DataMember]
        public bool SyncOrders { get; set; }
        /// <summary>
        /// This is nullable, so a missing last-sync time is null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? OrdersLastSynced { get; set; }
        [DataMember]
        public bool IsLocal { get; set; }
        /// <summary>
        /// JsonIgnore drops the owning Client from JSON output, while DataMember keeps it for
        /// DataContract serialization; being virtual, it can be overridden by a lazy-loading proxy.
        /// </summary>
        [DataMember]
        [JsonIgnore]
        public virtual Client Client { get; set; }
        [DataMember]
        public bool SyncRunning { get; set; }
        [DataMember]
        public bool NeedsLoginToken { get; set; }
        /// <summary>
        /// The class never compares this expiration to the clock; it only stores it next to
        /// LoginToken and RefreshToken.
        /// </summary>
        [DataMember]
        public DateTime? LoginTokenExpiration { get; set; }
        [DataMember]
        public string LoginToken { get; set; }
        [DataMember]
        public string RefreshToken { get; set; }
    }
}
