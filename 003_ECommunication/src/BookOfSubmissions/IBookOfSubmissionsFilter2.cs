/*
 * Repeats every member of IBookOfSubmissionsFilter in the same order and adds SubmissionType. It
 * does not derive from that interface, so an object satisfies both only if it implements each.
 * IBookOfSubmissionsPersistor3.LoadInfoRecords2 takes it. The type criterion uses
 * SubmissionTypeFilterEnum, where NONE is -1 and the other members carry the same numbers as
 * SubmissionTypeEnum.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.BookOfSubmissions
{
    [ComVisible(true)]
    [Guid("ABF51985-8CE6-40AB-AF00-414829432515")]
    public interface IBookOfSubmissionsFilter2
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

        /// <summary>
        /// Gets or sets the submission type.
        /// </summary>
        SubmissionTypeFilterEnum SubmissionType { get; set; }
    }
}
