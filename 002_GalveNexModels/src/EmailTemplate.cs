/*
 * Stores a named email template with a subject and both HTML and plain text bodies for one client.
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
    public class EmailTemplate
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Symbol { get; set; }
        [DataMember]
        public string EmailSubject { get; set; }
        /// <summary>
        /// HtmlBody and PlaintextBody are kept side by side so a message can be sent with both
        /// alternate views.
        /// </summary>
        [DataMember]
        public string HtmlBody { get; set; }
        [DataMember]
        public string PlaintextBody { get; set; }
        /// <summary>
        /// Hidden from JSON so serializing a client's template list does not loop back into the
        /// client.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public virtual Client Client { get; set; }
    }
}
