using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
    /// <summary>
    /// COM Interface for Mailbox filter filter.
    /// </summary>
    [ComVisible(true), Guid("6AD5C1B0-DEC3-4FAB-9EF6-065F7E0940AA")]
    public interface IMailboxFilter
    {
        /// <summary>
        /// Mailbox ID.
        /// </summary>
        string MailboxID { get; set; }
        /// <summary>
        /// HIC code.
        /// </summary>
        string HICCode { get; set; }
        /// <summary>
        /// Include empty mailboxes (with no messages).
        /// </summary>
        bool IncludeEmptyMailboxes { get; set; }
    }
}
