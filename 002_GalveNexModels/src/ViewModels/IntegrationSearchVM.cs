/*
 * Defines the request and result shapes for searching orders through an integration and for
 * listing invoice and history rows. IntegrationSearchVM carries the criteria, a list of
 * IntegrationSearchFieldVM conditions, and the header and row lists that results go into.
 * SearchResultsHeaderVM holds column titles, while SearchResultsDataVM and HistoryResultsDataVM
 * each hold ten string slots per row next to fixed ship-to fields. SearchResultsInvoiceDataVM is a
 * separate row shape for invoices with amounts and dates, and each row type composes a read-only
 * ShipTo string from its address parts.
 */
using static GalveNex.Models.Enums.BusinessRules;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class IntegrationSearchVM
    {
        [DataMember]
        public int NumberOfResults { get; set; }
        [DataMember]
        public Guid ProfileId { get; set; }
        [DataMember]
        public Guid ClientId { get; set; }
        /// <summary>
        /// Conditions are IntegrationSearchFieldVM items, which extend SearchFieldVM, so each one
        /// also carries the name, comparer, value and conjunction defined there.
        /// </summary>
        [DataMember]
        public List<IntegrationSearchFieldVM> CustomParameters { get; set; }
        /// <summary>
        /// Headers and Results have no DataMember attribute, so under the data contract they are
        /// not serialized and exist only on the in-memory object.
        /// </summary>
        public SearchResultsHeaderVM Headers { get; set; }
        public List<SearchResultsDataVM> Results { get; set; }

        [DataMember]
        public string MasterShipmentNumber { get; set; }

        [DataMember]
        public Merchant Merchant { get; set; }
        
        
        /// <summary>
        /// Starts CustomParameters empty so callers can append conditions directly; Headers and
        /// Results stay null until assigned.
        /// </summary>
        public IntegrationSearchVM()
        {
            this.CustomParameters = new List<IntegrationSearchFieldVM>();
        }
    }

    /// <summary>
    /// Adds PlainText to the inherited condition fields; because the base is also a data contract,
    /// both the base members and this one serialize.
    /// </summary>
    [DataContract(Namespace = "")]
    [Serializable]
    public class IntegrationSearchFieldVM : SearchFieldVM
    {
        [DataMember]
        public string PlainText { get; set; }

    }

    [DataContract(Namespace = "")]
    [Serializable]
    public class SearchResultsHeaderVM
    {
        /// <summary>
        /// FieldName_OrderNumber and FieldName_ShipTo label the fixed columns, and FieldName0 to
        /// FieldName9 share their numbering with the FieldValue0 to FieldValue9 slots on the row
        /// types.
        /// </summary>
        [DataMember]
        public string FieldName_OrderNumber { get; set; }
        [DataMember]
        public string FieldName_ShipTo { get; set; }
        [DataMember]
        public string FieldName0 { get; set; }
        [DataMember]
        public string FieldName1 { get; set; }
        [DataMember]
        public string FieldName2 { get; set; }
        [DataMember]
        public string FieldName3 { get; set; }
        [DataMember]
        public string FieldName4 { get; set; }
        [DataMember]
        public string FieldName5 { get; set; }
        [DataMember]
        public string FieldName6 { get; set; }
        [DataMember]
        public string FieldName7 { get; set; }
        [DataMember]
        public string FieldName8 { get; set; }
        [DataMember]
        public string FieldName9 { get; set; }

    }

    [DataContract(Namespace = "")]
    [Serializable]
    public class SearchResultsInvoiceDataVM
    {
        [DataMember]
        public int Id { get; set; }
		[DataMember]
		public int Provider_Id { get; set; }
		[DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public int InvoiceFileId { get; set; }
        [DataMember]
        public bool? Active { get; set; }
		[DataMember]
		public string MasterTrackingNUmber { get; set; }

		/// <summary>
		/// The dates are kept as strings, so any parsing or formatting happens outside this type.
		/// </summary>
		[DataMember]
		public string ShipmentDate { get; set; }
		[DataMember]
		public string InvoiceDate { get; set; }
		[DataMember]
		public double Total { get; set; }

		[DataMember]
		public string CarrierName { get; set; }
		[DataMember]
		public string Status { get; set; }
		[DataMember]
		public string ShipTo_Company { get; set; }
        [DataMember]
        public string ShipTo_Contact { get; set; }
        [DataMember]
        public string ShipTo_Address1 { get; set; }
        [DataMember]
        public string ShipTo_City { get; set; }
        [DataMember]
        public string ShipTo_State { get; set; }
        [DataMember]
        public string ShipTo_Zip { get; set; }
        [DataMember]
        public string ShipTo_Country { get; set; }
        /// <summary>
        /// Built as City, State, Zip, so City A, State B and Zip C give "A, B, C". A null part
        /// becomes empty, so a missing city yields ", B, C". The empty setter keeps the value
        /// serializable while ignoring any incoming value.
        /// </summary>
        [DataMember]
        public string ShipTo
        {
            get
            {
                return string.Format("{0}, {1}, {2}", this.ShipTo_City, this.ShipTo_State, this.ShipTo_Zip);
            }
            private set { }
        }

		[DataMember]
		public double FeeAmount { get; set; }
		[DataMember]
		public double ListFeeAmount { get; set; }
		[DataMember]
		public double Quantity { get; set; }

		public SearchResultsInvoiceDataVM()
        {

        }
    }

    [DataContract(Namespace = "")]
    [Serializable]
    public class SearchResultsDataVM
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string ShipTo_Company { get; set; }
        [DataMember]
        public string ShipTo_Contact { get; set; }
        [DataMember]
        public string ShipTo_Address1 { get; set; }
        [DataMember]
        public string ShipTo_City { get; set; }
        [DataMember]
        public string ShipTo_State { get; set; }
        [DataMember]
        public string ShipTo_Zip { get; set; }
        [DataMember]
        public string ShipTo_Country { get; set; }
        /// <summary>
        /// Unlike the invoice row, this joins company, first address line and city with spaces
        /// before the comma: Company X, Address1 Y, City Z, State S and Zip P give "X Y Z, S P".
        /// Contact and country are left out.
        /// </summary>
        [DataMember]
        public string ShipTo
        {
            get
            {
                return string.Format("{0} {1} {2}, {3} {4}", this.ShipTo_Company,this.ShipTo_Address1,this.ShipTo_City, this.ShipTo_State, this.ShipTo_Zip);
            }
            private set { }
        }
        /// <summary>
        /// Ten string slots, numbered like the FieldName0 to FieldName9 headers.
        /// </summary>
        [DataMember]
        public string FieldValue0 { get; set; }
        [DataMember]
        public string FieldValue1 { get; set; }
        [DataMember]
        public string FieldValue2 { get; set; }
        [DataMember]
        public string FieldValue3 { get; set; }
        [DataMember]
        public string FieldValue4 { get; set; }
        [DataMember]
        public string FieldValue5 { get; set; }
        [DataMember]
        public string FieldValue6 { get; set; }
        [DataMember]
        public string FieldValue7 { get; set; }
        [DataMember]
        public string FieldValue8 { get; set; }
        [DataMember]
        public string FieldValue9 { get; set; }
    }

	[DataContract(Namespace = "")]
	[Serializable]
	public class HistoryResultsDataVM
	{
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string OrderNumber { get; set; }
		[DataMember]
		public string ShipDate { get; set; }
		[DataMember]
		public string CarrierName { get; set; }
		[DataMember]
		public string ServiceCode { get; set; }
		[DataMember]
		public string TrackingNumber { get; set; }
		[DataMember]
		public string TrackingLink { get; set; }
		[DataMember]
		public string Status { get; set; }
		[DataMember]
		public string ShipTo_Company { get; set; }
		[DataMember]
		public string ShipTo_Contact { get; set; }
		[DataMember]
		public string ShipTo_Address1 { get; set; }
		[DataMember]
		public string ShipTo_City { get; set; }
		[DataMember]
		public string ShipTo_State { get; set; }
		[DataMember]
		public string ShipTo_Zip { get; set; }
		[DataMember]
		public string ShipTo_Country { get; set; }
		/// <summary>
		/// Uses the same layout as the search row's ShipTo, so equal inputs produce the same
		/// address text in both row types.
		/// </summary>
		[DataMember]
		public string ShipTo
		{
			get
			{
				return string.Format("{0} {1} {2}, {3} {4}", this.ShipTo_Company, this.ShipTo_Address1, this.ShipTo_City, this.ShipTo_State, this.ShipTo_Zip);
			}
			private set { }
		}
		[DataMember]
		public string FieldValue0 { get; set; }
		[DataMember]
		public string FieldValue1 { get; set; }
		[DataMember]
		public string FieldValue2 { get; set; }
		[DataMember]
		public string FieldValue3 { get; set; }
		[DataMember]
		public string FieldValue4 { get; set; }
		[DataMember]
		public string FieldValue5 { get; set; }
		[DataMember]
		public string FieldValue6 { get; set; }
		[DataMember]
		public string FieldValue7 { get; set; }
		[DataMember]
		public string FieldValue8 { get; set; }
		[DataMember]
		public string FieldValue9 { get; set; }
	}
}
