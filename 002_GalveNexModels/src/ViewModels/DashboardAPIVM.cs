/*
 * Carries dashboard data as keyed items, together with strings naming the data level, data type
 * and graph type, an optional date range, errors and a client id.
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
	public class DashboardAPIVM

	{
		[DataMember]
		public List<DashboardListItem> Data { get; set; }
		[DataMember]
		public string DataLevel { get; set; }
		[DataMember]
		public string DataType { get; set; }
		[DataMember]
		public string GraphType { get; set; }
		/// <summary>
		/// MinDate and MaxDate are nullable, so either end of the range can be left open.
		/// </summary>
		[DataMember]
		public DateTime? MinDate { get; set; }
		[DataMember]
		public DateTime? MaxDate { get; set; }
		[DataMember]
		public List<ErrorVM> Error { get; set; }
		[DataMember]
		public Guid ClientId { get; set; }
	}
	/// <summary>
	/// One keyed value in the dashboard data list.
	/// </summary>
	[DataContract(Namespace = "")]
	[Serializable]
	public class DashboardListItem
    {
		[DataMember]
		public string Key { get; set; }
		/// <summary>
		/// Typed as object, so each item can hold any kind of value. Readers must check or cast its
		/// runtime type.
		/// </summary>
		[DataMember]
		public object Data { get; set; }
	}
}
