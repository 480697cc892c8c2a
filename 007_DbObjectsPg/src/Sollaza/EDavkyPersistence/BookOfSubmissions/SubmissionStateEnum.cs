using System;
using System.Runtime.InteropServices;

namespace Sollaza.EDavkyPersistence.BookOfSubmissions
{
    /// <summary>
    /// Represents state of a submission.
    /// </summary>
    [ComVisible(true), Guid("24688CD8-94F1-414a-B189-59B990CA23B6")]
    public enum SubmissionStateEnum
    {
        /// <summary>
        /// Submission was sent and OK response was returned.
        /// </summary>
        SentOK = 0,
        /// <summary>
        /// Submission is ready to be sent to the server.
        /// </summary>
        ReadyToSend,
        /// <summary>
        /// Submission was sent but server returned error.
        /// </summary>
        ServerReturnedError,
        /// <summary>
        /// The user cancelled the submission.
        /// </summary>
        CancelledByUser,

        //
        // Client states
        //

        /// <summary>
        /// The submission was deleted.
        /// </summary>
        Deleted,
        /// <summary>
        /// The submission could not be sent due to communication error. The submission will be resent again.
        /// </summary>
        SendingFailed,
        /// <summary>
        /// The submission was saved to the disk.
        /// </summary>
        SavedToDisk,
        /// <summary>
        /// Submission was sent and PartiallyOK response was returned.
        /// </summary>
        PartiallySentOK,
        /// <summary>
        /// Submission was manually(without using eDesk/eCommunication service) marked as sent.
        /// </summary>
        ManuallyMarkedAsSent
    }

}
