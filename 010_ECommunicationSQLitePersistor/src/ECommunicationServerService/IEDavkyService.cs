/*
 * WCF service contract for the server: string lists that feed filter choices, paged summary lists
 * for the book of submissions and for mailboxes, and whole loads of mailboxes and messages. Paged
 * calls take a status with filter and order, plus a selector.
 */
using System.ServiceModel;
using ECommunication.eDavky;
using ECommunication.eDavky.BookOfSubmissions;
using ECommunication.eDavky.Mailboxes;

namespace ECommunicationServerService
{
	/// <summary>
	/// Služba eDavky serveru (ECommunicationService.svc): stránkované seznamy knihy podání a schránek.
	/// </summary>
	[ServiceContract]
	public interface IEDavkyService
	{
		[OperationContract]
		string[] BookOfSubmissionsLoadHCPCodes();

		[OperationContract]
		string[] BookOfSubmissionsLoadHCPPeople();

		[OperationContract]
		string[] BookOfSubmissionsLoadHICCodes();

		[OperationContract]
		BosInfoListDto BookOfSubmissionsLoadInfoRecords(BosListStatusDto status, ListSelectorDto selector);

		[OperationContract]
		string[] BookOfSubmissionsLoadYears();

		/// <summary>
		/// Returns summaries without content; MailboxesLoadMessages is the call that returns full
		/// records with RawBytes.
		/// </summary>
		[OperationContract]
		MnInfoListDto MailboxesLoadInfoRecords(MnListStatusDto status, ListSelectorDto selector);

		[OperationContract]
		MailboxRecordDto[] MailboxesLoadMailboxes(MailboxFilterDto filterDto);

		[OperationContract]
		MailboxMessageRecordDto[] MailboxesLoadMessages(MailboxMessageFilterDto filterDto);

		[OperationContract]
		string[] MailboxesLoadYears();
	}
}
