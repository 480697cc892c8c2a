using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECommunication.BookOfSubmissions;
using ECommunication.UI;

namespace ECommunication
{
    /// <summary>
    /// COM rozhrani tridy Starter (vstup AIS do modulu).
    /// </summary>
    [ComVisible(true)]
    [Guid("3D9F5B17-6A2E-4C81-B0F4-8E2A6C4D1B93")]
    public interface IStarter
    {
        IApplicationSettings ApplicationSettings { get; }
        IPortalSettings Settings { get; set; }
        DialogResult ShowConfiguration(PortalType unused, string hicCode, Int32 dlgOwnerHandle);
        void ShowBookOfSubmissions(Int32 dlgOwnerHandle, string initRecordUniqueID);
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
        string GetMessagesForSubmissionAsXml(string submissionIDs);
        void ShowError(Exception exception, Int32 dlgOwnerHandle);
    }
}
