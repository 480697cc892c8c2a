namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Page of records returned by the paged LoadInfoRecords overloads.
    /// </summary>
    public interface IBosInfoList
    {
        /// <summary>
        /// Last recordset.
        /// </summary>
        IBookOfSubmissionsRecordInfo[] Items { get; }
        /// <summary>
        /// Additional recordset - on BackwardOnNewItems, there is an additional
        /// part containing items loaded because of the current filter state.
        /// </summary>
        IBookOfSubmissionsRecordInfo[] AdditionalItems { get; }
    }
}
