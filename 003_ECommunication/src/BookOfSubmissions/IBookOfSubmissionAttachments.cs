using System;
using System.Runtime.InteropServices;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// A collection of attachments returned from the book of submissions.
    /// </summary>
    [ComVisible(true)]
    [Guid("557C81CF-2D93-48EC-80D1-31AF81E3897A")]
    public interface IBookOfSubmissionAttachments
    {
        /// <summary>
        /// Gets the number of attachments in collection.
        /// </summary>
        int Count { get; }
        /// <summary>
        /// Provides access to a certain attachment.
        /// </summary>
        /// <param name="index">The position of the attachment in the collection.</param>
        /// <returns>The attachment.</returns>
        IBookOfSubmissionAttachment this[int index] { get; }
        /// <summary>
        /// Adds an attachment to the collection.
        /// </summary>
        /// <param name="zipFileName">The name of the attachment, e.g. davka.zip.</param>
        /// <param name="zipContent">The content of the attachment.</param>
        /// <param name="hasAlreadyBeenSent">Indicating whether the attachment has already been sent (backward compatibility only).</param>
        /// <param name="order">The desired order in the collection of attachments. Use null to append.</param>
        void AddAttachment(string zipFileName, byte[] zipContent, bool hasAlreadyBeenSent, int? order);
        /// <summary>
        /// Add an attachment that has already been created.
        /// </summary>
        /// <param name="attachment">The attachment.</param>
        void AddAttachment(IBookOfSubmissionAttachment attachment);
    }
}
