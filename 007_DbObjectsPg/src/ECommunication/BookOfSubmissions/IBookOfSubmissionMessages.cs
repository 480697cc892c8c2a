using System;
using System.Runtime.InteropServices;
namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// A collection of <see cref="IMessageInfo">MessageInfo objects</see>.
    /// </summary>
    [ComVisible(true), Guid("121084E4-EB08-4F05-AD55-93E1C2FADFB7")]    
    public interface IBookOfSubmissionMessages
    {
        /// <summary>
        /// Gets message by its index. Throws exception when <c>index</c> is not in the allowed range &lt; 0..Count &gt;.
        /// </summary>
        IMessageInfo this[Int32 index] { get; }

        /// <summary>
        /// Number of messages in the collection.
        /// </summary>
        Int32 Count { get; }
    }

}
