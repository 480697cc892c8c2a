/*
 * Declares COM-visible event data: the changed submission request and a book-of-submission record
 * that handlers may set.
 */
using System.Runtime.InteropServices;
using ECommunication.BookOfSubmissions;

namespace ECommunication
{
    [ComVisible(true)]
    [Guid("F5C7A9B1-3D6E-4FA0-8C4B-6E8A0C2D5F79")]
    public interface ISubmissionRequestHeaderChangedEventArgs
    {
        ISubmissionRequest Request { get; }
        IBookOfSubmissionsRecord BookOfSubmissionRecord { get; set; }
    }
}
