using System;
using System.Runtime.InteropServices;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Attachment of a book of submissions record, exposed to COM; Content holds zipped bytes.
    /// </summary>
    [ComVisible(true)]
    [Guid("798CDDC7-7094-433A-B51A-A329D989622B")]
    public interface IBookOfSubmissionAttachment
    {
        /// <summary>
        /// Gets the order of this attachment among others.
        /// </summary>
        int Order { get; }
        /// <summary>
        /// Gets the name of the attachment including suffix.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Gets the zip content.
        /// </summary>
        byte[] Content { get; }
        /// <summary>
        /// Gets value that indicates whether this attachment has already been sent (backward compatibility only).
        /// </summary>
        bool HasAlreadyBeenSent { get; set; }
    }
}
