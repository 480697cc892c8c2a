/*
 * Submission states visible to COM, numbered implicitly from SentOK = 0 to NotCreated = 9, so
 * inserting or reordering members changes the numbers callers see.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Represents state of submission.
    /// </summary>
    [ComVisible(true)]
    [Guid("24688CD8-94F1-414a-B189-59B990CA23B6")]
    public enum SubmissionStateEnum
    {
        SentOK,
        ReadyToSend,
        ServerReturnedError,
        CancelledByUser,
        Deleted,
        SendingFailed,
        SavedToDisk,
        PartiallySentOK,
        ManuallyMarkedAsSent,
        NotCreated
    }
}
