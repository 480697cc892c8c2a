// Stand-in for the eCommunication server's eDavky WCF service (ECommunicationService.svc), which serves the
// paged lists of the book of submissions and of the mailboxes from the AIS database. It answers from a small
// table of book and mailbox rows made at start, filtered, sorted and paged by the status and selector sent
// (the paging rules of 003's sample persistor). Under Mono the WCF host shares the StubServer's port:
// BasicHttpBinding with HostNameComparisonMode.Exact, no help page.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using ECommunication.eDavky;
using ECommunication.eDavky.BookOfSubmissions;
using ECommunication.eDavky.Mailboxes;
using ECommunicationServerService;

namespace StubServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class EDavkyService : IEDavkyService
    {
        public const string Path = "ecommunication/ecommunication-1/ECommunicationService.svc";

        /// <summary>Opens the service at http://127.0.0.1:port/ecommunication/ecommunication-1/ECommunicationService.svc.</summary>
        public static ServiceHost Start(int port)
        {
            var host = new ServiceHost(new EDavkyService(), new Uri(string.Format("http://127.0.0.1:{0}/{1}", port, Path)));
            host.AddServiceEndpoint(typeof(IEDavkyService), new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact, MaxReceivedMessageSize = int.MaxValue }, "");
            var debug = host.Description.Behaviors.Find<ServiceDebugBehavior>();
            debug.HttpHelpPageEnabled = false;
            debug.HttpsHelpPageEnabled = false;
            host.Open();
            return host;
        }

        static readonly string[] Hics = { "111", "201", "205" };
        readonly BookOfSubmissionsRecordInfoDto[] book;
        readonly MailboxRecordDto[] mailboxes;
        readonly MailboxMessageRecordDto[] messages;

        /// <summary>
        /// The book, mailbox and message rows are built once here from the loop index and are never
        /// changed afterwards, so every call sees the same 12 submissions, 3 mailboxes and 8
        /// messages; the real eDavky service answers from its stored records instead.
        /// </summary>
        public EDavkyService()
        {
            book = Enumerable.Range(1, 12).Select(i => new BookOfSubmissionsRecordInfoDto
            {
                UniqueID = new Guid(i, 0, 0, new byte[8]).ToString("N"), Created = new DateTime(2025 + i % 2, 1 + i % 12, i, 10, 0, 0),
                Creator = "admin", HCPCode = "1234567" + i % 2, HCPPersonName = i % 2 == 0 ? "MUDr. Jan Novak" : "MUDr. Eva Mala",
                HICCode = Hics[i % 3], InvoiceNumber = "F" + i, PeriodFrom = new DateTime(2025, 1, 1), PeriodTo = new DateTime(2025, 1, 31),
                RequestType = 1, State = i % 3 == 0 ? 1 : 0, SentDate = new DateTime(2025 + i % 2, 1 + i % 12, i, 11, 0, 0),
                SubmissionID = "S" + i, TotalSum = 1000m * i, UserDescription = "davka " + i,
                Messages = new BookOfSubmissionMessagesDto { MessageInfos = i % 4 == 0 ? new[] { new MessageInfoDto { MessageID = "M" + i, SubmissionID = "S" + i } } : new MessageInfoDto[0] }
            }).ToArray();
            mailboxes = Hics.Select((h, i) => new MailboxRecordDto { UniqueID = new Guid(100 + i, 0, 0, new byte[8]).ToString("N"), MailboxID = "INBOX", HICCode = h, Name = "Schranka " + h, Description = "" }).ToArray();
            messages = Enumerable.Range(1, 8).Select(i => new MailboxMessageRecordDto
            {
                UniqueID = new Guid(200 + i, 0, 0, new byte[8]).ToString("N"), Created = new DateTime(2025 + i % 2, i, 1), Delivered = new DateTime(2025 + i % 2, i, 2),
                Creator = "portal", MailboxID = "INBOX", HICCode = Hics[i % 3], MailboxName = "Schranka " + Hics[i % 3], MessageID = "M" + i,
                SubmissionID = "S" + i, Text = "zprava " + i, Notice = "", HasAttachments = i % 2 == 0, IsNew = i % 3 != 0, IsRead = i % 2 == 1,
                IsDeleted = i == 8, RawBytes = new byte[] { (byte)i }
            }).ToArray();
        }

        public string[] BookOfSubmissionsLoadHCPCodes() { return book.Select(b => b.HCPCode).Distinct().OrderBy(s => s).ToArray(); }

        public string[] BookOfSubmissionsLoadHCPPeople() { return book.Select(b => b.HCPPersonName).Distinct().OrderBy(s => s).ToArray(); }

        public string[] BookOfSubmissionsLoadHICCodes() { return book.Select(b => b.HICCode).Distinct().OrderBy(s => s).ToArray(); }

        public string[] BookOfSubmissionsLoadYears() { return book.Select(b => b.Created.Year).Distinct().OrderBy(y => y).Select(y => y.ToString()).ToArray(); }

        public string[] MailboxesLoadYears() { return messages.Select(m => m.Delivered.Year).Distinct().OrderBy(y => y).Select(y => y.ToString()).ToArray(); }

        public BosInfoListDto BookOfSubmissionsLoadInfoRecords(BosListStatusDto status, ListSelectorDto selector)
        {
            var f = status.Filter;
            var states = f == null ? null : new[] { f.StateSentOK, f.StateReadyToSend, f.StateServerReturnedError, f.StateCancelledByUser, f.StateDeleted, f.StateSendingFailed, f.StateSavedToDisk, f.StatePartiallySentOK, f.StateManuallyMarkedAsSent };
            var rows = book.Where(b => f == null || (Eq(f.HICCode, b.HICCode) && Eq(f.HCPCode, b.HCPCode) && Eq(f.HCPPersonName, b.HCPPersonName)
                && Eq(f.Creator, b.Creator) && Eq(f.SubmissionID, b.SubmissionID) && Eq(f.UniqueID, b.UniqueID) && Eq(f.Year, b.Created.Year.ToString())
                && states[b.State] && (f.SubmissionType < 0 || f.SubmissionType == b.RequestType))).ToArray();
            BookOfSubmissionsRecordInfoDto[] items, additional;
            Page(rows, status.Order, selector, out items, out additional);
            return new BosInfoListDto { Items = items, AdditionalItems = additional };
        }

        public MnInfoListDto MailboxesLoadInfoRecords(MnListStatusDto status, ListSelectorDto selector)
        {
            MailboxMessageRecordDto[] items, additional;
            Page(Messages(status.Filter), status.Order, selector, out items, out additional);
            return new MnInfoListDto { Items = items.Select(Info).ToArray(), AdditionalItems = additional.Select(Info).ToArray() };
        }

        public MailboxRecordDto[] MailboxesLoadMailboxes(MailboxFilterDto filterDto)
        {
            return mailboxes.Where(m => filterDto == null || (Eq(filterDto.MailboxID, m.MailboxID) && Eq(filterDto.HICCode, m.HICCode)
                && (filterDto.IncludeEmptyMailboxes || messages.Any(x => x.HICCode == m.HICCode)))).ToArray();
        }

        public MailboxMessageRecordDto[] MailboxesLoadMessages(MailboxMessageFilterDto filterDto)
        {
            return Messages(filterDto);
        }

        /// <summary>The messages matching the filter (Attachments, Read, New: 0 all, 1 with/read/new, 2 without/unread/old).</summary>
        MailboxMessageRecordDto[] Messages(MailboxMessageFilterDto f)
        {
            return messages.Where(m => f == null || (Eq(f.UniqueID, m.UniqueID) && Eq(f.SubmissionID, m.SubmissionID) && Eq(f.MessageID, m.MessageID)
                && Eq(f.Year, m.Delivered.Year.ToString()) && (f.IncludeDeleted || !m.IsDeleted)
                && Flag(f.Attachments, m.HasAttachments) && Flag(f.Read, m.IsRead) && Flag(f.New, m.IsNew)
                && (f.MailboxFilters == null || f.MailboxFilters.Any(x => Eq(x.MailboxID, m.MailboxID) && Eq(x.HICCode, m.HICCode))))).ToArray();
        }

        static bool Eq(string filter, string value) { return string.IsNullOrEmpty(filter) || string.Equals(filter, value, StringComparison.OrdinalIgnoreCase); }

        static bool Flag(int filter, bool value) { return filter == 0 || (filter == 1) == value; }

        static MailboxMessageInfoRecordDto Info(MailboxMessageRecordDto m)
        {
            return new MailboxMessageInfoRecordDto { Created = m.Created, Creator = m.Creator, Delivered = m.Delivered, HasAttachments = m.HasAttachments, HICCode = m.HICCode,
                IsDeleted = m.IsDeleted, IsNew = m.IsNew, IsRead = m.IsRead, MailboxID = m.MailboxID, MailboxName = m.MailboxName, MessageID = m.MessageID,
                Notice = m.Notice, SubmissionID = m.SubmissionID, Text = m.Text, UniqueID = m.UniqueID };
        }

        /// <summary>Sorts by the order sent; Backward: up to RequestedLength rows up to the reference row, then rows after it up to ExtendToLength;
        /// Forward: up to RequestedLength rows from it, then rows before it.</summary>
        static void Page<T>(T[] rows, ListSortDescriptorDto[] order, ListSelectorDto selector, out T[] items, out T[] additional)
        {
            order = order ?? new ListSortDescriptorDto[0];
            Func<object, int, object> key = (r, i) => Key(typeof(T).GetProperty(order[i].PropertyName).GetValue(r, null));
            Func<Func<int, int>, int> first = c => Enumerable.Range(0, order.Length).Select(c).FirstOrDefault(x => x != 0);
            var all = rows.ToList();
            all.Sort((x, y) => first(i => Compare(key(x, i), key(y, i), order[i])));
            bool backward = selector.Direction == RecordsetDirection.Backward;
            int at;
            if (selector.ReferenceItemValues != null)
            {
                Predicate<T> beyond = r => backward ? first(i => Compare(key(r, i), Key(selector.ReferenceItemValues[i]), order[i])) > 0 : first(i => Compare(key(r, i), Key(selector.ReferenceItemValues[i]), order[i])) < 0;
                at = backward ? all.FindLastIndex(r => !beyond(r)) : all.FindIndex(r => !beyond(r));
                if (!backward && at < 0) at = all.Count;
            }
            else at = backward ? all.Count - 1 : 0;
            int extend = Math.Max(selector.ExtendToLength, 0);
            if (backward)
            {
                items = all.Skip(at + 1 - Math.Min(selector.RequestedLength, at + 1)).Take(Math.Min(selector.RequestedLength, at + 1)).ToArray();
                additional = all.Skip(at + 1).Take(Math.Max(extend - items.Length, 0)).ToArray();
            }
            else
            {
                items = all.Skip(at).Take(selector.RequestedLength).ToArray();
                int n = Math.Min(Math.Max(extend - items.Length, 0), at);
                additional = all.Skip(at - n).Take(n).ToArray();
            }
        }

        static int Compare(object a, object b, ListSortDescriptorDto order)
        {
            int res = a == null ? (b == null ? 0 : -1) : b == null ? 1
                : a is IComparable && a.GetType() == b.GetType() ? ((IComparable)a).CompareTo(b) : string.CompareOrdinal(a.ToString(), b.ToString());
            return order.SortDirection == ListSortDirection.Descending ? -res : res;
        }

        /// <summary>A reference value as the rows hold it: enum wrappers as their number, messages as their ids.</summary>
        static object Key(object value)
        {
            if (value is SubmissionStateEnumDto) return ((SubmissionStateEnumDto)value).Value;
            if (value is SubmissionTypeEnumDto) return ((SubmissionTypeEnumDto)value).Value;
            if (value is BookOfSubmissionMessagesDto) return string.Join(",", (((BookOfSubmissionMessagesDto)value).MessageInfos ?? new MessageInfoDto[0]).Select(m => m.MessageID));
            return value;
        }
    }
}
