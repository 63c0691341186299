/*
 * Defines the message payloads exchanged with a merchant. They share one base class whose Type
 * value tells a receiver which kind of payload it holds. Each derived class adds only the fields
 * its kind of message needs. All are data contracts with an empty XML namespace, so their elements
 * serialize without a namespace.
 */
using GalveNex.Enums;
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    /// <summary>
    /// The KnownType attribute here names only this class itself; none of the derived message
    /// classes are listed in it.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    [System.Runtime.Serialization.KnownType(typeof(IMerchantMessage))]
    public class IMerchantMessage
    {
        /// <summary>
        /// Every derived message inherits this, so it is the one field present in all of them.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public MerchantMessageType Type { get; set; }
    }

    /// <summary>
    /// Adds no members, so it carries only the inherited Type.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class MerchantActionMsg : IMerchantMessage
    {
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class MerchantPrintMsg : IMerchantMessage
    {
        [System.Runtime.Serialization.DataMember]
        public string PrinterName { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string PrintLanguage { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Document { get; set; }
        /// <summary>
        /// Copies is a plain int with no range check in this class, so zero or negative values pass
        /// through as given.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int Copies { get; set; }
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class MerchantSaveFileMsg : IMerchantMessage
    {
        [System.Runtime.Serialization.DataMember]
        public string RemotePath { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string LocalPath { get; set; }
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class MerchantUploadFile : IMerchantMessage
    {
        [System.Runtime.Serialization.DataMember]
        public string FilePath { get; set; }
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class MerchantBrowseFileMsg : IMerchantMessage
    {
        [System.Runtime.Serialization.DataMember]
        public string FilePath { get; set; }
        [System.Runtime.Serialization.DataMember]
        public bool DeleteFile { get; set; }
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract(
       Namespace = "")]
    public class MerchantIntegrationMsg : IMerchantMessage
    {
        [System.Runtime.Serialization.DataMember]
        public string IntegrationType { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string ConnectionString { get; set; }
        /// <summary>
        /// Commands is a list that no constructor here creates, so it is null until it is set or
        /// deserialized.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public List<string> Commands { get; set; }
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract(
       Namespace = "")]
    public class MerchantSendCmd : IMerchantMessage
    {
        [System.Runtime.Serialization.DataMember]
        public List<string> Commands { get; set; }
    }

}
