/*
 * Mailbox message view settings: grid layout, whether and when a viewed message is marked as read,
 * and paged grid use. Only UsePagedGrid has a setter.
 */
using System;
using System.Runtime.InteropServices;
using ECommunication.BookOfSubmissions;

namespace ECommunication.Mailboxes
{
    [ComVisible(true)]
    [Guid("0565FA39-DA86-4149-A719-91CC196E2FD5")]
    public interface IMailboxMessageSettings
    {
        IGridSettings GridSettings { get; }
        bool MarkViewedItemAsRead { get; }
        int MarkViewedItemAsReadTimeout { get; }
        bool MarkViewedItemAsReadWhenSelectionChanges { get; }
        bool UsePagedGrid { get; set; }
    }
}
