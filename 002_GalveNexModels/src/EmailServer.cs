/*
 * Holds the SMTP settings and default sender, recipient and subject values one client uses to send
 * mail. Every property except Client is a DataMember, and the Client link is the one member hidden
 * from JSON.
 */
namespace GalveNex.Models
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Namespace = "")]
    public class EmailServer
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Symbol is a free-form label; no unique index is declared, so uniqueness per client must
        /// be kept by callers.
        /// </summary>
        [DataMember]
        public string Symbol { get; set; }
        [DataMember]
        public string SMTPServer { get; set; }
        /// <summary>
        /// SMTPPort defaults to 0 on a new instance, so it must be set before use.
        /// </summary>
        [DataMember]
        public int SMTPPort { get; set; }
        [DataMember]
        public bool SMTPRequiresAuthentication { get; set; }
        [DataMember]
        public string SMTPUsername { get; set; }
        /// <summary>
        /// SMTPPassword is a plain DataMember string, so it is included whenever this object goes
        /// through data contract or JSON serialization.
        /// </summary>
        [DataMember]
        public string SMTPPassword { get; set; }
        [DataMember]
        public bool EnableSSL { get; set; }
        [DataMember]
        public string FromAddress { get; set; }
        [DataMember]
        public string FromName { get; set; }
        [DataMember]
        public string DefaultToAddress { get; set; }
        [DataMember]
        public string DefaultToName { get; set; }
        [DataMember]
        public string DefaultCcAddress { get; set; }
        [DataMember]
        public string DefaultCcName { get; set; }
        [DataMember]
        public string DefaultBccAddress { get; set; }
        [DataMember]
        public string DefaultBccName { get; set; }
        [DataMember]
        public string DefaultSubject { get; set; }
        /// <summary>
        /// A plain int with no foreign key attribute, so the store does not link it to an
        /// EmailTemplate and 0 is the value when none is chosen.
        /// </summary>
        [DataMember]
        public int DefaultEmailTemplateId { get; set; }
        [DataMember]
        public bool SendOnBehalf { get; set; }
        [JsonIgnore]
        [DataMember]
        public virtual Client Client { get; set; }
    }
}
