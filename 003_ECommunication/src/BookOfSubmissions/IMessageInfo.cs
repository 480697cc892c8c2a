using System;
using System.Runtime.InteropServices;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Represent an information message that came from the server as a response for a book of submissions command.
    /// </summary>
    [ComVisible(true)]
    [Guid("24E96438-B70B-4EEB-93DD-56457AC9E31D")]
    public interface IMessageInfo
    {
        /// <summary>
        /// Gets the ID of the server response message.
        /// </summary>
        string MessageID { get; }
        /// <summary>
        /// The state of the message on the server.
        /// </summary>
        bool IsRead { get; }
    }
}
