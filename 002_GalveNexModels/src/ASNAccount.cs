/*
 * Settings record for sending advance ship notices to one trading partner. It holds partner
 * identity and EDI format choices, two numeric tracking ranges (one for packages and one for
 * master containers), FTP delivery settings, and the list of transmissions made under it. It
 * belongs to a client by Client_Id alone, with no navigation property.
 */
using Newtonsoft.Json;
using GalveNex.Enums;
using GalveNex.Models.BaseClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class ASNAccount
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Plaintext { get; set; }
        [DataMember]
        public string Symbol { get; set; }
        [DataMember]
        public string VendorNumber { get; set; }
        [DataMember]
        public string ASNFormat { get; set; }
        [DataMember]
        public EDIEnums.UniqueIdType UniqueIDType { get; set; }
        [DataMember]
        public string EDIFormat { get; set; }
        /// <summary>
        /// Low, High, Current and MaxLength are four independent integers; nothing in this class
        /// keeps Current between Low and High, so code that advances it must check the bounds and
        /// store the new value.
        /// </summary>
        [DataMember]
        public int TrackingRange_Package_Low { get; set; }
        [DataMember]
        public int TrackingRange_Package_High { get; set; }
        [DataMember]
        public int TrackingRange_Package_Current { get; set; }
        [DataMember]
        public int TrackingRange_Package_MaxLength { get; set; }
        /// <summary>
        /// When this is false the master-container range fields below still exist and are
        /// persisted, but are presumably unused.
        /// </summary>
        [DataMember]
        public bool EnableMasterContainerTracking { get; set; }
        [DataMember]
        public int TrackingRange_Master_Low { get; set; }
        [DataMember]
        public int TrackingRange_Master_High { get; set; }
        [DataMember]
        public int TrackingRange_Master_Current { get; set; }
        [DataMember]
        public int TrackingRange_Master_MaxLength { get; set; }
        [DataMember]
        public string SenderID { get; set; }
        [DataMember]
        public string SenderCode { get; set; }
        [DataMember]
        public string ReceiverID { get; set; }
        [DataMember]
        public string ReceiverCode { get; set; }
        [DataMember]
        public string Agency { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string FTPServer { get; set; }
        [DataMember]
        public int FTPPort { get; set; }
        [DataMember]
        public string FTPDirectory { get; set; }
        [DataMember]
        public string FTPUser { get; set; }
        [DataMember]
        public string FTPPassword { get; set; }
        [DataMember]
        public bool FTPS { get; set; }
        /// <summary>
        /// There is no constructor, so this list is null on a new instance until a caller assigns
        /// it.
        /// </summary>
        [DataMember]
        public List<ASNEDITransmission> Transmissions { get; set; }
        /// <summary>
        /// Marks the account as deleted while the row stays in the table, so queries must filter on
        /// it.
        /// </summary>
        [DataMember]
        public bool Deleted { get; set; }
        /// <summary>
        /// A plain integer with no navigation or ForeignKey attribute, so loading the client takes
        /// a separate lookup.
        /// </summary>
        [DataMember]
        public int Client_Id { get; set; }
    }
}
