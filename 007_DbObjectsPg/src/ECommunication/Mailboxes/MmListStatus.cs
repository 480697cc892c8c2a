/*
 * Pairs a mailbox message filter with the sort descriptors for one mailbox message listing.
 */
using ECommunication.BookOfSubmissions;

namespace ECommunication.Mailboxes
{
    public class MmListStatus
    {
        public IMailboxMessageFilter Filter { get; set; }
        public ListSortDescriptor[] Order { get; set; }
    }
}
