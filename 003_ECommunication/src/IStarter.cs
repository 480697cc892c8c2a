/*
 * Declares the COM entry point the host calls. It exposes application and portal settings and
 * opens the configuration, book-of-submission, mailbox and main windows. It also loads records,
 * creates empty submission requests and sends them. Owner window handles arrive as Int32, so
 * dialogs can be parented to a host window across COM. GetLastError hands the last Exception back
 * to the caller as an object.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECommunication.BookOfSubmissions;
using ECommunication.UI;

namespace ECommunication
{
    /// <summary>
    /// COM interface of Starter; window handles come as Int32 from the AIS.
    /// </summary>
    [ComVisible(true)]
    [Guid("2F7C4D19-6B3E-4E85-9A1D-C5E7B0F38A62")]
    public interface IStarter
    {
        IApplicationSettings ApplicationSettings { get; }
        IPortalSettings Settings { get; set; }
        DialogResult ShowConfiguration(PortalType unused, string hicCode, Int32 dlgOwnerHandle);
        void ShowBookOfSubmissions(Int32 dlgOwnerHandle, string initRecordUniqueID);
        /// <summary>
        /// The transaction context is typed as Object so the interface stays COM-visible without
        /// naming a concrete transaction type.
        /// </summary>
        IBookOfSubmissionsRecord LoadBookOfSubmissionRecord(string recordUniqueID, Object dbTransactionContext);
        void SetStateToDeleted(string recordUniqueID, Object dbTransactionContext);
        ISubmissionRequest CreateEmptySubmissionRequest();
        IBookOfSubmissionsRecord SendSubmission(PortalType unused, ISubmissionRequest request, string idsOfPreviousSubmissions, Int32 dlgOwnerHandle);
        DialogResult ShowAllConfiguration(Int32 dlgOwnerHandle, string initHicCode);
        void ShowMailboxMessages(Int32 dlgOwnerHandle, string initRecordUniqueID);
        Exception GetLastError();
        DialogResult ShowZPConfiguration(string hicCode, Int32 dlgOwnerHandle);
        void ShowMainForm(Int32 dlgOwnerHandle, InitTabEnum initTab, string initRecordUniqueID);
        bool LoadSettingsFromFileChecked(string filePath, Int32 dlgOwnerHandle);
        /// <summary>
        /// Submission IDs come in as one string, and the result is returned as XML text rather than
        /// as an object graph.
        /// </summary>
        string GetMessagesForSubmissionAsXml(string submissionIDs);
        void ShowError(Exception exception, Int32 dlgOwnerHandle);
    }
}
