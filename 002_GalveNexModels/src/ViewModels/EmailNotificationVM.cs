/*
 * Groups the data contracts for email work. One message request carries a template, from, to, cc
 * and bcc addresses with names, a subject, body options, an attachment list and errors. Smaller
 * wrappers pair a server or template, or a list of them, with a client Guid, and one pairs a
 * consolidation key with an arbitrary object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class EmailNotificationVM
    {
        // Template requirements
        [DataMember] public EmailTemplate Template { get; set; }

        // Addressing
        [DataMember] public string FromAddress { get; set; }
        [DataMember] public string FromName { get; set; }
        [DataMember] public string ToAddress { get; set; }
        [DataMember] public string ToName { get; set; }
        [DataMember] public string CcAddress { get; set; }
        [DataMember] public string CcName { get; set; }
        [DataMember] public string BccAddress { get; set; }
        [DataMember] public string BccName { get; set; }
        [DataMember] public string Subject { get; set; }

        // Body Options
        [DataMember] public bool UsePlaintext { get; set; }
        [DataMember] public string URL { get; set; }
        [DataMember] public string Data { get; set; }

        // Attachments
        [DataMember] public List<string> Files { get; set; }

        [DataMember] public List<ErrorVM> Errors { get; set; }

        /// <summary>
        /// Only Files and Errors are created here, while Template, every address string and Subject
        /// start null and UsePlaintext starts false.
        /// </summary>
        public EmailNotificationVM()
        {
            Files = new List<string>();
            Errors = new List<ErrorVM>();
        }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class ConsolidatedEmailVM
    {
        [DataMember] public string ConsolidationKey { get; set; }
        /// <summary>
        /// Data is typed object, so for a non-primitive value the serializer must know the runtime
        /// type (for DataContractSerializer, through known types) before it can write or read it.
        /// </summary>
        [DataMember] public object Data { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class EmailServerVM
    {
        [DataMember] public EmailServer EmailServer { get; set; }
        /// <summary>
        /// ClientId is a Guid value type, so an unset one is Guid.Empty rather than null.
        /// </summary>
        [DataMember] public Guid ClientId { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class EmailServersVM
    {
        [DataMember] public List<EmailServer> EmailServers { get; set; }
        [DataMember] public Guid ClientId { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class EmailTemplateVM
    {
        [DataMember] public EmailTemplate EmailTemplate { get; set; }
        [DataMember] public Guid ClientId { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "")]
    public class EmailTemplatesVM
    {
        [DataMember] public List<EmailTemplate> EmailTemplates { get; set; }
        [DataMember] public Guid ClientId { get; set; }
    }
}
