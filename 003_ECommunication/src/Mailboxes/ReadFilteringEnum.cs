/*
 * Three-way choice for IMailboxMessageFilter.Read: All = 0, Read = 1, Unread = 2.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
    [ComVisible(true)]
    [Guid("FFEBEE68-CEE9-47CD-A824-CA672A82BCA4")]
    public enum ReadFilteringEnum
    {
        All,
        Read,
        Unread
    }
}
