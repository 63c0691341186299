/*
 * Describes one registration field: its name, value, plain text, data type, and whether it is
 * required for new accounts or hidden.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class RegistrationField
    {
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string Plaintext { get; set; }
        /// <summary>
        /// A free string; nothing here restricts it to a known set of types.
        /// </summary>
        [DataMember]
        public string DataType { get; set; }
        [DataMember]
        public bool RequireForNewAccount { get; set; }
        [DataMember]
        public bool Hidden { get; set; }
    }
}
