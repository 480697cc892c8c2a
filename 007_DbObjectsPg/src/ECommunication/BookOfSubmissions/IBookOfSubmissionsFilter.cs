using System;
using System.Runtime.InteropServices;
namespace ECommunication.BookOfSubmissions
{
	/// <summary>
	/// Represents the filter used to obtain the book of submissions records.
	/// </summary>
    [ComVisible(true), Guid("EE24C187-96C0-429a-94D2-5AFD443FE1A7")]
    public interface IBookOfSubmissionsFilter
    {
        /// <summary>
        /// Person/Organization name filter.
        /// </summary>
        String HCPPersonName {get;set;}

        /// <summary>
        /// HCP code filter.
        /// </summary>
        String HCPCode {get;set;}
        
        /// <summary>
        /// HIC code filter.
        /// </summary>
        String HICCode {get;set;}
        
        /// <summary>
        /// Year filter.
        /// </summary>
        String Year {get;set;}

        /// <summary>
        /// True when we want to include SentOK state records.
        /// </summary>
        Boolean StateSentOK {get;set;}

        /// <summary>
        /// True when we want to include StatePartiallySentOK state records.
        /// </summary>
        Boolean StatePartiallySentOK {get;set;}

        /// <summary>
        /// True when we want to include ServerReturnedError state records.
        /// </summary>
        Boolean StateServerReturnedError {get;set;}

        /// <summary>
        /// True when we want to include ReadyToSend state records.
        /// </summary>
        Boolean StateReadyToSend {get;set;}

        /// <summary>
        /// True when we want to include CancelledByUser state records.
        /// </summary>
        Boolean StateCancelledByUser {get;set;}
        
        /// <summary>
        /// True when we want to include Deleted state records.
        /// </summary>
        Boolean StateDeleted {get;set;}

        /// <summary>
        /// True when we want to include SendingFailed state records.
        /// </summary>
        Boolean StateSendingFailed {get;set;}
        
        /// <summary>
        /// True when we want to include SavedToDisk state records.
        /// </summary>
        Boolean StateSavedToDisk {get;set;}

        /// <summary>
        /// True when we want to include ManuallyMarkedAsSent state records.
        /// </summary>
        Boolean StateManuallyMarkedAsSent {get;set;}

        /// <summary>
        /// Unique ID filter.
        /// </summary>
        String UniqueID {get;set;}

        /// <summary>
        /// Creator filter.
        /// </summary>
        String Creator {get;set;}

        /// <summary>
        /// Submission ID filter.
        /// </summary>
        String SubmissionID {get;set;}

    }

}
