/*
 * Starts the edavky module as its host does and checks that its starter and SQLite persistors keep
 * submissions, mailboxes and messages, and that lists are paged through the server when the
 * manifest names it. xUnit builds a new instance for each test, so the constructor gives every
 * test its own free port, a running HTTP listener and WCF host, and a new empty database folder
 * through MSQL.Folder; Dispose closes both servers. Module repeats the host's start-up sequence;
 * NewRecord, SaveMailbox and SaveMessage fill the store, and Filter builds the book window's
 * internal filter by reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ECommunication;
using ECommunication.BookOfSubmissions;
using ECommunication.Mailboxes;
using raldezo;
using Xunit;

namespace ECommunicationSQLitePersistor.Tests
{
    /// <summary>
    /// Module "edavky" started as AisHost starts it (ModuleInitializer, InitializeDoc, Login, services) on a fresh
    /// SQLite store of msqlcnet; with the eCommunication server named in the manifest, lists come from the StubServer's
    /// EDavkyService. One class: the module's application settings are one per process.
    /// </summary>
    public class ComStarterTests : IDisposable
    {
        /// <summary>
        /// Product code put into the manifest's deploy section when Module is called with
        /// withServer; only those tests see data served by the server.
        /// </summary>
        const string ServerProduct = "{3850A53F-8A0E-45E1-9F11-D801237D3694}";
        readonly int port;
        readonly HttpListener server;
        readonly System.ServiceModel.ServiceHost edavky;

        public ComStarterTests()
        {
            // Port 0 makes the system pick a free loopback port, released at once so both servers
            // can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = StubServer.Program.Start(port);
            // The HTTP listener and the WCF host are started on the same port number.
            edavky = StubServer.EDavkyService.Start(port);
            // A new folder name for each test instance keeps databases from leaking between tests;
            // J010_02 creates the folder itself because it copies scripts there before any
            // persistor opens it.
            Environment.SetEnvironmentVariable("MSQL.Folder", Path.Combine(Path.GetTempPath(), "edavky-tests-" + Guid.NewGuid().ToString("N")));
        }

        public void Dispose()
        {
            // The WCF host is closed before the HTTP listener, in reverse order of starting.
            edavky.Close();
            server.Close();
        }

        /// <summary>
        /// Follows the host's order: load the module assembly and type named by ModuleInitializer,
        /// check the version, Initialize with an element generated from the manifest, Login when
        /// allowed, then InicializeModule with the host services.
        /// </summary>
        static ComStarter Module(int port, bool withServer = false)
        {
            var initializer = new ModuleInitializer("edavky");
            Assembly assembly = Assembly.Load(ModuleInitializer.GetAssemblyName("edavky"));
            var starter = (ComStarter)Activator.CreateInstance(assembly.GetType(ModuleInitializer.GetTypeName("edavky"), true));
            Version version = assembly.GetName().Version;
            // The test fails here if the initializer rejects the module assembly's version.
            Assert.True(initializer.IsInitPossible(version));
            var manifest = new XmlDocument();
            // The manifest carries only the AIS type and URL; withServer adds a deploy entry for
            // the server product code.
            manifest.LoadXml("<aisDb><aisType>PCDOKTOR</aisType><aisUrl>cache://127.0.0.1/PCDOKTOR</aisUrl>"
                + (withServer ? "<deploy><product productCode='" + ServerProduct + "'><s pc='" + ServerProduct + "' pv='1.0.0.0'/></product></deploy>" : "") + "</aisDb>");
            starter.Initialize(initializer.GenerateInitializeElement(Guid.NewGuid().ToString(), manifest.DocumentElement, "PCDOKTOR",
                "cache://127.0.0.1/PCDOKTOR", "127.0.0.1", port.ToString(), false, null, null, null));
            // Login is called only when the initializer says this version supports it, as the host
            // would.
            if (initializer.IsLoginPossible(version))
                starter.Login("admin");
            // The AlcatrazService handed in here is the one J010_01 finds again on
            // ApplicationSettings.
            initializer.InicializeModule(starter, new HostServices.AlcatrazService(), new HostServices.TokenService());
            return starter;
        }

        static IBookOfSubmissionsRecord NewRecord(IBookOfSubmissionsPersistor book, string hic, string submissionID)
        {
            // Builds a SentOK billing record with fixed HCP code and sum; SetServerResponse sets
            // the sent date, submission id, answer bytes and state together, read back in J010_03
            // as SentDate, SubmissionID and State.
            IBookOfSubmissionsRecord r = book.CreateBookOfSubmissionsRecord();
            r.HICCode = hic;
            r.HCPCode = "12345678";
            r.RequestType = SubmissionTypeEnum.HealthCareBilling;
            r.TotalSum = 1250.5m;
            r.SetServerResponse(new DateTime(2026, 3, 4, 5, 6, 7), submissionID, new byte[] { 1, 2 }, SubmissionStateEnum.SentOK);
            return r;
        }

        /// <summary>
        /// The message goes to mailbox INBOX of the given HIC; the save fails unless SaveMailbox
        /// stored that pair before, as SaveMessages_UnknownMailbox_Throws shows.
        /// </summary>
        static void SaveMessage(IMailboxMessagePersistor mailboxes, string hic, string messageID, string submissionID)
        {
            IMailboxMessageRecord m = mailboxes.CreateMailboxMessageRecord();
            m.MailboxID = "INBOX";
            m.HICCode = hic;
            m.MessageID = messageID;
            m.SubmissionID = submissionID;
            m.Delivered = new DateTime(2026, 3, 5);
            mailboxes.SaveMessages(new[] { m }, null);
        }

        static void SaveMailbox(IMailboxMessagePersistor mailboxes, string hic)
        {
            IMailboxRecord mb = mailboxes.CreateMailboxRecord();
            mb.MailboxID = "INBOX";
            mb.HICCode = hic;
            // This name is what LoadMessageInfos later reports as MailboxName.
            mb.Name = "Schránka " + hic;
            mailboxes.SaveMailboxes(new[] { mb }, null);
        }

        /// <summary>003's filter of the book window (internal there), reset as the window resets it.</summary>
        static IBookOfSubmissionsFilter2 Filter(string year, string hic = null)
        {
            // BookOfSubmissionsFilter is internal, so it is created by reflection with nonPublic
            // true; only the SentOK state is ticked and the submission type filter is NONE.
            var filter = (IBookOfSubmissionsFilter2)Activator.CreateInstance(typeof(IBookOfSubmissionsFilter2).Assembly.GetType("ECommunication.BookOfSubmissions.BookOfSubmissionsFilter"), true);
            filter.Year = year;
            filter.HICCode = hic;
            filter.SubmissionType = SubmissionTypeFilterEnum.NONE;
            filter.StateSentOK = true;
            return filter;
        }

        [Fact]
        public void J010_01_StartsAndAnswersStarterMethods()
        {
            ComStarter starter = Module(port);
            Assert.IsType<ComApplicationSettings>(starter.ApplicationSettings);
            Assert.IsType<HostServices.AlcatrazService>(starter.ApplicationSettings.AlcatrazService);
            IPersistor persistor = starter.ApplicationSettings.Persistor;
            SaveMailbox(persistor.MailboxMessagePersistor, "111");
            SaveMessage(persistor.MailboxMessagePersistor, "111", "MSG-1", "S-1");
            // Submission ids are joined with '|'; only S-1 has a message, so the XML is expected
            // to contain MSG-1.
            Assert.Contains("MSG-1", starter.GetMessagesForSubmissionAsXml("S-1|S-2"));
        }

        [Fact]
        public void J010_02_InstallsPersistorsAndPassesSettingsOn()
        {
            ComStarter starter = Module(port);
            IApplicationSettings settings = starter.ApplicationSettings;
            string folder = Environment.GetEnvironmentVariable("MSQL.Folder");
            Directory.CreateDirectory(folder);
            // The module's schema script is copied under two database names; "Database=druha" then
            // yields druha.sqlite in the folder, as asserted below.
            File.Copy(Path.Combine("sql", "edavky.sql"), Path.Combine(folder, "druha.sql"));
            File.Copy(Path.Combine("sql", "edavky.sql"), Path.Combine(folder, "treti.sql"));
            settings.CreatePersistorByName(typeof(Persistor).AssemblyQualifiedName, "Database=druha");
            IPersistor second = settings.Persistor;
            Assert.IsType<Persistor>(second);
            SaveMailbox(second.MailboxMessagePersistor, "111");
            Assert.True(File.Exists(Path.Combine(folder, "druha.sqlite")));
            // Installing a book-of-submissions persistor also replaces settings.Persistor with a
            // new one on treti, whose mailbox list is empty, so the mailbox saved in druha does
            // not show.
            settings.CreateBookOfSubmissionsPersistorByName(typeof(Persistor).AssemblyQualifiedName, "Database=treti");
            Assert.NotSame(second, settings.Persistor);
            Assert.Empty(settings.Persistor.MailboxMessagePersistor.LoadMailboxes(null, null));
            settings.UserName = "lekar1";
            // A user name set on the module's settings is visible through the static
            // ApplicationSettings.Instance.
            Assert.Equal("lekar1", ECommunication.ApplicationSettings.Instance.UserName);
        }

        [Fact]
        public void J010_03_KeepsTheBookOfSubmissions()
        {
            ComStarter starter = Module(port);
            IBookOfSubmissionsPersistor book = starter.ApplicationSettings.Persistor.BookOfSubmissionsPersistor;
            IBookOfSubmissionsRecord r = NewRecord(book, "111", "S-1");
            // Attachments are added out of order (b with order 2 first); the load below returns
            // them sorted by order, a before b.
            r.Attachments.AddAttachment("b.zip", new byte[] { 2 }, false, 2);
            r.Attachments.AddAttachment("a.zip", new byte[] { 1 }, true, 1);
            book.Save(r, null);
            book.Save(NewRecord(book, "205", "S-2"), null);

            IBookOfSubmissionsRecord loaded = starter.LoadBookOfSubmissionRecord(r.UniqueID, null);
            // Comparing object arrays checks five loaded fields in one assertion and reports all
            // of them on failure.
            Assert.Equal(new object[] { SubmissionStateEnum.SentOK, SubmissionTypeEnum.HealthCareBilling, 1250.5m, "S-1", new DateTime(2026, 3, 4, 5, 6, 7) },
                new object[] { loaded.State, loaded.RequestType, loaded.TotalSum, loaded.SubmissionID, loaded.SentDate });
            Assert.Equal(new[] { "a.zip", "b.zip" }, Enumerable.Range(0, loaded.Attachments.Count).Select(i => loaded.Attachments[i].Name));

            // HIC 205 holds only the second record, so the filtered list has exactly one entry
            // with submission id S-2.
            Assert.Equal("S-2", Assert.Single(((IBookOfSubmissionsPersistor3)book).LoadInfoRecords2(Filter(DateTime.Now.Year.ToString(), "205"), null)).SubmissionID);
            // LoadHICCodes returns each code once, here in ascending order.
            Assert.Equal(new[] { "111", "205" }, book.LoadHICCodes());

            // J003-12 over this store: the book window opens on the record given (the grid binds this persistor's records)
            string current = null;
            // The timer waits until the book window's grid holds both records, reads the record
            // bound to the current row and closes every form so ShowBookOfSubmissions returns.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
                DataGridView grid = window == null ? null : (DataGridView)window.Controls.Find("dataGridView1", true).FirstOrDefault();
                // Fewer than two rows means the grid has not been filled yet; the tick returns and
                // tries again.
                if (grid == null || grid.RowCount < 2)
                    return;
                timer.Stop();
                current = ((IBookOfSubmissionsRecordInfo)grid.CurrentRow.DataBoundItem).UniqueID;
                foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                    f.Close();
            };
            timer.Start();
            // The id passed here is the record the window should select; the timer captures which
            // record the current row shows.
            starter.ShowBookOfSubmissions(IntPtr.Zero, r.UniqueID);
            Assert.Equal(r.UniqueID, current);

            // Deleting only changes the state: Load still returns the record, now Deleted.
            starter.SetStateToDeleted(r.UniqueID, null);
            Assert.Equal(SubmissionStateEnum.Deleted, book.Load(r.UniqueID, null).State);
        }

        [Fact]
        public void J010_04_KeepsMailboxesAndMessages()
        {
            ComStarter starter = Module(port);
            IMailboxMessagePersistor mailboxes = starter.ApplicationSettings.Persistor.MailboxMessagePersistor;
            SaveMailbox(mailboxes, "111");
            SaveMailbox(mailboxes, "205");
            SaveMessage(mailboxes, "111", "MSG-1", "S-1");
            // Only mailbox 111 holds a message, so with IncludeEmptyMailboxes false the 205
            // mailbox is left out.
            Assert.Equal("111", Assert.Single(mailboxes.LoadMailboxes(new MailboxFilterObj { IncludeEmptyMailboxes = false }, null)).HICCode);

            // J003-11 over this store: the mailbox tab with every mailbox ticked lists the message
            int rows = -1;
            // The lambda is declared null first so its body can call itself; it yields every
            // descendant of a control, each before its children.
            Func<Control, IEnumerable<Control>> all = null;
            all = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                Form main = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
                // The tab counts as loaded once any tree view on the main window has nodes; until
                // then the tick returns and waits.
                if (main == null || !all(main).OfType<TreeView>().Any(t => t.Nodes.Count > 0))
                    return;
                timer.Stop();
                // Counts rows of the grid that sits directly in a MailboxMessagesViewer, the
                // message list of the tab.
                rows = all(main).OfType<DataGridView>().First(g => g.Parent.GetType().Name == "MailboxMessagesViewer").RowCount;
                main.Close();
            };
            timer.Start();
            starter.ShowMainForm(IntPtr.Zero, ECommunication.UI.InitTabEnum.MailboxMessagesTab, null);
            Assert.Equal(1, rows);

            // A saved message starts unread and new, so the Unread filter returns it with IsNew
            // true.
            IMailboxMessageInfoRecord info = Assert.Single(mailboxes.LoadMessageInfos(new MailboxMessageFilterObj { Read = ReadFilteringEnum.Unread }, null));
            Assert.Equal(new object[] { "MSG-1", "Schránka 111", true }, new object[] { info.MessageID, info.MailboxName, info.IsNew });
            info.IsRead = true;
            mailboxes.SaveMessageInfos(new[] { info }, null);
            // After IsRead is saved through the info record, LoadMessages with the same Unread
            // filter finds nothing.
            Assert.Empty(mailboxes.LoadMessages(new MailboxMessageFilterObj { Read = ReadFilteringEnum.Unread }, null));
            Assert.Equal(new[] { DateTime.Now.Year.ToString() }, mailboxes.LoadYears());

            mailboxes.SaveLastMessagesDownloadTime(new DateTime(2026, 1, 2, 3, 4, 5), null);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), mailboxes.LoadLastMessageDownloadTime(null));
            // With the stored time deleted, LoadLastMessageDownloadTime returns default(DateTime)
            // rather than throwing.
            mailboxes.DeleteLastMessagesDownloadTime(null);
            Assert.Equal(default(DateTime), mailboxes.LoadLastMessageDownloadTime(null));
        }

        [Fact]
        public void J010_05_PagesListsThroughTheServer()
        {
            // The local store is empty here, so every item below comes from the server's lists.
            IPersistor persistor = Module(port, withServer: true).ApplicationSettings.Persistor;
            var book = (IBookOfSubmissionsPersistor3)persistor.BookOfSubmissionsPersistor;
            Assert.True(book.PagedGridSupport);
            // Sort by State ascending, then Created descending; the follow-up request passes the
            // last item's values for those same two keys as its reference.
            var status = new BosListStatus2 { Order = new[] { new ListSortDescriptor("State", ListSortDirection.Ascending), new ListSortDescriptor("Created", ListSortDirection.Descending) } };
            var first = book.LoadInfoRecords(status, new ListSelector { Direction = RecordsetDirection.Forward, RequestedLength = 5, ExtendToLength = 5 }, null);
            Assert.Equal(5, first.Items.Length);
            Assert.All(first.Items, i => Assert.Equal(SubmissionStateEnum.SentOK, i.State));
            IBookOfSubmissionsRecordInfo last = first.Items.Last();
            // Paging from the last item of the first page returns a page that starts with that
            // same item and ends in ReadyToSend, past the run of SentOK records.
            var next = book.LoadInfoRecords(status, new ListSelector { Direction = RecordsetDirection.Forward, RequestedLength = 5, ReferenceItemValues = new object[] { last.State, last.Created } }, null);
            Assert.Equal(last.UniqueID, next.Items[0].UniqueID);
            Assert.Equal(SubmissionStateEnum.ReadyToSend, next.Items.Last().State);

            var mailboxes = (IMailboxMessagePersistor2)persistor.MailboxMessagePersistor;
            var unread = mailboxes.LoadMessageInfos(new MmListStatus { Filter = new MailboxMessageFilterObj { Read = ReadFilteringEnum.Unread }, Order = new[] { new ListSortDescriptor("MessageID", ListSortDirection.Ascending) } },
                new ListSelector { RequestedLength = 10 }, null);
            // Only the server's unread messages are returned, sorted by MessageID.
            Assert.Equal(new[] { "M2", "M4", "M6" }, unread.Items.Select(i => i.MessageID));
        }

        [Fact]
        public void Load_MalformedId_IsAnArgumentError()
        {
            IBookOfSubmissionsPersistor book = Module(port).ApplicationSettings.Persistor.BookOfSubmissionsPersistor;
            // An id that is not a GUID throws ArgumentException, while a well-formed unknown GUID
            // returns null.
            Assert.Contains("is invalid", Assert.Throws<ArgumentException>(() => book.Load("not-a-guid", null)).Message);
            Assert.Null(book.Load(Guid.NewGuid().ToString("N"), null));
        }

        [Fact]
        public void LoadInfoRecords2_YearOutOfSqlRange_IsRejected()
        {
            var book = (IBookOfSubmissionsPersistor3)Module(port).ApplicationSettings.Persistor.BookOfSubmissionsPersistor;
            // 1700 parses as a year but lies outside the SQL date range; MMXX is not a number at
            // all.
            Assert.Contains("out of range", Assert.Throws<ArgumentException>(() => book.LoadInfoRecords2(Filter("1700"), null)).Message);
            Assert.Contains("is invalid", Assert.Throws<ArgumentException>(() => book.LoadInfoRecords2(Filter("MMXX"), null)).Message);
        }

        [Fact]
        public void Save_MergesAttachmentsByOrder()
        {
            IBookOfSubmissionsPersistor book = Module(port).ApplicationSettings.Persistor.BookOfSubmissionsPersistor;
            // Saved twice: after the first save the first attachment is marked sent and c.zip with
            // order 3 is added, so the second save must update a.zip and add c.zip.
            IBookOfSubmissionsRecord r = NewRecord(book, "111", "S-1");
            r.Attachments.AddAttachment("a.zip", new byte[] { 1 }, false, 1);
            book.Save(r, null);
            r.Attachments[0].HasAlreadyBeenSent = true;
            r.Attachments.AddAttachment("c.zip", new byte[] { 3 }, false, 3);
            book.Save(r, null);

            IBookOfSubmissionsRecord loaded = book.Load(r.UniqueID, null);
            Assert.Equal(new[] { "a.zip:1:True", "c.zip:3:False" },
                Enumerable.Range(0, loaded.Attachments.Count).Select(i => loaded.Attachments[i]).Select(a => a.Name + ":" + a.Order + ":" + a.HasAlreadyBeenSent));
        }

        [Fact]
        public void SaveMessages_UnknownMailbox_Throws()
        {
            IMailboxMessagePersistor mailboxes = Module(port).ApplicationSettings.Persistor.MailboxMessagePersistor;
            SaveMailbox(mailboxes, "111");
            // HIC 205 has no INBOX mailbox, so the save throws and, as the next check shows,
            // nothing is stored, not even as deleted.
            Exception ex = Assert.ThrowsAny<Exception>(() => SaveMessage(mailboxes, "205", "MSG-9", "S-9"));
            Assert.Contains("No mailbox record with MailboxID='INBOX' and HICCode='205'", ex.Message);
            Assert.Empty(mailboxes.LoadMessages(new MailboxMessageFilterObj { IncludeDeleted = true }, null));
        }

        [Fact]
        public void LoadMessages_ServerLoadMessagesZero_ReadsTheLocalStore()
        {
            // With the server named, LoadMessages for S2 returns the server's M2 even though
            // LOCAL-2 is stored locally.
            IMailboxMessagePersistor mailboxes = Module(port, withServer: true).ApplicationSettings.Persistor.MailboxMessagePersistor;
            SaveMailbox(mailboxes, "111");
            SaveMessage(mailboxes, "111", "LOCAL-2", "S2");
            var filter = new MailboxMessageFilterObj { SubmissionID = "S2" };
            Assert.Equal("M2", Assert.Single(mailboxes.LoadMessages(filter, null)).MessageID);

            // the module started the same way in a domain whose configuration sets serverLoadMessages=0 (read once per domain)
            string config = Path.Combine(Environment.GetEnvironmentVariable("MSQL.Folder"), "zero.config");
            // The setting is read once per application domain, so a new domain with this
            // configuration file is needed to see the value 0.
            File.WriteAllText(config, "<configuration><appSettings><add key=\"serverLoadMessages\" value=\"0\" /></appSettings></configuration>");
            // The new domain shares the test's base directory so the same assemblies resolve
            // there.
            AppDomain domain = AppDomain.CreateDomain("serverLoadMessages0", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // ZeroDomain is created inside the new domain and reached through a proxy;
                // MSQL.Folder is a process environment variable, so the module there opens the
                // same store and returns LOCAL-2.
                var zero = (ZeroDomain)domain.CreateInstanceAndUnwrap(typeof(ZeroDomain).Assembly.FullName, typeof(ZeroDomain).FullName);
                Assert.Equal("LOCAL-2", zero.MessagesFor(port, "S2"));
            }
            finally
            {
                // Unloading in finally removes the domain even when the assertion fails.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Derives from MarshalByRefObject so the call runs inside the second domain, with that
        /// domain's configuration, instead of being copied back.
        /// </summary>
        public class ZeroDomain : MarshalByRefObject
        {
            public string MessagesFor(int port, string submissionID)
            {
                IMailboxMessagePersistor mailboxes = Module(port, withServer: true).ApplicationSettings.Persistor.MailboxMessagePersistor;
                // Message ids are joined with commas, so a single local message comes back as just
                // its id.
                return string.Join(",", mailboxes.LoadMessages(new MailboxMessageFilterObj { SubmissionID = submissionID }, null).Select(m => m.MessageID));
            }
        }
    }
}
