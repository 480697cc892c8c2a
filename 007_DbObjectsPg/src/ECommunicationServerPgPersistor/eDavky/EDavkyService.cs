/*
 * Server-side eDavky service: each method converts the incoming DTOs into filter and list-selector
 * objects, calls the book of submissions or mailbox persistor, and converts the result back into
 * DTOs. The four code, people and year lookups of the book of submissions run inside
 * InTransaction. The remaining methods pass null or no transaction to the persistor.
 */
using System;
using DbObjectsPg;
using ECommunication.eDavky;
using ECommunication.eDavky.BookOfSubmissions;
using ECommunication.eDavky.Mailboxes;
using ECommunicationSQLitePersistor.eDavky;
using Sollaza.EDavkyPersistence.BookOfSubmissions;
using Sollaza.EDavkyPersistence.Mailboxes;

namespace ECommunicationServerPgPersistor.eDavky
{
    /// <summary>
    /// The server's eDavky service: each call turns the DTOs into the client's filter and list
    /// types, loads through the book of submissions and mailbox persistors (schema ecommunication
    /// of the database in AConnection.ConnectionString) and turns the result back into DTOs.
    /// </summary>
    public class EDavkyService : ECommunicationServerService.IEDavkyService
    {
        /// <summary>
        /// Both persistors are created once per service instance and shared by all of its methods.
        /// </summary>
        private readonly BookOfSubmissionsPersistor bookOfSubmissions = new BookOfSubmissionsPersistor();
        private readonly MailboxMessagePersistor mailboxes = new MailboxMessagePersistor();

        public string[] BookOfSubmissionsLoadHCPCodes()
        {
            return InTransaction(bookOfSubmissions.LoadHCPCodes);
        }

        public string[] BookOfSubmissionsLoadHCPPeople()
        {
            return InTransaction(bookOfSubmissions.LoadHCPPeople);
        }

        public string[] BookOfSubmissionsLoadHICCodes()
        {
            return InTransaction(bookOfSubmissions.LoadHICCodes);
        }

        public BosInfoListDto BookOfSubmissionsLoadInfoRecords(BosListStatusDto status, ListSelectorDto selector)
        {
            return DtoBuilder2.CreateBosInfoListDto(bookOfSubmissions.LoadInfoRecords(DtoBuilder2.CreateBosListStatus(status), DtoBuilder2.CreateListSelector(selector), null));
        }

        public string[] BookOfSubmissionsLoadYears()
        {
            return InTransaction(bookOfSubmissions.LoadYears);
        }

        public MnInfoListDto MailboxesLoadInfoRecords(MnListStatusDto status, ListSelectorDto selector)
        {
            // Mailbox lists reuse the list selector conversion from DtoBuilder2 that the book of
            // submissions uses.
            return MailboxesDtoBuilder2.CreateBosInfoListDto(mailboxes.LoadMessageInfos(MailboxesDtoBuilder2.CreateBosListStatus(status), DtoBuilder2.CreateListSelector(selector), null));
        }

        public MailboxRecordDto[] MailboxesLoadMailboxes(MailboxFilterDto filterDto)
        {
            return MailboxesDtoBuilder2.CreateMailboxRecordDtos(mailboxes.LoadMailboxes(MailboxesDtoBuilder2.CreateMailboxFilter(filterDto), null));
        }

        public MailboxMessageRecordDto[] MailboxesLoadMessages(MailboxMessageFilterDto filterDto)
        {
            return MailboxesDtoBuilder2.CreateMailboxMessageRecordDtos(mailboxes.LoadMessages(MailboxesDtoBuilder2.CreateMailboxMessageFilter(filterDto), null));
        }

        public string[] MailboxesLoadYears()
        {
            // Unlike BookOfSubmissionsLoadYears, this call gets no transaction argument.
            return mailboxes.LoadYears();
        }

        /// <summary>
        /// Opens a transaction, runs the loader with it and commits only after the loader returns.
        /// If the loader throws, the using block disposes the transaction without Commit and the
        /// exception reaches the caller.
        /// </summary>
        private static string[] InTransaction(Func<ATransaction, string[]> load)
        {
            using (ATransaction t = AConnection.BeginTransaction())
            {
                string[] result = load(t);
                t.Commit();
                return result;
            }
        }
    }
}
