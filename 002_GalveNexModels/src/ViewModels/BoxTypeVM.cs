/*
 * Pairs one BoxType with the profile Guid it is sent with.
 */
using GalveNex.Models.ViewModels;
using System;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
	[DataContract(Namespace = "")]
	[Serializable]
	public class BoxTypeVM

	{
		[DataMember]
		public BoxType BoxType { get; set; }
		[DataMember]
		public Guid ProfileId { get; set; }
	}
}
