/*
 * Holds a support request: category, nature, subject, comment, email, attachment strings, and any
 * errors found while handling it.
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
	public class ContactSupportVM

	{
		[DataMember]
		public string Category { get; set; }
		[DataMember]
		public string Nature { get; set; }
		[DataMember]
		public string Comment { get; set; }
		[DataMember]
		public string Subject { get; set; }
		[DataMember]
		public List<string> Attachments { get; set; }
		[DataMember]
		public string Email { get; set; }
		[DataMember]
		public List<ErrorVM> Errors { get; set; }
	}
}
