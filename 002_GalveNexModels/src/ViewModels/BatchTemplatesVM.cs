/*
 * Carries a list of BatchTemplate objects with an optional client Guid, where null means no client
 * is given.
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
	public class BatchTemplatesVM

	{
		[DataMember]
		public List<BatchTemplate> Templates { get; set; }
		[DataMember]
		public Guid? ClientId { get; set; }
	}
}
