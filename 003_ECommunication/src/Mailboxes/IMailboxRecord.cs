/*
 * COM-visible mailbox record with a get-only UniqueID and settable mailbox ID, name, description
 * and HICCode.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
    [ComVisible(true)]
    [Guid("689AB73D-30DC-4BE0-998C-297530222003")]
    public interface IMailboxRecord
    {
        string UniqueID { get; }
        string MailboxID { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        string HICCode { get; set; }
    }
}
