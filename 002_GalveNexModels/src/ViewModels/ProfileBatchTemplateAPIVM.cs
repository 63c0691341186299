/*
 * Links batch templates to a profile by its Guid ProfileId. ProfileBatchTemplateAPIVM names a
 * single template by BatchTemplateId, and ProfileBatchTemplatesAPIVM carries a list of
 * BatchTemplate objects. Both are data contracts with an empty namespace.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class ProfileBatchTemplateAPIVM
    {
        [System.Runtime.Serialization.DataMember]
        public int BatchTemplateId { get; set; }
        [System.Runtime.Serialization.DataMember]
        public Guid ProfileId { get; set; }
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract(
       Namespace = "")]
    public class ProfileBatchTemplatesAPIVM
    {
        [System.Runtime.Serialization.DataMember]
        public List<BatchTemplate> BatchTemplates { get; set; }
        [System.Runtime.Serialization.DataMember]
        public Guid ProfileId { get; set; }
    }
}
