/*
 * Filter that COM callers fill in to select book of submissions records.
 * IBookOfSubmissionsPersistor.LoadInfoRecords takes it. Its text fields hold values to match. Its
 * nine State flags are named after SubmissionStateEnum members, with no flag for NotCreated, so
 * several states can be ticked at once.
 */
using System;
using System.Runtime.InteropServices;
using ECommunication.BookOfSubmissions;
using VALVIVEX.Tools;

namespace ECommunication.BookOfSubmissions
{
    [ComVisible(true)]
    [Guid("EE24C187-96C0-429a-94D2-5AFD443FE1A7")]
    public interface IBookOfSubmissionsFilter
    {
        string HCPPersonName { get; set; }
        string HCPCode { get; set; }
        string HICCode { get; set; }
        string Year { get; set; }
        bool StateSentOK { get; set; }
        bool StatePartiallySentOK { get; set; }
        bool StateServerReturnedError { get; set; }
        bool StateReadyToSend { get; set; }
        bool StateCancelledByUser { get; set; }

        bool StateDeleted { get; set; }
        bool StateSendingFailed { get; set; }
        bool StateSavedToDisk { get; set; }
        bool StateManuallyMarkedAsSent { get; set; }
        string UniqueID { get; set; }

        string Creator { get; set; }
        string SubmissionID { get; set; }
    }
}
