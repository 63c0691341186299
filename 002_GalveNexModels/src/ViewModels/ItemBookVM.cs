/*
 * Pairs one ItemBookItem with a client Guid and a list of ErrorVM entries, so a response can carry
 * the item and its errors together.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class ItemBookVM
    {
        [DataMember]
        public Guid ClientId { get; set; }
        [DataMember]
        public ItemBookItem ItemBookItem { get; set; }
        [DataMember]
        public List<ErrorVM> Error { get; set; }
    }
}
