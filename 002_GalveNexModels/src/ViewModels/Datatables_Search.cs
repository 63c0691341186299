/*
 * Holds one table-paging and search request as a flat set of properties. It has a start offset, a
 * page length, one global search string with its regex flag, and per-column values in twenty
 * numbered slots, 0 through 19. There is no logic here: whoever binds or deserializes a request
 * fills the properties by name, and whoever reads it picks the numbered slots it needs. Each
 * column value is its own property, so an index above 19 has nowhere to land, and adding a column
 * means adding one property to every numbered group. Any member the input omits keeps its type
 * default of 0, false or null.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    /// <summary>
    /// [DataContract] makes membership opt-in, so only properties marked [DataMember] are
    /// serialized, and Namespace = "" gives the XML elements no namespace. No Order is set, so
    /// DataContractSerializer expects members in ordinal name order, where iSortCol_10 comes before
    /// iSortCol_2, and it skips elements that arrive out of that order.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    public class Datatables_Search
    {
        /// <summary>
        /// Plain ints with no range check, so a negative or zero value passes through unchanged to
        /// whatever consumes the request.
        /// </summary>
        [DataMember] public int iDisplayStart { get; set; }
        [DataMember] public int iDisplayLength { get; set; }
        /// <summary>
        /// iColumns is stored on its own, and nothing here keeps it at or below 20 or in step with
        /// how many numbered slots are filled.
        /// </summary>
        [DataMember] public int iColumns { get; set; }
        /// <summary>
        /// Null when the input has no sSearch member, so a reader has to handle both null and empty
        /// before filtering.
        /// </summary>
        [DataMember] public string sSearch { get; set; }
        /// <summary>
        /// The class only carries this flag for sSearch and never compiles or checks a pattern.
        /// </summary>
        [DataMember] public bool bRegex { get; set; }
        /// <summary>
        /// The numbered groups from here down all repeat indexes 0 to 19, so a consumer that
        /// matches bSearchable, sSearch, bRegex, bSortable and mDataProp for one column must read
        /// each group at the same n.
        /// </summary>
        [DataMember] public bool bSearchable_0 { get; set; }
        [DataMember] public bool bSearchable_1 { get; set; }
        [DataMember] public bool bSearchable_2 { get; set; }
        [DataMember] public bool bSearchable_3 { get; set; }
        [DataMember] public bool bSearchable_4 { get; set; }
        [DataMember] public bool bSearchable_5 { get; set; }
        [DataMember] public bool bSearchable_6 { get; set; }
        [DataMember] public bool bSearchable_7 { get; set; }
        [DataMember] public bool bSearchable_8 { get; set; }
        [DataMember] public bool bSearchable_9 { get; set; }
        [DataMember] public bool bSearchable_10 { get; set; }
        [DataMember] public bool bSearchable_11 { get; set; }
        [DataMember] public bool bSearchable_12 { get; set; }
        [DataMember] public bool bSearchable_13 { get; set; }
        [DataMember] public bool bSearchable_14 { get; set; }
        [DataMember] public bool bSearchable_15 { get; set; }
        [DataMember] public bool bSearchable_16 { get; set; }
        [DataMember] public bool bSearchable_17 { get; set; }
        [DataMember] public bool bSearchable_18 { get; set; }
        [DataMember] public bool bSearchable_19 { get; set; }
        /// <summary>
        /// Per-slot search strings default to null, not empty, for any slot the input leaves out.
        /// </summary>
        [DataMember] public string sSearch_0 { get; set; }
        [DataMember] public string sSearch_1 { get; set; }
        [DataMember] public string sSearch_2 { get; set; }
        [DataMember] public string sSearch_3 { get; set; }
        [DataMember] public string sSearch_4 { get; set; }
        [DataMember] public string sSearch_5 { get; set; }
        [DataMember] public string sSearch_6 { get; set; }
        [DataMember] public string sSearch_7 { get; set; }
        [DataMember] public string sSearch_8 { get; set; }
        [DataMember] public string sSearch_9 { get; set; }
        [DataMember] public string sSearch_10 { get; set; }
        [DataMember] public string sSearch_11 { get; set; }
        [DataMember] public string sSearch_12 { get; set; }
        [DataMember] public string sSearch_13 { get; set; }
        [DataMember] public string sSearch_14 { get; set; }
        [DataMember] public string sSearch_15 { get; set; }
        [DataMember] public string sSearch_16 { get; set; }
        [DataMember] public string sSearch_17 { get; set; }
        [DataMember] public string sSearch_18 { get; set; }
        [DataMember] public string sSearch_19 { get; set; }
        /// <summary>
        /// bRegex_n has no link to sSearch_n other than the shared index, and an omitted slot reads
        /// as false.
        /// </summary>
        [DataMember] public bool bRegex_0 { get; set; }
        [DataMember] public bool bRegex_1 { get; set; }
        [DataMember] public bool bRegex_2 { get; set; }
        [DataMember] public bool bRegex_3 { get; set; }
        [DataMember] public bool bRegex_4 { get; set; }
        [DataMember] public bool bRegex_5 { get; set; }
        [DataMember] public bool bRegex_6 { get; set; }
        [DataMember] public bool bRegex_7 { get; set; }
        [DataMember] public bool bRegex_8 { get; set; }
        [DataMember] public bool bRegex_9 { get; set; }
        [DataMember] public bool bRegex_10 { get; set; }
        [DataMember] public bool bRegex_11 { get; set; }
        [DataMember] public bool bRegex_12 { get; set; }
        [DataMember] public bool bRegex_13 { get; set; }
        [DataMember] public bool bRegex_14 { get; set; }
        [DataMember] public bool bRegex_15 { get; set; }
        [DataMember] public bool bRegex_16 { get; set; }
        [DataMember] public bool bRegex_17 { get; set; }
        [DataMember] public bool bRegex_18 { get; set; }
        [DataMember] public bool bRegex_19 { get; set; }
        /// <summary>
        /// An omitted bSortable_n reads as false, the same as an explicit false.
        /// </summary>
        [DataMember] public bool bSortable_0 { get; set; }
        [DataMember] public bool bSortable_1 { get; set; }
        [DataMember] public bool bSortable_2 { get; set; }
        [DataMember] public bool bSortable_3 { get; set; }
        [DataMember] public bool bSortable_4 { get; set; }
        [DataMember] public bool bSortable_5 { get; set; }
        [DataMember] public bool bSortable_6 { get; set; }
        [DataMember] public bool bSortable_7 { get; set; }
        [DataMember] public bool bSortable_8 { get; set; }
        [DataMember] public bool bSortable_9 { get; set; }
        [DataMember] public bool bSortable_10 { get; set; }
        [DataMember] public bool bSortable_11 { get; set; }
        [DataMember] public bool bSortable_12 { get; set; }
        [DataMember] public bool bSortable_13 { get; set; }
        [DataMember] public bool bSortable_14 { get; set; }
        [DataMember] public bool bSortable_15 { get; set; }
        [DataMember] public bool bSortable_16 { get; set; }
        [DataMember] public bool bSortable_17 { get; set; }
        [DataMember] public bool bSortable_18 { get; set; }
        [DataMember] public bool bSortable_19 { get; set; }
        /// <summary>
        /// iSortingCols is a separate count, and the iSortCol_n and sSortDir_n slots below are
        /// filled or left at defaults whatever its value.
        /// </summary>
        [DataMember] public int iSortingCols { get; set; }
        /// <summary>
        /// An unset iSortCol_n reads as 0, the same value as a real reference to index 0, so the
        /// value alone can't tell an unused slot from one that points at 0.
        /// </summary>
        [DataMember] public int iSortCol_0 { get; set; }
        [DataMember] public int iSortCol_1 { get; set; }
        [DataMember] public int iSortCol_2 { get; set; }
        [DataMember] public int iSortCol_3 { get; set; }
        [DataMember] public int iSortCol_4 { get; set; }
        [DataMember] public int iSortCol_5 { get; set; }
        [DataMember] public int iSortCol_6 { get; set; }
        [DataMember] public int iSortCol_7 { get; set; }
        [DataMember] public int iSortCol_8 { get; set; }
        [DataMember] public int iSortCol_9 { get; set; }
        [DataMember] public int iSortCol_10 { get; set; }
        [DataMember] public int iSortCol_11 { get; set; }
        [DataMember] public int iSortCol_12 { get; set; }
        [DataMember] public int iSortCol_13 { get; set; }
        [DataMember] public int iSortCol_14 { get; set; }
        [DataMember] public int iSortCol_15 { get; set; }
        [DataMember] public int iSortCol_16 { get; set; }
        [DataMember] public int iSortCol_17 { get; set; }
        [DataMember] public int iSortCol_18 { get; set; }
        [DataMember] public int iSortCol_19 { get; set; }
        /// <summary>
        /// Sort directions are kept as free text, so any mapping of the string to an order happens
        /// in the consumer, and an omitted slot is null.
        /// </summary>
        [DataMember] public string sSortDir_0 { get; set; }
        [DataMember] public string sSortDir_1 { get; set; }
        [DataMember] public string sSortDir_2 { get; set; }
        [DataMember] public string sSortDir_3 { get; set; }
        [DataMember] public string sSortDir_4 { get; set; }
        [DataMember] public string sSortDir_5 { get; set; }
        [DataMember] public string sSortDir_6 { get; set; }
        [DataMember] public string sSortDir_7 { get; set; }
        [DataMember] public string sSortDir_8 { get; set; }
        [DataMember] public string sSortDir_9 { get; set; }
        [DataMember] public string sSortDir_10 { get; set; }
        [DataMember] public string sSortDir_11 { get; set; }
        [DataMember] public string sSortDir_12 { get; set; }
        [DataMember] public string sSortDir_13 { get; set; }
        [DataMember] public string sSortDir_14 { get; set; }
        [DataMember] public string sSortDir_15 { get; set; }
        [DataMember] public string sSortDir_16 { get; set; }
        [DataMember] public string sSortDir_17 { get; set; }
        [DataMember] public string sSortDir_18 { get; set; }
        [DataMember] public string sSortDir_19 { get; set; }
        /// <summary>
        /// Per-slot data-property names are plain strings that stay null when the input omits them.
        /// </summary>
        [DataMember] public string mDataProp_0 { get; set; }
        [DataMember] public string mDataProp_1 { get; set; }
        [DataMember] public string mDataProp_2 { get; set; }
        [DataMember] public string mDataProp_3 { get; set; }
        [DataMember] public string mDataProp_4 { get; set; }
        [DataMember] public string mDataProp_5 { get; set; }
        [DataMember] public string mDataProp_6 { get; set; }
        [DataMember] public string mDataProp_7 { get; set; }
        [DataMember] public string mDataProp_8 { get; set; }
        [DataMember] public string mDataProp_9 { get; set; }
        [DataMember] public string mDataProp_10 { get; set; }
        [DataMember] public string mDataProp_11 { get; set; }
        [DataMember] public string mDataProp_12 { get; set; }
        [DataMember] public string mDataProp_13 { get; set; }
        [DataMember] public string mDataProp_14 { get; set; }
        [DataMember] public string mDataProp_15 { get; set; }
        [DataMember] public string mDataProp_16 { get; set; }
        [DataMember] public string mDataProp_17 { get; set; }
        [DataMember] public string mDataProp_18 { get; set; }
        [DataMember] public string mDataProp_19 { get; set; }
        /// <summary>
        /// sEcho is carried as a string with no processing here, and the class neither parses nor
        /// sets it.
        /// </summary>
        [DataMember] public string sEcho { get; set; }
    }
}
