using System;
using System.Runtime.InteropServices;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Represents a collection of error or information messages that came as a server response to the request.
    /// </summary>
    [ComVisible(true)]
    [Guid("121084E4-EB08-4F05-AD55-93E1C2FADFB7")]
    public interface IBookOfSubmissionMessages
    {
        /// <summary>
        /// Gets the number of messages in the collection.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Provides access to a specific message.
        /// </summary>
        /// <param name="index">The position of the message in the collection.</param>
        /// <returns>The message.</returns>
        IMessageInfo this[int index] { get; }
    }
}
