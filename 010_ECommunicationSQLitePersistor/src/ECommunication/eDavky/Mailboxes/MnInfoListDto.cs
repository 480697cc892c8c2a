/*
 * One page of message summaries returned by MailboxesLoadInfoRecords, in two arrays, Items and
 * AdditionalItems. It also implements IMmInfoList explicitly, wrapping each DTO in
 * MailboxMessageInfoRecordAdaptor when read through that interface.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
	/// <summary>
	/// Stránka přehledů zpráv schránek.
	/// </summary>
	[DataContract]
	public class MnInfoListDto : ECommunication.Mailboxes.IMmInfoList
	{
		[DataMember]
		public MailboxMessageInfoRecordDto[] Items { get; set; }
		[DataMember]
		public MailboxMessageInfoRecordDto[] AdditionalItems { get; set; }

		ECommunication.Mailboxes.IMailboxMessageInfoRecord[] ECommunication.Mailboxes.IMmInfoList.Items
		{
			// Builds a new array of new adaptors on each read, so two reads never return the same
			// instances. A null DTO array gives null, not an empty array.
			get { return Items?.Select(x => new ECommunicationSQLitePersistor.eDavky.MailboxMessageInfoRecordAdaptor(x)).ToArray(); }
		}

		ECommunication.Mailboxes.IMailboxMessageInfoRecord[] ECommunication.Mailboxes.IMmInfoList.AdditionalItems
		{
			// Same mapping as Items, applied to the second array on its own so the two are never
			// merged.
			get { return AdditionalItems?.Select(x => new ECommunicationSQLitePersistor.eDavky.MailboxMessageInfoRecordAdaptor(x)).ToArray(); }
		}
	}
}
