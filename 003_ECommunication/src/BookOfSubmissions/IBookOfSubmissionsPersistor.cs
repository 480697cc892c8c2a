using System;
using System.Runtime.InteropServices;
using VALVIVEX.Tools;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Represents server-side persistor of the book of submissions.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("03F1DEB7-A490-4d4a-BB8E-678D4F26ED30")]
    public interface IBookOfSubmissionsPersistor
    {
        /// <summary>
        /// Loads a book of submission record.
        /// </summary>
        /// <param name="uniqueId">Unique ID of the record.</param>
        /// <param name="dbTransactionContext">Context for a database transaction.</param>
        IBookOfSubmissionsRecord Load(string uniqueId, object dbTransactionContext);
        /// <summary>
        /// Loads an array of book of submission info records using a filter.
        /// </summary>
        /// <param name="filter">Records filter.</param>
        /// <param name="dbTransactionContext">Context for a database transaction.</param>
        IBookOfSubmissionsRecordInfo[] LoadInfoRecords(IBookOfSubmissionsFilter filter, object dbTransactionContext);
        /// <summary>
        /// Load all the years complying with SPLoadBOSYears.
        /// </summary>
        string[] LoadYears();
        /// <summary>
        /// Load all the HCP codes complying with SPLoadBOSHCPCodes.
        /// </summary>
        string[] LoadHCPCodes();
        /// <summary>
        /// Load all the HIC codes complying with SPLoadBOSHICCodes.
        /// </summary>
        string[] LoadHICCodes();
        /// <summary>
        /// Load all the HCP person names complying with SPLoadBOSHCPPersonNames.
        /// </summary>
        string[] LoadHCPPeople();
        /// <summary>
        /// Persists a record in the book of submissions.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <param name="dbTransactionContext">Context for a database transaction.</param>
        void Save(IBookOfSubmissionsRecord record, object dbTransactionContext);
        /// <summary>
        /// Creates new book of submissions record.
        /// </summary>
        /// <returns>New record.</returns>
        IBookOfSubmissionsRecord CreateBookOfSubmissionsRecord();
    }

    /// <summary>
    /// Represents server-side persistor of the book of submissions.
    /// </summary>
    public interface IBookOfSubmissionsPersistor2 : IBookOfSubmissionsPersistor
    {
        /// <summary>
        /// Loads book of submissions records.
        /// </summary>
        /// <param name="status">Current loading state.</param>
        /// <param name="selector">Records selection information.</param>
        /// <param name="dbTransactionContext">Context for a database transaction.</param>
        IBosInfoList LoadInfoRecords(BosListStatus status, ListSelector selector, object dbTransactionContext);
    }

    /// <summary>
    /// Represents server-side persistor of the book of submissions.
    /// </summary>
    public interface IBookOfSubmissionsPersistor3
        : IBookOfSubmissionsPersistor
    {
        /// <summary>
        /// Loads an array of book of submission info records using a filter.
        /// </summary>
        /// <param name="filter">Records filter.</param>
        /// <param name="dbTransactionContext">Context for a database transaction.</param>
        IBookOfSubmissionsRecordInfo[] LoadInfoRecords2(IBookOfSubmissionsFilter2 filter, object dbTransactionContext);

        /// <summary>
        /// Gets the value indicating whether paged grid is supported or not.
        /// </summary>
        bool PagedGridSupport { get; }

        /// <summary>
        /// Loads book of submissions records for the "paged grid" functionality.
        /// </summary>
        /// <param name="status">State that was passed to the PagedGrid control from previous call or null if this is the first call.</param>
        /// <param name="selector">A ListSelector instance that describes, how to select new items.</param>
        /// <param name="dbTransactionContext">Context for a database transaction.</param>
        /// <returns>An instance of the IBosInfoList containing the requested list of records.</returns>
        IBosInfoList LoadInfoRecords(BosListStatus2 status, ListSelector selector, object dbTransactionContext);
    }
}
