/*
 * Reports the status of a batch run. BatchStatusVM names the batch, run and profile, holds the
 * overall and search statuses, and carries one BatchStatusEntry per order plus a list of errors.
 * Each entry links one order's numbers, ship-to and status to its run entry and, where one exists,
 * its shipment.
 */
using GalveNex.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
	[DataContract(Namespace = "")]
	[Serializable]
	public class BatchStatusVM

	{
        [DataMember]
        public int BatchId { get; set; }
        [DataMember]
        public string SearchStatus { get; set; }
        [DataMember]
        public int BatchRunId { get; set; }
        [DataMember]
        public Guid ProfileId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public List<BatchStatusEntry> OutEntries { get; set; }
        [DataMember]
        public List<ErrorVM> Errors { get; set; }

        /// <summary>
        /// Both lists start empty for objects built with new, so entries and errors can be added
        /// straight away. Data-contract deserialization does not run this constructor.
        /// </summary>
        public BatchStatusVM()
        {
            OutEntries = new List<BatchStatusEntry>();
            Errors = new List<ErrorVM>();
        }
	}
	/// <summary>
	/// One row of the status list, holding a single order's identifiers, status text and error
	/// text.
	/// </summary>
	[DataContract(Namespace = "")]
	[Serializable]
	public class BatchStatusEntry
	{
		[DataMember]
		public int EntryId { get; set; }
		[DataMember]
		public int RunEntryId { get; set; }
		[DataMember]
		public string OrderNumber { get; set; }
		[DataMember]
		public string CONumber { get; set; }
		[DataMember]
		public string PONumber { get; set; }
		[DataMember]
		public string ShipTo { get; set; }
		[DataMember]
		public string Status { get; set; }
		[DataMember]
		public string Error { get; set; }
		/// <summary>
		/// Nullable, so an entry can exist before it has a run or shipment id; null means none is
		/// set yet.
		/// </summary>
		[DataMember]
		public int? BatchRunId { get; set; }
		[DataMember]
		public int? ShipmentId { get; set; }
	}
}
