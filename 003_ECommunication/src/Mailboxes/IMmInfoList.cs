using ECommunication.BookOfSubmissions;

namespace ECommunication.Mailboxes
{
    /// <summary>
    /// Represents a part of records selection.
    /// </summary>
    public interface IMmInfoList
    {
        /// <summary>
        /// Last recordset.
        /// </summary>
        IMailboxMessageInfoRecord[] Items { get; }
        /// <summary>
        /// Additional recordset - on BackwardOnNewItems, there is an additional
        /// part containing items loaded because of the current filter state.
        /// </summary>
        IMailboxMessageInfoRecord[] AdditionalItems { get; }
    }
}
