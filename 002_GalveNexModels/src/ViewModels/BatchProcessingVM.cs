/*
 * Carries the batch, run, mode, label type, defaults, profile and order-status settings for a
 * batch that is being processed.
 */
using Newtonsoft.Json;
using GalveNex.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
	[DataContract(Namespace = "")]
	[Serializable]
	public class BatchProcessingVM

	{
		/// <summary>
		/// MerchantId and StationId have no DataMember attribute, so in this [DataContract] class
		/// the data-contract serializer leaves them out. They keep their values only in memory.
		/// </summary>
		public int MerchantId { get; set; }

		public int StationId { get; set; }
		[DataMember]
		public int BatchId { get; set; }
		[DataMember]
		public int BatchRunId { get; set; }
		[DataMember]
		public bool PDFMode { get; set; }
		[DataMember]
		public string LabelType { get; set; }
		[DataMember]
		public bool RateOnly { get; set; }
		[DataMember]
		public List<BatchRunFieldDefault> Defaults { get; set; }
		[DataMember]
		public Guid ProfileId { get; set; }
		[DataMember]
		public bool UpdateOrderStatus { get; set; }
	}
}
