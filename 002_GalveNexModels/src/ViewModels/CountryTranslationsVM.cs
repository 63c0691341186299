/*
 * Carries a list of CountryTranslation objects with an optional profile Guid and an optional
 * client Guid; null means none is given.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
	[DataContract(Namespace = "")]
	[Serializable]
	public class CountryTranslationsVM

	{
		[DataMember]
		public List<CountryTranslation> CountryTranslations { get; set; }
		[DataMember]
		public Guid? ProfileId { get; set; }
		[DataMember]
		public Guid? ClientId { get; set; }
	}
}
