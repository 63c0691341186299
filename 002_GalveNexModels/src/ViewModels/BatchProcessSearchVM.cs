/*
 * Holds search criteria for batch processes: a result count, flags for completed and deleted
 * items, a profile, and a list of search fields.
 */
using GalveNex.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class BatchProcessSearchVM

    {
        [DataMember]
        public int NumberOfResults { get; set; }
        [DataMember]
        public bool IncludeCompleted { get; set; }
        [DataMember]
        public bool IncludeDeleted { get; set; }
        [DataMember]
        public Guid ProfileId { get; set; }
        [DataMember]
        public List<SearchFieldVM> SearchParameters { get; set; }
        /// <summary>
        /// The list starts empty when the object is built with new. DataContractSerializer does not
        /// call this constructor, so a deserialized instance whose input lacks the member keeps
        /// null.
        /// </summary>
        public BatchProcessSearchVM()
        {
            SearchParameters = new List<SearchFieldVM>();
        }
    }
}
