/*
 * Three-way choice for IMailboxMessageFilter.New: All = 0, NewOnly = 1, OldOnly = 2.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
    [ComVisible(true)]
    [Guid("EDDC709D-A1B9-42FA-961A-E42EEE85CD07")]
    public enum NewFilteringEnum
    {
        All,
        NewOnly,
        OldOnly
    }
}
