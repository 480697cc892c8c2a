/*
 * Three-way attachment choice for IMailboxMessageFilter.Attachments, with All = 0.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
    [ComVisible(true)]
    [Guid("B98C8F22-5166-4FF9-B5A9-48BF5AA6B570")]
    public enum AttachmentFilteringEnum
    {
        All,
        WithAttachment,
        WithoutAttachment
    }
}
