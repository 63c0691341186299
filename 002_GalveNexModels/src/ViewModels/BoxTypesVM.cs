/*
 * Carries a list of BoxType objects with the profile Guid they are sent with.
 */
using GalveNex.Models.ViewModels;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
	[DataContract(Namespace = "")]
	[Serializable]
	public class BoxTypesVM

	{
		[DataMember]
		public List<BoxType> BoxTypes { get; set; }
		[DataMember]
		public Guid ProfileId { get; set; }
	}
}
