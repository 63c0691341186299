/*
 * Describes how a generated document is delivered. GenerationType chooses between prompting,
 * printing, a network folder, FTP or email, and the other members supply that choice's location,
 * credentials, email template and server, recipients, document id and copy count.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using static GalveNex.Models.Enums.BusinessRules;

namespace GalveNex.Models.BaseClasses
{
    [Serializable, DataContract(Namespace = "")]
    [KnownType(typeof(ExportSettings))]
    public class ExportSettings
    {
        /// <summary>
        /// There is no initializer here, so a plain ExportSettings starts with a null list; only
        /// DynamicAction's constructor creates one.
        /// </summary>
        [DataMember] public List<DynamicReportParameter> DocumentParameters { get; set; }
        [DataMember] public DocumentGenerationType GenerationType { get; set; }
        [DataMember] public string ExportLocation { get; set; }
        [DataMember] public string ExportUser { get; set; }
        [DataMember] public string ExportPassword { get; set; }
        [DataMember] public int EmailTemplateId { get; set; }
        [DataMember] public int EmailServerId { get; set; }
        [DataMember] public string ToAddresses { get; set; }
        [DataMember] public string CcAddresses { get; set; }
        [DataMember] public string BccAddresses { get; set; }
        [DataMember] public int DocumentId { get; set; }
        [DataMember] public int Copies { get; set; }
    }
}
