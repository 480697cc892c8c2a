/*
 * Drives the ECommunication Starter class through its IStarter interface, the way a host program
 * would, and checks the records, files, settings and portal answers it produces. NewStarter
 * installs SamplePersistor in the shared ApplicationSettings singleton, and Request fills a
 * submission that passes Validate. The Starter calls block inside modal windows, so each call is
 * wrapped in a Drive timer started beforehand. On every tick that timer applies queued steps, such
 * as Press, Close, TypePassword or a custom lambda, to the visible form in front. The network
 * tests start StubServer on a free loopback port and point the portal settings XML at it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ECommunication.BookOfSubmissions;
using Xunit;

namespace ECommunication.Tests
{
    /// <summary>
    /// J003-01, 03, 04, 10..14, 18, 19, 22, 23 through ECommunication.Starter created by its type as the
    /// AIS does by ProgID, with SamplePersistor installed by CreatePersistorByName. Windows open
    /// under Xvfb; a WinForms timer on the test's thread finds the open form and presses its buttons.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class StarterTests
    {
        /// <summary>
        /// Every test starts here. The starter is created by class name, and CreatePersistorByName
        /// puts SamplePersistor into its ApplicationSettings, so later LoadBookOfSubmissionRecord
        /// calls find the sample records.
        /// </summary>
        internal static IStarter NewStarter()
        {
            IStarter starter = ComClassTests.Create<IStarter>("ECommunication.Starter");
            starter.ApplicationSettings.CreatePersistorByName("ECommunication.SamplePersistor, ECommunication", null);
            return starter;
        }

        /// <summary>
        /// Runs the steps one after another on the form in front: a step returns true when done.
        /// </summary>
        internal static Timer Drive(params Func<Form, bool>[] steps)
        {
            // Steps run strictly in the order given. A step that returns false stays at the head
            // of the queue and is retried on the next tick. For Drive(Press("A"), Press("B")), B
            // is never tried until A has found its button.
            var queue = new Queue<Func<Form, bool>>(steps);
            // This is the WinForms timer. Its ticks run on the test's thread only while a message
            // loop pumps, which is the loop of the modal window the blocking Starter call has
            // opened.
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                // Application.OpenForms lists forms in the order they were opened, so the last
                // visible one is the newest window, such as a dialog on top of a wizard.
                Form front = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                // If no window is showing yet, the tick does nothing, so a step never runs before
                // the Starter call has opened its first form.
                if (front == null || queue.Count == 0)
                    return;
                if (queue.Peek()(front))
                    queue.Dequeue();
                // Once the last step succeeds the timer stops itself. If steps are still left
                // unmatched, disposing the returned timer at the end of the using block stops it.
                if (queue.Count == 0)
                    timer.Stop();
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Returns a step that waits until the front form shows a visible button with exactly this
        /// caption, then clicks it.
        /// </summary>
        internal static Func<Form, bool> Press(string buttonText)
        {
            return form =>
            {
                // Stripping "&" removes mnemonic markers, so a caption written as "&OK" still
                // matches "OK". Find goes depth-first, so the first matching button in control
                // order wins.
                Button button = Find<Button>(form).FirstOrDefault(b => b.Visible && b.Text.Replace("&", "") == buttonText);
                if (button == null)
                    return false;
                // after this tick: a modal window opened by the click runs its own loop
                form.BeginInvoke((Action)button.PerformClick);
                // The step counts as done as soon as the click is queued, even though the click
                // itself happens after this tick.
                return true;
            };
        }

        /// <summary>
        /// Matches on the simple runtime type name only, without namespace. While another form is
        /// in front, the step keeps waiting.
        /// </summary>
        internal static Func<Form, bool> Close(string formTypeName)
        {
            return form =>
            {
                // Returning false when the front form is some other type leaves this step queued
                // until the named form is in front.
                if (form.GetType().Name != formTypeName)
                    return false;
                form.BeginInvoke((Action)form.Close);
                return true;
            };
        }

        /// <summary>
        /// Yields every descendant of type T at any depth, in pre-order: a child comes before its
        /// own children. The result is lazy and walks the tree again on each enumeration.
        /// </summary>
        internal static IEnumerable<T> Find<T>(Control control) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T inner in Find<T>(child))
                    yield return inner;
            }
        }

        /// <summary>
        /// Reads an embedded resource of the test assembly by its manifest name. An unknown name
        /// gives a null stream, which the StreamReader constructor rejects with an exception.
        /// </summary>
        private static string Sample(string name)
        {
            using (var s = typeof(StarterTests).Assembly.GetManifestResourceStream(name))
            using (var r = new StreamReader(s))
                return r.ReadToEnd();
        }

        /// <summary>
        /// Builds a submission request with the fields Validate checks. Every call uses the same
        /// invoice number and HcpCode, which the SOLBEDEX and PVZP tests rely on when they assert
        /// the submission id prefix and the duplicate refusal.
        /// </summary>
        internal static ISubmissionRequest Request(IStarter starter)
        {
            ISubmissionRequest r = starter.CreateEmptySubmissionRequest();
            r.SubmissionType = SubmissionTypeEnum.HealthCareBilling;
            r.InvoiceType = InvoiceType.HealthCareInvoice;
            r.InvoiceNumber = "2026110001";
            r.DateOfIssue = new DateTime(2026, 12, 1);
            r.DateOfMaturity = new DateTime(2026, 12, 15);
            r.HcpCode = "12345678";
            r.HcpOrgNum = "12345678";
            r.HicCode = "111";
            r.HcpAccountNumber = "123456789";
            r.HcpAccountBankCode = "0100";
            // The KDAVKA content is the same embedded sample that J003_10 later compares byte for
            // byte with the exported KDAVKA file.
            r.SetKdavkaContent(Sample("KDAVKA81.txt"), true);
            return r;
        }

        [Fact]
        public void J003_01_ApplicationSettings_is_one_singleton_with_the_persistor()
        {
            // This starter installs the persistor, and the second starter is created without one.
            // It can still load a record only because both share the ApplicationSettings instance.
            IStarter starter = NewStarter();
            IStarter other = ComClassTests.Create<IStarter>("ECommunication.Starter");
            // Assert.Same requires one object, not two equal ones. The UserName round trip below
            // shows that a write through one starter is seen by the other.
            Assert.Same(starter.ApplicationSettings, other.ApplicationSettings);
            starter.ApplicationSettings.UserName = "MUDr. Test";
            Assert.Equal("MUDr. Test", other.ApplicationSettings.UserName);
            Assert.NotNull(other.LoadBookOfSubmissionRecord("2149B246-5D60-4B52-9F77-8F5146BA83E6", null));
        }

        [Fact]
        public void J003_03_CreateEmptySubmissionRequest_KDavka_attachment_Validate()
        {
            IStarter starter = NewStarter();
            ISubmissionRequest r = Request(starter);
            // The attachment is added before the checks so that Validate passes with an attachment
            // present.
            r.AddAttachment("priloha.zip", new byte[] { 1, 2, 3 }, false);
            // Request never sets TotalSum, so the 350 asserted here is what the request derives
            // from the data it was given.
            Assert.Equal(350m, r.TotalSum);
            Assert.Equal(0, r.Validate().ErrorCount);
            // Clearing one required field is enough to turn a clean Validate into at least one
            // error.
            r.HcpCode = null;
            Assert.NotEqual(0, r.Validate().ErrorCount);
        }

        [Fact]
        public void J003_13_SetStateToDeleted_marks_the_record_and_its_protocol()
        {
            IStarter starter = NewStarter();
            const string id = "01668994-1204-4034-B5DD-6739DBD00595";
            // The state change is checked by loading the record again through the persistor rather
            // than from a returned value.
            starter.SetStateToDeleted(id, null);
            IBookOfSubmissionsRecord record = starter.LoadBookOfSubmissionRecord(id, null);
            Assert.Equal(SubmissionStateEnum.Deleted, record.State);
            Assert.Contains("DeletedByAis", record.Protocol);

            // An unknown id throws ArgumentException. The same exception type is then available
            // from GetLastError, so the starter keeps a failure for later inspection.
            Assert.Throws<ArgumentException>(() => starter.SetStateToDeleted("no-such-record", null));
            Assert.IsType<ArgumentException>(starter.GetLastError());
        }

        [Fact]
        public void J003_14_GetMessagesForSubmissionAsXml_lists_the_messages_of_each_submission()
        {
            IStarter starter = NewStarter();
            // The argument is a list of ids separated by "|". The input "30391|33||none" has four
            // segments, but the empty one produces no Submission element, so only three come back,
            // in input order.
            XElement xml = XElement.Parse(starter.GetMessagesForSubmissionAsXml("30391|33||none"));
            XElement[] submissions = xml.Elements("Submission").ToArray();
            Assert.Equal(new[] { "30391", "33", "none" }, submissions.Select(s => (string)s.Attribute("ID")));
            // Each Submission element contains Message elements whose UniqueID attribute
            // identifies the message. Only the first message of each listed submission is checked.
            Assert.Equal("1", (string)submissions[0].Element("Message").Attribute("UniqueID"));
            Assert.Equal("3", (string)submissions[1].Element("Message").Attribute("UniqueID"));
            // The id "none" still gets its own Submission element, but with no children.
            Assert.Empty(submissions[2].Elements());
        }

        [Fact]
        public void J003_04_SendSubmission_delayed_at_the_crossroads_is_recorded_ready_to_send()
        {
            IStarter starter = NewStarter();
            ISubmissionRequest r = Request(starter);
            // Drive must be running before SendSubmission, which does not return until its first
            // window, with the "Odeslat později" button, is dismissed.
            using (Drive(Press("Odeslat později")))
            {
                IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.VZP, r, null, 0);
                Assert.Equal(SubmissionStateEnum.ReadyToSend, record.State);
                Assert.Contains("SendingDelayed", record.Protocol);
                // Assert.Same shows the loaded record is the very object SendSubmission returned,
                // not a copy read back from storage.
                Assert.Same(record, starter.LoadBookOfSubmissionRecord(record.UniqueID, null));
            }
            // Pressing "Storno" in the same window makes SendSubmission return null, and no record
            // is produced.
            using (Drive(Press("Storno")))
                Assert.Null(starter.SendSubmission(PortalType.VZP, Request(starter), null, 0));
            // a KDAVKA without an invoice (no FDAVKA) is recorded as well
            ISubmissionRequest kdavkaOnly = Request(starter);
            // Only the submission type changes. The KDAVKA content and invoice fields are kept.
            kdavkaOnly.SubmissionType = SubmissionTypeEnum.KDavkaFile;
            using (Drive(Press("Odeslat později")))
            {
                IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.VZP, kdavkaOnly, null, 0);
                Assert.Equal(SubmissionStateEnum.ReadyToSend, record.State);
                Assert.Null(record.FDavkaContent);
            }
        }

        [Fact]
        public void J003_10_SendSubmission_saved_to_disk_writes_the_batches()
        {
            IStarter starter = NewStarter();
            // A unique folder name per run keeps exported files from earlier runs out of the
            // comparisons below.
            string folder = Path.Combine(Path.GetTempPath(), "j003-10-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
            // BatchExportSettings holds the export folder as its text, and
            // CreateNewExportFolderIfNotExists lets the export create its subfolder.
            settings.FromXml("<Settings><Common><BatchExportSettings CreateNewExportFolderIfNotExists=\"true\">" + folder + "</BatchExportSettings></Common></Settings>");
            // The starter has to be given these settings before sending, because the export folder
            // comes from them.
            starter.Settings = settings;
            ISubmissionRequest r = Request(starter);
            r.AddAttachment("priloha.zip", new byte[] { 1, 2, 3 }, false);
            // The three steps follow the windows in turn: choose saving to disk, confirm with OK,
            // then leave with "Konec".
            using (Drive(Press("Uložit na disk"), Press("OK"), Press("Konec")))
            {
                IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.VZP, r, null, 0);
                Assert.Equal(SubmissionStateEnum.SavedToDisk, record.State);
            }
            // The export goes into a subfolder named after the request's HicCode "111", and the
            // batch files carry that code as their extension.
            string exported = Path.Combine(folder, "111");
            // KDAVKA is read with code page 852 and must equal the embedded sample exactly.
            // PRUVODKA is read with code page 1250 so that its IČZ line, which carries HcpCode,
            // compares correctly.
            Assert.Equal(Sample("KDAVKA81.txt"), File.ReadAllText(Path.Combine(exported, "KDAVKA.111"), System.Text.Encoding.GetEncoding(852)));
            Assert.StartsWith("F", File.ReadAllText(Path.Combine(exported, "FDAVKA.111")));
            Assert.Contains("IČZ:12345678", File.ReadAllText(Path.Combine(exported, "PRUVODKA.TXT"), System.Text.Encoding.GetEncoding(1250)));
            // The attachment is written unchanged under its own file name next to the batches.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(exported, "priloha.zip")));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void J003_18_ShowZPConfiguration_keeps_an_insurers_own_export_settings()
        {
            IStarter starter = NewStarter();
            var settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
            // Only a common export folder is given, so the insurer-specific settings created below
            // have nothing to copy from except this value.
            settings.FromXml("<Settings><Common><BatchExportSettings>/tmp/export</BatchExportSettings></Common></Settings>");
            starter.Settings = settings;
            // Waits for the checkbox with this exact caption, then ticks it through BeginInvoke so
            // the change happens in the dialog's own message loop.
            Func<Form, bool> ownExport = form =>
            {
                CheckBox own = Find<CheckBox>(form).FirstOrDefault(c => c.Text == "Vlastní nastavení exportu pro tuto pojišťovnu");
                if (own == null)
                    return false;
                form.BeginInvoke((Action)(() => own.Checked = true));
                return true;
            };
            // OK is pressed only after the checkbox step has been consumed, so the dialog closes
            // with the insurer's own export settings enabled.
            using (Drive(ownExport, Press("OK")))
                Assert.Equal(DialogResult.OK, starter.ShowZPConfiguration("205", 0));
            // After OK, insurer "205" has its own export entry, seeded with the common folder. It
            // is also the first entry of the ZP portal's specific settings.
            Assert.Equal("/tmp/export", settings.CommonSettings.SpecificSettings["205"].BatchExportSettings.MainExportFolder);
            Assert.Equal("205", settings.PortalZpSettings.SpecificSettings.GetItem(0).HicCode);

            // Cancelling the configuration window for insurer "111" reports DialogResult.Cancel.
            using (Drive(Press("Storno")))
                Assert.Equal(DialogResult.Cancel, starter.ShowConfiguration(PortalType.VZP, "111", 0));
            // With code "999", ShowConfiguration throws UserException instead of opening a window,
            // so no Drive is set up for it.
            Assert.Throws<VALVIVEX.Tools.Exceptions.UserException>(() => starter.ShowConfiguration(PortalType.VZP, "999", 0));
        }

        [Fact]
        public void J003_11_12_19_22_23_windows_open_and_close()
        {
            // Each call below blocks until its window closes. Each Drive closes that window by its
            // type name, or presses its button, so the next call can start.
            IStarter starter = NewStarter();
            using (Drive(Close("MainFrm")))
                starter.ShowMainForm(0, UI.InitTabEnum.MailboxMessagesTab, "1");
            using (Drive(Close("BookOfSubmissionsFrm")))
                starter.ShowBookOfSubmissions(0, null);
            using (Drive(Press("Storno")))
                Assert.Equal(DialogResult.Cancel, starter.ShowAllConfiguration(0, "111"));
            using (Drive(Close("KDavkaViewerFrm")))
                ((Starter)starter).ShowBatchViewer(Sample("KDAVKA81.txt"), IntPtr.Zero);
            using (Drive(Close("DavkaEditorFrm")))
                ((Starter)starter).ShowBatchEditor("111", "KDAVKA.111", Sample("KDAVKA81.txt"), IntPtr.Zero);
            // ShowError opens a message window, and OK dismisses it.
            using (Drive(Press("OK")))
                starter.ShowError(new Exception("J003-23 chyba"), 0);
            // None of the calls above, including ShowError, leaves an error recorded on this
            // starter.
            Assert.Null(starter.GetLastError());
        }
   
        /// <summary>
        /// J003-06 through the crossroads' "Odeslat" and the SOLBEDEX wizard against StubServer's SolbedexService:
        /// login, the org unit of the AIS invoice picked from the contract's two, the header conflict (provider's
        /// name) accepted and written back into the request, the portal's statuscode 100 and idpodani in the book
        /// record; the same invoice number sent again is the portal's conflict (ServerReturnedError).
        /// </summary>
        [Fact]
        public void J003_06_SendSubmission_to_SOLBEDEX_becomes_a_record_and_a_second_send_is_a_conflict()
        {
            // Binding a listener to port 0 lets the system pick a free loopback port. The listener
            // is stopped again at once so StubServer can bind that port.
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The HttpListener returned by StubServer.Program.Start serves every request of this
            // test and is disposed when the using block ends.
            using (System.Net.HttpListener server = StubServer.Program.Start(port))
            {
                IStarter starter = NewStarter();
                var settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
                // The SOLBEDEX portal entry for code 213 points at the local StubServer under
                // /solbedex/213/.
                settings.FromXml("<Settings><PortalSOLBEDEX><Portal Code=\"213\" URL=\"http://127.0.0.1:" + port + "/solbedex/213/\" PIN=\"12345678\" PIN2=\"1111\" /></PortalSOLBEDEX></Settings>");
                starter.Settings = settings;
                ISubmissionRequest request = Request(starter);
                // The request's HicCode has to match the portal entry's Code, or the 213 settings
                // above would not apply.
                request.HicCode = "213";
                // One step per wizard page: send, next, password, log in, next, accept the header
                // conflict with "Pokračovat", then finish.
                using (Drive(Press("Odeslat"), Press("Další"), TypePassword("Solb2026"), Press("Přihlásit"), Press("Další"), Press("Pokračovat"), Press("Dokončit")))
                {
                    IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.SOLBEDEX, request, null, 0);
                    Assert.Equal(SubmissionStateEnum.SentOK, record.State);
                    // The submission id begins with the request's HcpCode and invoice number,
                    // joined by dashes.
                    Assert.StartsWith("12345678-2026110001-", record.SubmissionID);
                    // Accepting the conflict writes the provider's name from the contract back
                    // into the request object itself.
                    Assert.Equal("Ordinace Praha", request.HcpName);
                }
                // the header now agrees with the contract: no conflict page; the number sent again is refused
                using (Drive(Press("Odeslat"), Press("Další"), TypePassword("Solb2026"), Press("Přihlásit"), Press("Další"), Press("Dokončit")))
                {
                    IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.SOLBEDEX, request, null, 0);
                    Assert.Equal(SubmissionStateEnum.ServerReturnedError, record.State);
                }
            }
        }

        /// <summary>
        /// Builds VZP portal settings for one insurer code at the local server. signAuth[0] is the
        /// signing certificate and signAuth[1] the authentication certificate, each identified by
        /// Issuer and SerialNumber, so at least two certificates are required.
        /// </summary>
        private static string VzpSettings(int port, string hic, params System.Security.Cryptography.X509Certificates.X509Certificate2[] signAuth)
        {
            return "<Settings><PortalVZP><Portal Code=\"" + hic + "\" URL=\"http://127.0.0.1:" + port + "/vzpb2b/\" B2BSubmissionSendingVersion=\"2\" B2BMessageDownloadVersion=\"1\" UserId=\"lekar1\">"
                + "<SigningCertificate Issuer=\"" + signAuth[0].Issuer + "\" SerialNumber=\"" + signAuth[0].SerialNumber + "\" />"
                + "<AuthenticationCertificate Issuer=\"" + signAuth[1].Issuer + "\" SerialNumber=\"" + signAuth[1].SerialNumber + "\" /></Portal></PortalVZP></Settings>";
        }

        /// <summary>
        /// J003-07 through the crossroads' "Odeslat" and the VZP B2B wizard against StubServer's VzpB2bService: KDAVKA
        /// and FDAVKA go as two WS-Security signed odeslaniZprav; the book record takes the state and the message id of
        /// the stand-in's answer, whose signature verifies (and fails for a changed answer). The same submission id sent again is the portal's duplicate refusal (M4,
        /// ServerReturnedError); a wrong address gives the portal's HTML page instead of SOAP.
        /// </summary>
        [Fact]
        public void J003_07_SendSubmission_to_VZP_B2B_becomes_a_record_with_the_message_id()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // Both certificates are put into the current user's store, where the wizard looks them
            // up by the issuer and serial number named in the settings.
            var signer = TestCertificate.CreateInStore("J003-07 podpis " + Guid.NewGuid());
            var auth = TestCertificate.CreateInStore("J003-07 pristup " + Guid.NewGuid());
            using (System.Net.HttpListener server = StubServer.Program.Start(port))
            {
                IStarter starter = NewStarter();
                var settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
                settings.FromXml(VzpSettings(port, "111", signer, auth));
                starter.Settings = settings;
                // The time of day to the millisecond makes the submission id differ between runs,
                // so the first send is not already a duplicate.
                string id = "J7" + DateTime.Now.ToString("HHmmssfff");
                ISubmissionRequest request = Request(starter);
                request.SubmissionID = id;
                using (Drive(Press("Odeslat"), Press("Podepsat a odeslat >"), Press("Dokončit")))
                {
                    IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.VZP, request, null, 0);
                    Assert.Equal(SubmissionStateEnum.SentOK, record.State);
                    // The record's id is "B2B-K", then the request's submission id, then a dash
                    // and further text.
                    Assert.StartsWith("B2B-K" + id + "-", record.SubmissionID);

                    // the portal's signed answer kept in the record verifies; the same answer with another id does not
                    var answer = new ECommunication.VZP.PortalVZPResponse(record.ServerResponse).GetKDavkaSendingResponse();
                    string error;
                    Assert.True(answer.VerifySignature(true, out error), error);
                    byte[] raw = new byte[answer.RawDataLength];
                    answer.CopyRawDataToBuffer(raw, 0);
                    // The raw answer is changed in one place: the submission id gains a trailing
                    // "0". The result is then parsed again as a fresh response.
                    var changed = new ECommunication.VZP.B2BWSS2.Soap.odeslaniZpravSoapResponse(System.Text.Encoding.UTF8.GetBytes(
                        System.Text.Encoding.UTF8.GetString(raw).Replace(record.SubmissionID, record.SubmissionID + "0")));
                    // The altered answer still parses as a success, so only the signature check
                    // below can reveal the change.
                    Assert.True(changed.Success);
                    Assert.False(changed.VerifySignature(true, out error));
                }

                // A new request with the same submission id makes the second send a duplicate,
                // which StubServer refuses.
                request = Request(starter);
                request.SubmissionID = id;
                using (Drive(Press("Odeslat"), Press("Podepsat a odeslat >"), Press("Dokončit")))
                {
                    IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.VZP, request, null, 0);
                    Assert.Equal(SubmissionStateEnum.ServerReturnedError, record.State);
                    Assert.Contains("-4", new ECommunication.VZP.PortalVZPResponse(record.ServerResponse).ErrorText);
                }

                // settings is still the object given to the starter, so reloading its XML with the
                // path changed to "/vzpb2b/portal-" redirects the next send. That address answers
                // with an HTML page, reported as DocumentIsHtml.
                settings.FromXml(VzpSettings(port, "111", signer, auth).Replace("/vzpb2b/\"", "/vzpb2b/portal-\""));
                using (Drive(Press("Odeslat"), Press("Podepsat a odeslat >"), Press("Dokončit")))
                {
                    IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.VZP, Request(starter), null, 0);
                    Assert.Equal(SubmissionStateEnum.ServerReturnedError, record.State);
                    Assert.Equal("DocumentIsHtml", new ECommunication.VZP.PortalVZPResponse(record.ServerResponse).ErrorCode);
                }
            }
        }

        /// <summary>
        /// J003-18 (VZP) and J003-20: ShowConfiguration opens VZP's ConfigurationFrm through PortalWizzard; its
        /// "Aktivace protokolu SOAP" runs ActivationWizzardForm, which sends the signed nastaveniB2BUctu2 (switch to
        /// SOAP) to the stand-in and shows the request id it answered; OK keeps the insurer's B2B settings.
        /// </summary>
        [Fact]
        public void J003_18_20_VZP_ConfigurationFrm_activates_SOAP_on_the_B2B_account()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var signer = TestCertificate.CreateInStore("J003-20 podpis " + Guid.NewGuid());
            var auth = TestCertificate.CreateInStore("J003-20 pristup " + Guid.NewGuid());
            using (System.Net.HttpListener server = StubServer.Program.Start(port))
            {
                IStarter starter = NewStarter();
                var settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
                settings.FromXml(VzpSettings(port, "111", signer, auth));
                starter.Settings = settings;
                string answer = null;
                // Waits for a visible text box whose text begins with the answer prefix and keeps
                // that text, so the id can be checked after the window closes.
                Func<Form, bool> readId = form =>
                {
                    TextBox box = Find<TextBox>(form).FirstOrDefault(t => t.Visible && t.Text.StartsWith("B2B-nastaveniB2BUctu2-SOAP-"));
                    if (box == null)
                        return false;
                    answer = box.Text;
                    return true;
                };
                // readId sits between sending and finishing, so it reads the answer page before
                // "Dokončit" moves on. The final OK closes the configuration window.
                using (Drive(Press("Aktivace protokolu SOAP..."), Press("Podepsat a odeslat >"), readId, Press("Dokončit"), Press("OK")))
                    Assert.Equal(DialogResult.OK, starter.ShowConfiguration(PortalType.VZP, "111", 0));
                Assert.NotNull(answer);
                // After OK, the saved settings still name the local /vzpb2b/ address, so the
                // insurer's B2B entry survives activation.
                Assert.Contains("/vzpb2b/", settings.ToXml());
            }
        }

        /// <summary>
        /// J003-21 from VZP ConfigurationFrm: CertUpdateWizzardForm downloads the mailbox first (stand-in), then the
        /// new signing and access certificates (another subject: DifferentSubjectsWarningFrm asks) go in the
        /// nastaveniB2BUctu2 signed by the original certificate; the stand-in's answer becomes a book record
        /// (B2BCertificateRegistration) and, on OK, the insurer's settings take the new certificates.
        /// </summary>
        [Fact]
        public void J003_21_VZP_ConfigurationFrm_registers_new_B2B_certificates()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var signer = TestCertificate.CreateInStore("J003-21 podpis " + Guid.NewGuid());
            var auth = TestCertificate.CreateInStore("J003-21 pristup " + Guid.NewGuid());
            // The first pair is the one named in the settings and signs the request. The second
            // pair holds the certificates being registered.
            var newSigner = TestCertificate.CreateInStore("J003-21 novy podpis " + Guid.NewGuid());
            var newAuth = TestCertificate.CreateInStore("J003-21 novy pristup " + Guid.NewGuid());
            using (System.Net.HttpListener server = StubServer.Program.Start(port))
            {
                IStarter starter = NewStarter();
                // A unique user name shows that this run, and not an earlier one, added the person
                // that LoadHCPPeople lists at the end.
                string person = "J003-21 " + Guid.NewGuid();
                starter.ApplicationSettings.UserName = person;
                starter.ApplicationSettings.UserHcpCode = "12345678";
                var settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
                // Only the message download version changes, from 1 to 2, for this test.
                settings.FromXml(VzpSettings(port, "111", signer, auth).Replace("B2BMessageDownloadVersion=\"1\"", "B2BMessageDownloadVersion=\"2\""));
                starter.Settings = settings;
                string answer = null;
                // Waits for the visible request view, then sets both new certificates through
                // BeginInvoke, so the properties are assigned in the wizard's own message loop.
                Func<Form, bool> newCertificates = form =>
                {
                    var view = Find<UI.VZP.Update.CertUpdateWizzardRequestViewCtr>(form).FirstOrDefault(c => c.Visible);
                    if (view == null)
                        return false;
                    form.BeginInvoke((Action)(() =>
                    {
                        view.NewSigningCertificate = new VALVIVEX.Tools.Certificates.CertificateInfo(newSigner.Issuer, newSigner.SerialNumber);
                        view.NewAuthenticationCertificate = new VALVIVEX.Tools.Certificates.CertificateInfo(newAuth.Issuer, newAuth.SerialNumber);
                    }));
                    return true;
                };
                Func<Form, bool> readId = form =>
                {
                    TextBox box = Find<TextBox>(form).FirstOrDefault(t => t.Visible && t.Text.StartsWith("B2B-nastaveniB2BUctu2-lekar1-"));
                    if (box == null)
                        return false;
                    answer = box.Text;
                    return true;
                };
                // The mailbox download ("Stáhnout", "Dokončit") comes first, then the new
                // certificates are chosen. "Ano" answers the warning about the differing subjects,
                // and readId captures the answer before the wizard finishes.
                using (Drive(Press("Registrace nových certifikátů..."), Press("Stáhnout"), Press("Dokončit"), newCertificates,
                    Press("Podepsat a odeslat >"), Press("Ano"), readId, Press("Dokončit"), Press("OK")))
                    Assert.Equal(DialogResult.OK, starter.ShowConfiguration(PortalType.VZP, "111", 0));
                // The captured answer text contains both new serial numbers.
                Assert.Contains(newAuth.SerialNumber, answer);
                Assert.Contains(newSigner.SerialNumber, answer);
                // The registration records the current user as a person through the persistor of
                // the ApplicationSettings singleton.
                Assert.Contains(person, ApplicationSettings.Instance.BookOfSubmissionsPersistor.LoadHCPPeople());
                // On OK the insurer's settings take the new signing certificate's serial number.
                Assert.Contains("SerialNumber=\"" + newSigner.SerialNumber + "\"", settings.ToXml());
            }
        }

        /// <summary>
        /// Fills the first visible password box. Assigning through BeginInvoke sets the text inside
        /// the form's message loop, and the step is consumed at once.
        /// </summary>
        private static Func<Form, bool> TypePassword(string password)
        {
            return form =>
            {
                TextBox box = Find<TextBox>(form).FirstOrDefault(t => t.Visible && t.UseSystemPasswordChar);
                if (box == null)
                    return false;
                form.BeginInvoke((Action)(() => box.Text = password));
                return true;
            };
        }

        /// <summary>
        /// J003-09 through the crossroads' "Odeslat" and the PVZP wizard against StubServer's PvzpService: the
        /// portal reads the zip's .fak and answers code 0 with its submission id, which the book record keeps;
        /// a bad password is refused (401) and the wizard, interrupted, sends nothing; an invoice of another ICZ gets code 2 (ServerReturnedError).
        /// </summary>
        [Fact]
        public void J003_09_SendSubmission_to_PVZP_becomes_a_record_with_the_portals_answer()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // No insurer of Defaults.xml has PVZP as its portal: 111 is given PVZP defaults for this test.
            const System.Reflection.BindingFlags any = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;
            object defaults = typeof(ApplicationSettings).GetProperty("Defaults", any).GetValue(ApplicationSettings.Instance);
            object pvzp = defaults.GetType().GetProperty("PortalPVZP").GetValue(defaults);
            // Because ApplicationSettings is a singleton shared by tests, the PVZP entry for 111
            // is added only when it is not already there, which avoids deserializing it twice.
            if (pvzp.GetType().GetMethod("GetSpecificDefaults").Invoke(pvzp, new object[] { "111" }) == null)
                using (var xml = System.Xml.XmlReader.Create(new StringReader("<PortalPVZP AllowRememberPassword=\"true\"><hics><add Code=\"111\" URL=\"https://pvzp.example/\" ICO=\"00000001\" Name=\"Pojišťovna\" Street=\"Ulice 1\" ZipCode=\"11000\" City=\"Praha\" /></hics></PortalPVZP>")))
                {
                    // MoveToContent places the reader on the PortalPVZP element so that
                    // DeserializeElement starts at the element it reads.
                    xml.MoveToContent();
                    // ConfigurationElement.DeserializeElement reads the XML into the existing PVZP
                    // defaults object, adding the hics entry for 111.
                    typeof(System.Configuration.ConfigurationElement).GetMethod("DeserializeElement", any).Invoke(pvzp, new object[] { xml, false });
                }
            object common = defaults.GetType().GetProperty("Common").GetValue(defaults);
            object hic = common.GetType().GetMethod("GetSpecificDefaults").Invoke(common, new object[] { "111" });
            // DefaultPortal of insurer 111's common defaults decides which portal that insurer
            // uses. It is changed inside the try block below and set back in the finally block.
            System.Reflection.PropertyInfo defaultPortal = hic.GetType().GetProperty("DefaultPortal");
            using (System.Net.HttpListener server = StubServer.Program.Start(port))
            try
            {
                defaultPortal.SetValue(hic, "PVZP");
                IStarter starter = NewStarter();
                var settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
                settings.FromXml("<Settings><PortalPVZP><Portal Code=\"111\" URL=\"http://127.0.0.1:" + port + "/pvzp/\" HcpId=\"12345678\" User=\"lekar1\" /></PortalPVZP></Settings>");
                starter.Settings = settings;

                // A correct password lets the wizard send and finish, and the record becomes
                // SentOK.
                using (Drive(Press("Odeslat"), Press("Další"), TypePassword("Pvzp2026"), Press("Odeslat"), Press("Dokončit")))
                {
                    IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.PVZP, Request(starter), null, 0);
                    Assert.Equal(SubmissionStateEnum.SentOK, record.State);
                    Assert.StartsWith("12345678-2026110001-", record.SubmissionID);
                }

                // The lambda step waits for a visible label showing "401". Only then is "Přerušit"
                // pressed, so the interruption happens after the refusal.
                using (Drive(Press("Odeslat"), Press("Další"), TypePassword("spatne"), Press("Odeslat"),
                    form => Find<Label>(form).Any(l => l.Visible && l.Text.Contains("401")), Press("Přerušit")))
                {
                    IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.PVZP, Request(starter), null, 0);
                    // An interrupted send still returns a record, kept as ReadyToSend with
                    // SendingCancelledByUser in its protocol.
                    Assert.Equal(SubmissionStateEnum.ReadyToSend, record.State);
                    Assert.Contains("SendingCancelledByUser", record.Protocol);
                }

                // the portal refuses an invoice whose ICZ is not the one logged in (code 2)
                settings.FromXml("<Settings><PortalPVZP><Portal Code=\"111\" URL=\"http://127.0.0.1:" + port + "/pvzp/\" HcpId=\"87654321\" User=\"lekar1\" /></PortalPVZP></Settings>");
                using (Drive(Press("Odeslat"), Press("Další"), TypePassword("Pvzp2026"), Press("Odeslat"), Press("Dokončit")))
                {
                    IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.PVZP, Request(starter), null, 0);
                    Assert.Equal(SubmissionStateEnum.ServerReturnedError, record.State);
                }
            }
            finally
            {
                // Puts DefaultPortal back to "VZP" so later tests sharing the singleton do not
                // route insurer 111 to PVZP.
                defaultPortal.SetValue(hic, "VZP");
            }
        }
    }
}
