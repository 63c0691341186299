/*
 * Holds search criteria with an optional client, a result count and a list of search fields.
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
    public class BookSearchVM

    {
        [DataMember]
        public Guid? ClientId { get; set; }
        [DataMember]
        public int NumberOfResults { get; set; }
        [DataMember]
        public List<SearchFieldVM> SearchParameters { get; set; }
        /// <summary>
        /// The search list starts empty when the object is built with new. DataContractSerializer
        /// skips this constructor on deserialization.
        /// </summary>
        public BookSearchVM()
        {
            SearchParameters = new List<SearchFieldVM>();
        }
    }
}
