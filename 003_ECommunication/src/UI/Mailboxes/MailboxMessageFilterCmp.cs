using VALVIVEX.Tools.UI.Common;
using ECommunication.Mailboxes;

namespace ECommunication.UI.Mailboxes
{
    /// <summary>
    /// Binds the mailbox message filter (IncludeDeleted) for the filter control.
    /// </summary>
    class MailboxMessageFilterCmp : BindableComponent<MailboxMessageFilterObj>
    {
    }
}
