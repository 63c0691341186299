/*
 * Wraps one BatchProcess together with the profile Guid it is sent with.
 */
using Newtonsoft.Json;
using GalveNex.Enums;
using System;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
	[DataContract(Namespace = "")]
	[Serializable]
	public class BatchProcessVM

	{
		[DataMember]
		public BatchProcess BatchProcess { get; set; }
		[DataMember]
		public Guid ProfileId { get; set; }
	}
}
