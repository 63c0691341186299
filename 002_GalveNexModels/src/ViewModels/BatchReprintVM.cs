/*
 * Describes a reprint request: the profile, merchant, file name, batch and run, the shipment ids
 * to reprint, and a results email.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
	[DataContract(Namespace = "")]
	[Serializable]
	public class BatchReprintVM

	{
        [DataMember]
        public Guid ProfileId { get; set; }
		[DataMember]
		public int MerchantId { get; set; }
		[DataMember]
		public string FileName { get; set; }
		[DataMember]
		public List<int> ShipmentIds { get; set; }
		[DataMember]
		public int BatchRunId { get; set; }
		[DataMember]
		public int BatchId { get; set; }
		[DataMember]
		public string ResultsEmail { get; set; }

        /// <summary>
        /// ShipmentIds starts as an empty list for objects built with new. A data-contract
        /// deserializer skips this constructor, so the list is null if the input omits it.
        /// </summary>
        public BatchReprintVM()
        {
			ShipmentIds = new List<int>();
        }
	}
}
