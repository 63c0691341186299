/*
 * Pairs one BatchTemplate with an optional client Guid, where null means no client is given.
 */
using GalveNex.Models.ViewModels;
using System;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
	[DataContract(Namespace = "")]
	[Serializable]
	public class BatchTemplateVM

	{
		[DataMember]
		public BatchTemplate Template { get; set; }
		[DataMember]
		public Guid? ClientId { get; set; }
	}
}
