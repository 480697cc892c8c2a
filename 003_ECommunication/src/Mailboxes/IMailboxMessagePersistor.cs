/*
 * Storage contract for mailboxes, their messages, message years and the last message download
 * time. Messages load either in full or as info summaries, selected by IMailboxMessageFilter. The
 * Create methods return new message and mailbox records that the Save methods accept.
 * IMailboxMessagePersistor2 adds a paged load driven by MmListStatus and ListSelector, which
 * returns an IMmInfoList with Items and AdditionalItems.
 */
using System;
using System.Runtime.InteropServices;
using VALVIVEX.Tools;
using ECommunication.BookOfSubmissions;

namespace ECommunication.Mailboxes
{
	/// <summary>
	/// InterfaceIsIUnknown gives COM clients early-bound vtable access only, so clients that rely
	/// on IDispatch late binding cannot call it.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("E275D94A-1810-4BEE-BD31-9A50953C002F")]
	public interface IMailboxMessagePersistor
	{
		/// <summary>
		/// Each dbTransactionContext parameter defaults to null, so C# callers may omit it.
		/// </summary>
		IMailboxMessageRecord[] LoadMessages(IMailboxMessageFilter filter, object dbTransactionContext = null);
		IMailboxMessageInfoRecord[] LoadMessageInfos(IMailboxMessageFilter filter, object dbTransactionContext = null);
		IMailboxRecord[] LoadMailboxes(IMailboxFilter filter, object dbTransactionContext = null);
		string[] LoadYears();

		  void SaveMessages(IMailboxMessageRecord[] records, object dbTransactionContext = null);
		  void SaveMessageInfos(IMailboxMessageInfoRecord[] records, object dbTransactionContext = null);
		  void SaveMailboxes(IMailboxRecord[] records, object dbTransactionContext = null);
		  IMailboxMessageRecord CreateMailboxMessageRecord();
		  IMailboxRecord CreateMailboxRecord();
		  /// <summary>
		  /// The download time has its own load, save and delete trio, kept apart from the message
		  /// records.
		  /// </summary>
		  DateTime LoadLastMessageDownloadTime(object dbTransactionContext = null);
		  void SaveLastMessagesDownloadTime(DateTime lastMessagesDownloadTime, object dbTransactionContext = null);
		  void DeleteLastMessagesDownloadTime(object dbTransactionContext = null);
	}

    /// <summary>
    /// Represents server-side persistor of the mailbox messages.
    /// </summary>
    public interface IMailboxMessagePersistor2 : IMailboxMessagePersistor
    {
        /// <summary>
        /// Loads mailbox message infos.
        /// </summary>
        /// <param name="status">Current loading state.</param>
        /// <param name="selector">Records selection information.</param>
        /// <param name="dbTransactionContext">Context for a database transaction.</param>
        IMmInfoList LoadMessageInfos(MmListStatus status, ListSelector selector, object dbTransactionContext);
    }
}
