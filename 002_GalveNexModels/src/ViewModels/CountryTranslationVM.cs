/*
 * Pairs one CountryTranslation with an optional profile Guid and an optional client Guid; null
 * means none is given.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
	[DataContract(Namespace = "")]
	[Serializable]
	public class CountryTranslationVM

	{
		[DataMember]
		public CountryTranslation CountryTranslation { get; set; }
		[DataMember]
		public Guid? ProfileId { get; set; }
		[DataMember]
		public Guid? ClientId { get; set; }
	}
}
