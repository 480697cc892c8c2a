/*
 * Wraps an EDavkyProxy so the book of submissions and the mailboxes can be listed from the
 * eCommunication server. Each list method converts the domain filter or list status into DTOs with
 * DtoBuilder or DtoBuilderMailboxes, calls the proxy, and wraps the returned DTOs in adaptors
 * implementing the domain interfaces. A null reply from the proxy becomes null, not an empty
 * result. The persistor passed in is only held and exposed through MsqlPersistor.
 */
using System;
using System.Linq;
using ECommunication.BookOfSubmissions;
using ECommunication.Mailboxes;
using ECommunicationSQLitePersistor.eDavky;

namespace ECommunication.eDavky
{
	/// <summary>
	/// Klient služby eDavky: stránkované seznamy knihy podání a schránek čte ze serveru přes EDavkyProxy,
	/// záznamy čte a ukládá persistor nad MSQL (MsqlPersistor).
	/// </summary>
	public class EDavkyCli
	{
		private readonly EDavkyProxy proxy;

		public EDavkyCli(EDavkyProxy proxy, IPersistor msqlPersistor)
		{
			this.proxy = proxy;
			this.MsqlPersistor = msqlPersistor;
		}

		public IPersistor MsqlPersistor { get; private set; }

		public string[] LoadHCPCodes()
		{
			return proxy.BookOfSubmissionsLoadHCPCodes();
		}

		public string[] LoadHCPPeople()
		{
			return proxy.BookOfSubmissionsLoadHCPPeople();
		}

		public string[] LoadHICCodes()
		{
			return proxy.BookOfSubmissionsLoadHICCodes();
		}

		public string[] LoadYears()
		{
			return proxy.BookOfSubmissionsLoadYears();
		}

		public IBosInfoList LoadInfoRecords(BosListStatus2 status, ListSelector selector, object dbTransactionContext)
		{
			var res = proxy.BookOfSubmissionsLoadInfoRecords(DtoBuilder.CreateBosListStatusDto(status), DtoBuilder.CreateListSelectorDto(selector));
			// The adaptor wraps the DTO page directly; no copy into domain records happens here.
			return res == null ? null : new BosInfoListAdaptor(res);
		}

		public IMailboxRecord[] LoadMailboxes(IMailboxFilter filter, object dbTransactionContext)
		{
			// A null filter is sent as null instead of being converted.
			var res = proxy.MailboxesLoadMailboxes(filter == null ? null : DtoBuilderMailboxes.CreateMailboxFilterDto(filter));
			// ToArray materializes the adaptors once, so callers get a fixed array rather than a
			// lazy sequence.
			return res == null ? null : res.Select(m => (IMailboxRecord)new MailboxRecordAdaptor(m)).ToArray();
		}

		public IMmInfoList LoadMessageInfos(MmListStatus status, ListSelector selector, object dbTransactionContext)
		{
			var res = proxy.MailboxesLoadInfoRecords(DtoBuilderMailboxes.CreateMnListStatusDto(status), DtoBuilder.CreateListSelectorDto(selector));
			return res == null ? null : new MmInfoListAdaptor(res);
		}

		public IMailboxMessageRecord[] LoadMessages(IMailboxMessageFilter filter, object dbTransactionContext)
		{
			// As with mailboxes, a null filter is sent as null and a null reply gives null.
			var res = proxy.MailboxesLoadMessages(filter == null ? null : DtoBuilderMailboxes.CreateMailboxMessageFilterDto(filter));
			return res == null ? null : res.Select(m => (IMailboxMessageRecord)new MailboxMessageRecordAdaptor(m)).ToArray();
		}

		public string[] MailboxesLoadYears()
		{
			return proxy.MailboxesLoadYears();
		}
	}
}
