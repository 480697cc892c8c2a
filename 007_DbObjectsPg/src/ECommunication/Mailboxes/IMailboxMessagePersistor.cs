using System;
using System.Runtime.InteropServices;
using ECommunication.BookOfSubmissions;
using ECommunication.eDavky.Mailboxes;

namespace ECommunication.Mailboxes
{
    /// <summary>
    /// This interface represents operations used to work with persisted mailbox messages.
    /// </summary>
    [ComVisibleAttribute(true), GuidAttribute("E275D94A-1810-4BEE-BD31-9A50953C002F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMailboxMessagePersistor
    {
        /// <summary>
        /// Creates mailbox message record, that is used to save messages.
        /// </summary>
        IMailboxMessageRecord CreateMailboxMessageRecord();
        /// <summary>
        /// Creates mailbox record, that is used to save mailboxes.
        /// </summary>
        IMailboxRecord CreateMailboxRecord();
        /// <summary>
        /// Removes time when last messages were downloaded.
        /// </summary>
        void DeleteLastMessagesDownloadTime(object dbTransactionContext);
        /// <summary>
        /// Loads time when last messages were downloaded.
        /// </summary>
        DateTime LoadLastMessageDownloadTime(object dbTransactionContext);
        /// <summary>
        /// Loads all mailboxes satisfying filter.
        /// </summary>
        IMailboxRecord[] LoadMailboxes(IMailboxFilter filter, object dbTransactionContext);
        /// <summary>
        /// Loads all message infos satisfying filter.
        /// </summary>
        IMailboxMessageInfoRecord[] LoadMessageInfos(IMailboxMessageFilter filter, object dbTransactionContext);

        /// <summary>
        /// Loads all messages satisfying filter.
        /// </summary>
        IMailboxMessageRecord[] LoadMessages(IMailboxMessageFilter filter, object dbTransactionContext);
        /// <summary>
        /// Loads list of all available years.
        /// </summary>
        string[] LoadYears();
        /// <summary>
        /// Stores time when last mailboxes were downloaded.
        /// </summary>
        void SaveLastMessagesDownloadTime(DateTime lastMessagesDownloadTime, object dbTransactionContext);
        /// <summary>
        /// Stores mailboxes.
        /// </summary>
        void SaveMailboxes(IMailboxRecord[] records, object dbTransactionContext);
        /// <summary>
        /// Stores mailbox message infos.
        /// </summary>
        void SaveMessageInfos(IMailboxMessageInfoRecord[] records, object dbTransactionContext);
        /// <summary>
        /// Stores mailbox messages.
        /// </summary>
        void SaveMessages(IMailboxMessageRecord[] records, object dbTransactionContext);
    }

    /// <summary>
    /// Extends the persistor with a status and selector overload of LoadMessageInfos. It carries no
    /// COM attributes, unlike its base.
    /// </summary>
    public interface IMailboxMessagePersistor2 : IMailboxMessagePersistor
    {
        /// <summary>
        /// Status and selector variant of LoadMessageInfos. It returns an IMmInfoList instead of a
        /// plain array and runs within the given transaction context.
        /// </summary>
        IMmInfoList LoadMessageInfos(MmListStatus status, ListSelector selector, object dbTransactionContext);
    }
}
