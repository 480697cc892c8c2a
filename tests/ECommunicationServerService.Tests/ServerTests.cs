/*
 * Drives the running server over WCF the way its clients call it, and checks the answers, msql.log
 * and the rows in PostgreSQL. Each test seeds the rows it needs through ServerFixture.Sql and tags
 * keys, employees and codes with the per-run suffix `run`. That way rows left in the shared
 * database by earlier runs do not match its filters. Some tests also use the persistor or
 * DbObjectsPg in-process against the same database; those put the dbid into the thread's named
 * data slot "AisDbId" before the first load. Tests that change shared settings put them back in
 * finally blocks.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using ECommunication.eDavky;
using ECommunication.eDavky.BookOfSubmissions;
using ECommunication.eDavky.Mailboxes;
using ECommunicationServer.Portal.Hosts;
using ECommunicationServerService.eMessage;
using ECommunicationServerService.eMessage.eBooking;
using EbookingContract;
using Xunit;

namespace ECommunicationServerService.Tests
{
	/// <summary>The server under mono-service, called over its six endpoints as its clients do.</summary>
	[Collection("server")]
	public class ServerTests
	{
		private readonly ServerFixture server;
		/// <summary>
		/// Eight hex characters from a new GUID, shared by all tests of this process; e.g. "H" +
		/// run becomes an HCP code that no earlier run used.
		/// </summary>
		private static readonly string run = Guid.NewGuid().ToString("N").Substring(0, 8);

		public ServerTests(ServerFixture server)
		{
			this.server = server;
		}

		[Fact]
		public void J001_01_SixEndpointsAnswer_AndLogToMsqlLog()
		{
			// The MSQL contract is reached both at "/msql.svc" and at the bare base URL, which
			// makes up six listeners together with the four other services.
			ServerFixture.Channel<IMSQLWcfInterface>("/msql.svc").Ping();
			ServerFixture.Channel<IMSQLWcfInterface>("").Ping();
			// An unknown ticket answers -1 rather than the 0 that the polling loops in other tests
			// treat as still pending.
			Assert.Equal(-1, ServerFixture.Channel<IEKontrolAsyncService>("/EKontrolAsyncService.svc").EkrInspectPatientResponse("unknown", out _));
			Assert.NotNull(ServerFixture.Channel<IWcfHost>("/WcfHost.svc").Process_stavPojisteniB2B(new CallContextWrapper { AisDbId = ServerFixture.Dbid }, "8001011238", "NOVÁK", new WcfDate(DateTime.Today), null, false).Inner);
			// The header names the database in the /a/<dbid>/ form; a random SMS id must come back
			// with no events.
			Assert.Empty(ServerFixture.Channel<IEmessageService>("/EmessageService.svc", "X-VALVIVEX-URI: /a/" + ServerFixture.Dbid + "/").GetEventsSmsTrueStatus(new[] { Guid.NewGuid() }));
			Assert.NotNull(ServerFixture.Channel<IEDavkyService>("/ECommunicationService.svc").BookOfSubmissionsLoadHICCodes());
			string log = server.ReadLog();
			// Counts only log lines that begin with the listening prefix and this server's base
			// URL, so exactly one line per endpoint is expected.
			Assert.Equal(6, log.Split('\n').Count(l => l.StartsWith("Listening on URI: " + ServerFixture.Url)));
		}

		[Fact]
		public void J001_10_FirstWarmupTickReachesMsqlAndPdfgen()
		{
			// Each marker may appear up to 30 seconds after start, so both waits poll the log
			// rather than read it once.
			server.WaitForLog("[service]|coldStart rq success", 30);
			server.WaitForLog("[pgfgenwarmup]|coldStart rq success", 30);
		}

		[Fact]
		public void J001_05_NetDo_RunsTheMsqlRoutine_WithStringAndObjectArrays()
		{
			Directory.CreateDirectory(server.MsqlFolder);
			// The script file is written into MSQL.Folder before Attach, which names the same
			// database, "netdo".
			File.WriteAllText(Path.Combine(server.MsqlFolder, "netdo.sql"), "CREATE TABLE pacient (id TEXT PRIMARY KEY, jmeno TEXT);");
			var msql = ServerFixture.Channel<IMSQLWcfInterface>("/msql.svc");
			// NetDo takes a routine name and sixteen by-ref arguments; the unused slots all share
			// the one null variable n.
			object db = "netdo", server1 = "127.0.0.1", table = "pacient", cols = new[] { "id", "jmeno" }, values = new object[] { "1", "Jan Novák" }, n = null;
			msql.NetDo("Attach", ref db, ref server1, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n);
			msql.NetDo("Set", ref db, ref table, ref cols, ref values, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n);
			object read = new object[] { "1", null };
			// Get fills the by-ref array in place: the null second slot comes back holding the
			// stored value, and the call returns true.
			Assert.Equal(true, msql.NetDo("Get", ref db, ref table, ref cols, ref read, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n));
			Assert.Equal(new object[] { "1", "Jan Novák" }, (object[])read);
			object missing = new object[] { "2", null };
			// An id with no row returns false; only the return value is checked here.
			Assert.Equal(false, msql.NetDo("Get", ref db, ref table, ref cols, ref missing, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n));
			// An unknown routine name comes back to the client as a fault rather than a return
			// value.
			Assert.Throws<FaultException<ExceptionDetail>>(() => msql.NetDo("NoSuchRoutine", ref db, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n, ref n));
		}

		[Fact]
		public void J001_03_InspectPatient_TicketThenResult_UnknownAndFaulted()
		{
			var ekontrol = ServerFixture.Channel<IEKontrolAsyncService>("/EKontrolAsyncService.svc");
			string ticket = ekontrol.EkrInspectPatientRequest(new CallContextWrapper { AisDbId = ServerFixture.Dbid }, "P1", "8001011238", "NOVÁK", "2024-06-01");
			InspectPatientResult result = null;
			int code = 0;
			// A code of 0 means still pending; the loop polls every 100 ms for up to 300 rounds,
			// about 30 seconds.
			for (int i = 0; i < 300 && code == 0; i++) { Thread.Sleep(100); code = ekontrol.EkrInspectPatientResponse(ticket, out result); }
			Assert.Equal(1, code);
			Assert.Equal("P1", result.internalPatientId);
			Assert.NotNull(result.stavPojisteniB2BOutput.Inner.stavPojisteni);
			Assert.Equal("12345678", result.kapitacniRegistraceOutput.Inner.kapitace.ICP);
			Assert.NotNull(result.stavSmlouvyICPICPPB2BOutput.Inner);
			// A ticket whose result was already taken answers -1, just as an unknown ticket does.
			Assert.Equal(-1, ekontrol.EkrInspectPatientResponse(ticket, out result));

			// a database that does not exist: the cache lookup fails, the ticket faults
			string bad = ekontrol.EkrInspectPatientRequest(new CallContextWrapper { AisDbId = Guid.NewGuid().ToString("N") }, "P2", "8001011238", "NOVÁK", "");
			code = 0;
			for (int i = 0; i < 300 && code == 0; i++) { Thread.Sleep(100); code = ekontrol.EkrInspectPatientResponse(bad, out result); }
			Assert.Equal(-2, code);
		}

		[Fact]
		public void J001_04_J007_01_WcfHost_AnswersFromVzp_ThenFromTheCache()
		{
			// Clears earlier cache rows for this insured number so the first call below has to go
			// to the B2B service on StubServer.
			ServerFixture.Sql("DELETE FROM b2bklicdatumdata WHERE klic = '7552150001'");
			var host = ServerFixture.Channel<IWcfHost>("/WcfHost.svc");
			var context = new CallContextWrapper { AisDbId = ServerFixture.Dbid, Employee = "E" + run, User = "u", Computer = "pc" };
			var date = new WcfDate(new DateTime(2024, 6, 1));
			var first = host.Process_stavPojisteniB2B(context, "7552150001", "SVOBODOVÁ", date, null, false);
			var capitation = host.Process_InfoRegPojKeKapitaciB2B(context, "8001011238", date, null, false);
			Assert.Equal("12345678", capitation.Inner.kapitace.ICP);
			Assert.NotNull(host.Process_stavSmlouvyICPICPPB2B(context, 12345678, date, null, false).Inner);
			var persistor = new ECommunicationServerNpgsqlPersistor.ECommunicationServerNpgsqlPersistor(new WcfPlusLocalStorageDbidResolver());
			// The persistor runs inside the test process; the dbid is placed in this thread's
			// "AisDbId" slot before its first load.
			Thread.SetData(Thread.GetNamedDataSlot("AisDbId"), ServerFixture.Dbid);
			var filter = new ECommunicationServer.Persistence.CacheFilter { Key = "7552150001", Employee = "E" + run };
			var saved = persistor.LoadCacheInfoRecords(filter);
			Assert.Single(saved);
			Assert.Equal(new DateTime(2024, 6, 1), saved[0].ValidityDate);
			// The same key under another employee finds nothing, so cache records are kept per
			// employee.
			Assert.Empty(persistor.LoadCacheInfoRecords(new ECommunicationServer.Persistence.CacheFilter { Key = "7552150001", Employee = "nobody" + run }));
			// the second call is answered from the cache: no new record
			var second = host.Process_stavPojisteniB2B(context, "7552150001", "SVOBODOVÁ", date, null, false);
			Assert.Equal(first.Inner.stavPojisteni.stav, second.Inner.stavPojisteni.stav);
			Assert.Single(persistor.LoadCacheInfoRecords(filter));
			// After the second call there is still one info record and one data record, so the
			// answer came from the cache and nothing new was written.
			Assert.Single(persistor.LoadCacheRecords(filter));
		}

		[Fact]
		public void J003_27_EKontrolThroughTheGateway_AnsweredAndCachedByWcfHost()
		{
			// eKontrol's ClientContext in gateway mode (UseGateway): the AIS named by its type and URL (AisSubscribers);
			// a date of this run's own, so that the server's cache does not answer it already
			var ctx = GatewayContext("G" + run);
			// The date is derived from the run suffix; e.g. a suffix starting "1a2b" gives 0x1a2b
			// = 6699 days after 2000-01-01, a day in 2018, so an earlier run's cache entry cannot
			// answer it.
			var answer = ctx.Process_stavPojisteniB2B(new ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2B { cisloPojistence = "8001011238", kDatu = new DateTime(2000, 1, 1).AddDays(Convert.ToInt32(run.Substring(0, 4), 16)) }, null, false);
			Assert.Equal("111", answer.stavPojisteni.kodPojistovny);
			var persistor = new ECommunicationServerNpgsqlPersistor.ECommunicationServerNpgsqlPersistor(new WcfPlusLocalStorageDbidResolver());
			Thread.SetData(Thread.GetNamedDataSlot("AisDbId"), ServerFixture.Dbid);
			// The gateway call is cached under the employee that ClientContext sent, which is what
			// ties this record to this run.
			Assert.Single(persistor.LoadCacheInfoRecords(new ECommunicationServer.Persistence.CacheFilter { Key = "8001011238", Employee = "G" + run }));
		}

		private static ECommunicationServer.ClientContext GatewayContext(string employee) =>
			new ECommunicationServer.ClientContext(new ECommunicationServer.Configuration.ClientCommunicationSettings { UseGateway = true, GatewayServer = "127.0.0.1" })
				{ AisType = "PCDOKTOR", AisUrl = "cache://127.0.0.1/PCDOKTOR", Employee = employee };

		[Fact]
		public void J003_30_GatewaySettings_LoadedFromAndSavedToTheServersConfigRow()
		{
			// what ShowGatewayConfiguration and the configuration window's connection test ask of the gateway
			var ctx = GatewayContext("S" + run);
			Assert.Equal("Test OK", ctx.Test());
			Assert.True(ctx.HasAuthorization(ECommunicationServer.Auth.Role.Admin));
			Assert.False(ctx.GetServerUsesTestUrls());
			var settings = ctx.LoadServerSettings();
			Assert.Equal("http://127.0.0.1:12382/B2BProxy/HttpProxy/", settings.B2BUrl);
			// 30 is the timeout the fixture wrote into the config row.
			Assert.Equal(30, settings.B2BServicesTimeout);
			settings.B2BServicesTimeout = 45;
			try
			{
				ctx.SaveServerSettings(settings);
				Thread.SetData(Thread.GetNamedDataSlot("AisDbId"), ServerFixture.Dbid);
				// Reads the stored XML directly, so the check does not depend on the gateway's own
				// load path.
				Assert.Contains("<B2BServicesTimeout>45</B2BServicesTimeout>", new ECommunicationServerNpgsqlPersistor.ECommunicationServerNpgsqlPersistor(new WcfPlusLocalStorageDbidResolver()).LoadServerSettingsXml());
				Assert.Equal(45, ctx.LoadServerSettings().B2BServicesTimeout);
			}
			finally
			{
				settings.B2BServicesTimeout = 30;
				// Puts back the fixture's value of 30 even when an assertion fails, because later
				// tests share the same config row.
				ctx.SaveServerSettings(settings);
			}
		}

		[Fact]
		public void J003_31_GatewayCacheHistory_ListsTheServersAnswers_AndGivesTheirData()
		{
			var ctx = GatewayContext("H" + run);
			var care = ctx.Process_OvereniPoskytnutePeceB2B(new ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceTyp { idZpravy = run,
				teloPozadavku = new ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceTeloTyp { cisloPojistence = "8001011238", kodyPece = new[] { "01021" } } }, null, false);
			Assert.Equal("01021", care.teloOdpovedi.poskytnutaPece.Single().kod);
			var history = ctx.LoadCacheHistory(new ECommunicationServer.Persistence.CacheFilter { Employee = "H" + run });
			// The employee "H" + run is used only by this test, so the history holds exactly this
			// one answer.
			var record = Assert.Single(history);
			Assert.Equal(ECommunicationServer.Persistence.RecordType.B2BOvereniPoskytnutePece, record.Type);
			Assert.Equal("8001011238", record.Key);
			var full = Assert.Single(ctx.LoadCacheRecords(new ECommunicationServer.Persistence.CacheFilter { UniqueID = record.UniqueID }));
			// The stored data is the serialized response; deserializing it must give back the
			// idZpravy sent in this run.
			Assert.Equal(run, ECommunicationServer.Cache.ResponseSerializer.DeserializeResponse<ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceOdpovedTyp>(full.Data).idZpravy);
		}

		[Fact]
		public void J007_02_ServerSettingsXml_InsertedThenUpdated()
		{
			Thread.SetData(Thread.GetNamedDataSlot("AisDbId"), ServerFixture.Dbid);
			var persistor = new ECommunicationServerNpgsqlPersistor.ECommunicationServerNpgsqlPersistor(new WcfPlusLocalStorageDbidResolver());
			string saved = persistor.LoadServerSettingsXml();
			// With the row deleted, the first save has to insert it; the restoring save in finally
			// then meets an existing row and updates it.
			ServerFixture.Sql("DELETE FROM config WHERE dbid = @p0", Guid.Parse(ServerFixture.Dbid));
			try
			{
				persistor.SaveServerSettingsXml("<ServerSettings><B2BServicesTimeout>5</B2BServicesTimeout></ServerSettings>");
				Assert.Contains(">5<", persistor.LoadServerSettingsXml());
			}
			finally
			{
				persistor.SaveServerSettingsXml(saved);
			}
			// The restored XML must read back unchanged.
			Assert.Equal(saved, persistor.LoadServerSettingsXml());
		}

		[Fact]
		public void J001_06_J007_04_BookOfSubmissions_PageAndLookups()
		{
			string hcp = "H" + run;
			// Three submissions of one HCP code dated January, February and March, in different
			// states and with different request types and HIC codes.
			ServerFixture.Sql("INSERT INTO ecommunication.BookOfSubmissions (Created, Creator, hcpcode, UserName, hiccode, RequestType, State, SubmissionID, SentDate) VALUES " +
				"('2023-01-10', 'lekar', @p0, 'Dr. A', '111', 1, 0, @p1, '2023-01-11'), ('2023-02-10', 'lekar', @p0, 'Dr. A', '205', 1, 1, @p2, NULL), ('2023-03-10', 'lekar', @p0, 'Dr. A', '111', 0, 3, @p3, NULL)",
				hcp, run + "-1", run + "-2", run + "-3");
			ServerFixture.Sql("INSERT INTO ecommunication.MailboxMessage (Created, MessageID, SubmissionID, IsRead) VALUES ('2023-01-12', '77', @p0, true)", run + "-1");
			var edavky = ServerFixture.Channel<IEDavkyService>("/ECommunicationService.svc");
			var order = new[] { new ListSortDescriptorDto { PropertyName = "Created", SortDirection = ListSortDirection.Descending } };
			var all = new BookOfSubmissionsFilterDto { HCPCode = hcp, SubmissionType = -1, StateSentOK = true, StateReadyToSend = true, StateCancelledByUser = true };
			var page = edavky.BookOfSubmissionsLoadInfoRecords(new BosListStatusDto { Filter = all, Order = order }, new ListSelectorDto { RequestedLength = 2 });
			// Sorted by Created descending with a page length of 2, the first page holds the March
			// entry (-3), then the February entry (-2).
			Assert.Equal(new[] { run + "-3", run + "-2" }, page.Items.Select(i => i.SubmissionID));
			var next = edavky.BookOfSubmissionsLoadInfoRecords(new BosListStatusDto { Filter = all, Order = order },
				new ListSelectorDto { RequestedLength = 2, ReferenceItemValues = new object[] { page.Items[1].Created } });
			Assert.Equal(run + "-1", next.Items.Single().SubmissionID);
			// The mailbox message inserted with SubmissionID run-1 comes back attached to that
			// submission.
			Assert.Equal("77", next.Items.Single().Messages.MessageInfos.Single().MessageID);
			var sent = new BookOfSubmissionsFilterDto { HCPCode = hcp, SubmissionType = -1, StateSentOK = true, HICCode = "111" };
			// With StateSentOK and HIC code 111, the -1 row is the only match, even though -3 also
			// carries HIC 111.
			Assert.Equal(run + "-1", edavky.BookOfSubmissionsLoadInfoRecords(new BosListStatusDto { Filter = sent, Order = order }, new ListSelectorDto { RequestedLength = 10 }).Items.Single().SubmissionID);
			Assert.Contains(hcp, edavky.BookOfSubmissionsLoadHCPCodes());
			Assert.Contains("Dr. A", edavky.BookOfSubmissionsLoadHCPPeople());
			Assert.Contains("205", edavky.BookOfSubmissionsLoadHICCodes());
			Assert.Contains("2023", edavky.BookOfSubmissionsLoadYears());
		}

		[Fact]
		public void J001_07_J007_03_Mailboxes_PagesAndRecords()
		{
			var mailbox = Guid.NewGuid();
			// The mailbox ID carries the run suffix so the filter matches only this test's mailbox
			// and its three messages.
			ServerFixture.Sql("INSERT INTO ecommunication.Mailbox (GUID, MailboxID, HICCode, Name) VALUES (@p0, @p1, '111', 'Schránka')", mailbox, "M" + run);
			ServerFixture.Sql("INSERT INTO ecommunication.MailboxMessage (Created, GUID_Mailbox, MessageID, IsRead, IsNew, IsDeleted, Text) VALUES " +
				"('2022-05-01', @p0, '1', false, true, false, 'a'), ('2022-05-02', @p0, '2', true, false, false, 'b'), ('2022-05-03', @p0, '3', true, false, false, 'c')", mailbox);
			var edavky = ServerFixture.Channel<IEDavkyService>("/ECommunicationService.svc");
			var boxFilter = new MailboxFilterDto { MailboxID = "M" + run, HICCode = "111" };
			Assert.Equal("Schránka", edavky.MailboxesLoadMailboxes(boxFilter).Single().Name);
			// the mailbox filter as 003's mailbox tab makes it (without empty mailboxes: CountOfMessages > 0)
			var filter = new MailboxMessageFilterDto { MailboxFilters = new[] { boxFilter } };
			var order = new[] { new ListSortDescriptorDto { PropertyName = "Created", SortDirection = ListSortDirection.Ascending } };
			var page = edavky.MailboxesLoadInfoRecords(new MnListStatusDto { Filter = filter, Order = order }, new ListSelectorDto { RequestedLength = 2 });
			// Ascending by Created with a page length of 2 gives the messages from May 1 and May
			// 2.
			Assert.Equal(new[] { "1", "2" }, page.Items.Select(i => i.MessageID));
			// MailboxesLoadMessages returns all three messages, not just the two on the page.
			Assert.Equal(3, edavky.MailboxesLoadMessages(filter).Length);
			Assert.Contains("2022", edavky.MailboxesLoadYears());
		}

		[DbObjects.DbTable("Mailbox")]
		public class MailboxRow : DbObjectsPg.GUIDDbObjectObj
		{
			/// <summary>
			/// Reads and writes the Name column through the object's indexer.
			/// </summary>
			public string Name { get { return this["Name"].ToString(); } set { this["Name"] = value; } }
		}

		[Fact]
		public void J007_03_Save_UpdatesTheLoadedRow_ThenTellsAConflictFromADeletedRow()
		{
			// AConnection is configured statically, so every transaction below runs against the
			// test database.
			DbObjectsPg.AConnection.ConnectionString = ServerFixture.ConnectionString;
			Guid guid = Guid.NewGuid();
			ServerFixture.Sql("INSERT INTO ecommunication.Mailbox (GUID, MailboxID, Name) VALUES (@p0, @p1, 'a')", guid, "S" + run);
			MailboxRow first = new MailboxRow(), second = new MailboxRow();
			using (var t = DbObjectsPg.AConnection.BeginTransaction())
			{
				// Both copies are loaded in the same transaction, so they start from the same row
				// state.
				first.Load(t, guid);
				second.Load(t, guid);
				first.Name = "b";
				first.Save(t);
				t.Commit();
			}
			Action<MailboxRow> save = row => { using (var t = DbObjectsPg.AConnection.BeginTransaction()) { row.Save(t); t.Commit(); } };
			second.Name = "c";
			// second still holds the row as it was before first's save, so saving it raises a
			// concurrency error.
			Assert.Throws<DbObjects.UserDbConcurrencyException>(() => save(second));
			ServerFixture.Sql("DELETE FROM ecommunication.Mailbox WHERE GUID = @p0", guid);
			first.Name = "d";
			// Once the row is gone, saving first reports a deleted record instead of a concurrency
			// error.
			Assert.Throws<DbObjects.UserDbRecordDeletedException>(() => save(first));
		}

		[Fact]
		public void J001_07_Mailboxes_ExtensionBackFromTheReference_ByTwoKeys_KeepsEveryRow()
		{
			var mailbox = Guid.NewGuid();
			ServerFixture.Sql("INSERT INTO ecommunication.Mailbox (GUID, MailboxID, HICCode, Name) VALUES (@p0, @p1, '111', 'Schránka')", mailbox, "N" + run);
			ServerFixture.Sql("INSERT INTO ecommunication.MailboxMessage (Created, GUID_Mailbox, MessageID, IsRead, IsNew, IsDeleted, Text) VALUES " +
				"('2022-05-01', @p0, '1', false, true, false, 'a'), ('2022-05-03', @p0, '1', true, false, false, 'b'), ('2022-05-02', @p0, '2', true, false, false, 'c')", mailbox);
			var edavky = ServerFixture.Channel<IEDavkyService>("/ECommunicationService.svc");
			var filter = new MailboxMessageFilterDto { MailboxFilters = new[] { new MailboxFilterDto { MailboxID = "N" + run, HICCode = "111" } } };
			// Sorted by MessageID, then Created: (1, May 1, a), (1, May 3, b), (2, May 2, c).
			var order = new[] { new ListSortDescriptorDto { PropertyName = "MessageID", SortDirection = ListSortDirection.Ascending },
				new ListSortDescriptorDto { PropertyName = "Created", SortDirection = ListSortDirection.Ascending } };
			var last = edavky.MailboxesLoadInfoRecords(new MnListStatusDto { Filter = filter, Order = order },
				new ListSelectorDto { RequestedLength = 3, ExtendToLength = 3, ReferenceItemValues = new object[] { "2", new DateTime(2022, 5, 2) } });
			Assert.Empty(last.Items);
			// ExtendToLength 3 fills AdditionalItems back from the reference, and both rows with
			// MessageID '1' are kept.
			Assert.Equal(new[] { "a", "b", "c" }, last.AdditionalItems.Select(i => i.Text));
		}

		[Fact]
		public void J001_08_SmsTrueStatus_ForTheDatabaseInXValvivexUri()
		{
			Guid sms = Guid.NewGuid(), reply = Guid.NewGuid();
			// The emessage schema is written as the emessage database user, made by swapping the
			// credentials in the fixture's connection string.
			using (var conn = new Npgsql.NpgsqlConnection(ServerFixture.ConnectionString.Replace("User ID=ecommunication;Password=ecommunication", "User ID=emessage;Password=emessage")))
			{
				conn.Open();
				// Rows are inserted by column position; the archived SMS points at the reply id,
				// and the reply's own row holds the 11:00 date read below.
				var cmd = new Npgsql.NpgsqlCommand("INSERT INTO emessage.archiv VALUES (@s, '2024-05-01 10:00:00', 3, 7, @r, 1); INSERT INTO emessage.dosle VALUES (@r, '2024-05-01 11:00:00')", conn);
				cmd.Parameters.AddWithValue("s", sms);
				cmd.Parameters.AddWithValue("r", reply);
				cmd.ExecuteNonQuery();
			}
			var emessage = ServerFixture.Channel<IEmessageService>("/EmessageService.svc", "X-VALVIVEX-URI: /a/" + ServerFixture.Dbid + "/");
			var ev = emessage.GetEventsSmsTrueStatus(new[] { sms }).Single();
			Assert.Equal("3", ev.Status);
			Assert.Equal(7, ev.UserId);
			Assert.Equal(reply, ev.ReplySmsId);
			// The reply date comes from the emessage.dosle row, not from the archived SMS.
			Assert.Equal(new DateTime(2024, 5, 1, 11, 0, 0), ev.ReplySmsDate);
		}

		[Fact]
		public void J001_09_ScheduledSms_EbookingAndG2Merged_OldEbookingSkipped()
		{
			File.WriteAllText(Path.Combine(server.Root, "g2", ServerFixture.Dbid + ".json"),
				"{\"SmsObj\": [{\"DATUM\": \"2024-05-02\", \"ZAM\": \"5\", \"TEXT\": \"kontrola\"}, {\"DATUM\": \"2024-05-09\", \"ZAM\": \"5\"}, {\"DATUM\": \"2024-05-02\", \"ZAM\": \"6\"}]}");
			var emessage = ServerFixture.Channel<IEmessageService>("/EmessageService.svc",
				"X-VALVIVEX-AISTYPE: PCDOKTOR", "X-VALVIVEX-AISURL: cache://127.0.0.1/PCDOKTOR", "X-VALVIVEX-USERID: 5");
			string deploy = Path.Combine(server.Root, "deploy.xml");
			// deploy.xml under the root carries the version value that decides whether eBooking
			// entries are included.
			File.WriteAllText(deploy, "<deploy><product productCode='{CF314AF7-682B-4C77-B164-6FB0080D2726}'><s pc='{CF314AF7-682B-4C77-B164-6FB0080D2726}' pv='1.1.946.0'/></product></deploy>");
			XmlElement list = emessage.GetSchedulledMessages("2024-05-01", "2024-05-03");
			var items = list.SelectNodes("//*[local-name()='DataItem']").Cast<XmlElement>().ToArray();
			Assert.Equal(4, items.Length); // three days from eBooking, one SMS of user 5 from G2
			Assert.Single(items, i => i["TEXT"]?.InnerText == "kontrola");
			File.WriteAllText(deploy, "<deploy><product productCode='{CF314AF7-682B-4C77-B164-6FB0080D2726}'><s pc='{CF314AF7-682B-4C77-B164-6FB0080D2726}' pv='1.1.945.9'/></product></deploy>");
			// With the lower version, no eBooking entries are returned, leaving only the G2 item.
			Assert.Single(emessage.GetSchedulledMessages("2024-05-01", "2024-05-03").SelectNodes("//*[local-name()='DataItem']"));
		}
	}
}
