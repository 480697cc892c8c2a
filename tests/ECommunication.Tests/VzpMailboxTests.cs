/*
 * Drives the main window through a WinForms timer whose ticks act on whichever form is in front,
 * so the modal dialogs opened by ShowMainForm can be operated while that call blocks the test.
 * Drive runs queued step functions in order, each retried until it reports that it acted; Press
 * and Close build such steps, and Find walks the control tree to reach buttons, grids and text
 * boxes. The download test sends signed batches to a local StubServer, points a starter's portal
 * settings at it, runs the downloader wizard through the UI, then checks the persistor and the
 * server's request log, first for v2 and then for v1. The detail test opens two stored messages
 * and records which response viewer and binary window they show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using ECommunication.Mailboxes;
using Xunit;

namespace ECommunication.Tests
{
    /// <summary>
    /// J003-16 and J003-17 from the main window's mailbox tab (Starter.ShowMainForm) under Xvfb, against
    /// StubServer's VZP B2B stand-in: its mailbox holds the answers of the batches sent to WSSOdeslaniZprav and WSSOdesliZpravu.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class VzpMailboxTests
    {
        /// <summary>Runs the steps on the form in front; after a minute every window is closed (the test then fails).</summary>
        private static Timer Drive(params Func<Form, bool>[] steps)
        {
            // Steps run strictly in order: only the head of the queue is tried, so a step for a
            // dialog cannot fire before the step that opens it has succeeded.
            var queue = new Queue<Func<Form, bool>>(steps);
            // Ticks arrive on the UI thread through the message loop that ShowMainForm and its
            // modal dialogs pump, so each step sees the live forms without cross-thread calls.
            var timer = new Timer { Interval = 150 };
            DateTime deadline = DateTime.Now.AddMinutes(1);
            timer.Tick += (s, e) =>
            {
                // The last visible entry of Application.OpenForms is taken as the front window,
                // the one opened most recently.
                Form front = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                // Once the minute is up, every window is closed so ShowMainForm returns and the
                // test's assertions fail instead of the run hanging.
                if (DateTime.Now > deadline)
                {
                    timer.Stop();
                    // Reverse closes the newest dialogs before the main form; the array copy is
                    // needed because closing changes OpenForms while it is being enumerated.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                        f.BeginInvoke((Action)f.Close);
                    return;
                }
                // A step that returns false (wrong form in front, button not there yet) stays
                // queued and is tried again on the next tick.
                if (front != null && queue.Count > 0 && queue.Peek()(front))
                    queue.Dequeue();
                // Stops the timer once every step has run; the caller's using also disposes it
                // after ShowMainForm returns.
                if (queue.Count == 0)
                    timer.Stop();
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Depth-first walk that yields every descendant of type T, each parent before its
        /// children, so the first match is the outermost one in control order.
        /// </summary>
        private static IEnumerable<T> Find<T>(Control control) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T inner in Find<T>(child))
                    yield return inner;
            }
        }

        private static Func<Form, bool> Press(string buttonText)
        {
            return form =>
            {
                // The ampersand is stripped so a caption with a mnemonic, such as "&Stáhnout",
                // matches "Stáhnout"; hidden or disabled buttons are skipped, so the step waits
                // until the button can really be pressed.
                Button button = Find<Button>(form).FirstOrDefault(b => b.Visible && b.Enabled && b.Text.Replace("&", "") == buttonText);
                if (button == null)
                    return false;
                // The click is deferred with BeginInvoke because it may open a modal dialog, which
                // would block inside this tick and stop later steps from running.
                form.BeginInvoke((Action)button.PerformClick);
                return true;
            };
        }

        /// <summary>
        /// Matches the front form by the simple name of its type; the optional check runs before
        /// the close so it can read the form's state into the test's variables.
        /// </summary>
        private static Func<Form, bool> Close(string formTypeName, Action<Form> check = null)
        {
            return form =>
            {
                if (form.GetType().Name != formTypeName)
                    return false;
                if (check != null)
                    check(form);
                form.BeginInvoke((Action)form.Close);
                return true;
            };
        }

        /// <summary>
        /// A certificate with its key in Mono's CurrentUser My store, where the picker finds it (imported by Mono.Security:
        /// X509Store.Add drops the key under Mono).
        /// </summary>
        private static X509Certificate2 StoreCertificate(string cn)
        {
            // Self-signed certificate (issuer equals subject) valid from one day before to one day
            // after now in UTC, signed with SHA-256 by the key it carries.
            var rsa = StubServer.StandInKey.New();
            var builder = new Mono.Security.X509.X509CertificateBuilder(3)
            {
                SerialNumber = StubServer.StandInKey.Serial(), IssuerName = "CN=" + cn, SubjectName = "CN=" + cn,
                NotBefore = DateTime.UtcNow.AddDays(-1), NotAfter = DateTime.UtcNow.AddDays(1), SubjectPublicKey = rsa, Hash = "SHA256",
            };
            var cert = new Mono.Security.X509.X509Certificate(builder.Sign(rsa)) { RSA = rsa };
            Mono.Security.X509.X509StoreManager.CurrentUser.Personal.Import(cert);
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadOnly);
                // Reads the certificate back through the framework store by thumbprint, so the
                // returned object is the store's entry with its key; indexing [0] throws if the
                // import did not land.
                return store.Certificates.Find(X509FindType.FindByThumbprint, new X509Certificate2(cert.RawData).Thumbprint, false)[0];
            }
        }

        /// <summary>
        /// Builds a starter with the sample persistor and one VZP portal, code 111, at the local
        /// server with mailboxes on, user U16 and the given download version.
        /// </summary>
        private static IStarter NewStarter(int port, X509Certificate2 cert, int version)
        {
            IStarter starter = ComClassTests.Create<IStarter>("ECommunication.Starter");
            starter.ApplicationSettings.CreatePersistorByName("ECommunication.SamplePersistor, ECommunication", null);
            var settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
            // Both certificates are named only by issuer and serial number, so the application has
            // to look them up in the store; this is why StoreCertificate imports into CurrentUser
            // My.
            string certInfo = "Issuer=\"" + cert.Issuer + "\" SerialNumber=\"" + cert.SerialNumber + "\"";
            settings.FromXml("<Settings><PortalVZP><Portal Code=\"111\" URL=\"http://127.0.0.1:" + port + "/vzpb2b/\" UseMailboxes=\"true\" UserId=\"U16\" B2BMessageDownloadVersion=\"" + version
                + "\"><SigningCertificate " + certInfo + " /><AuthenticationCertificate " + certInfo + " /></Portal></PortalVZP></Settings>");
            starter.Settings = settings;
            return starter;
        }

        /// <summary>A batch sent as the VZP wizard's sending step does (B2B v2 odeslaniZprav or v1 odesliZpravu, signed).</summary>
        private static void SendBatch(string url, X509Certificate2 signer, string idZpravy, int version = 2)
        {
            // The idZpravy in the payload is what the download test later expects as the
            // SubmissionID of the message saved for that batch.
            string payload = "<prevzetiSouboruDavekZdravPeceB2BPozadavek xmlns=\"http://xmlns.gemsystem.cz/PrevzetiSouboruDavekZdravPeceB2B\"><idZpravy>" + idZpravy + "</idZpravy></prevzetiSouboruDavekZdravPeceB2BPozadavek>";
            // Version 2 posts odeslaniZprav to WSSOdeslaniZprav; any other version posts v1
            // odesliZpravu to WSSOdesliZpravu with user U16, the same UserId the starter's
            // settings carry.
            ECommunication.VZP.SoapOutgoingMessage request = version == 2
                ? (ECommunication.VZP.SoapOutgoingMessage)new ECommunication.VZP.B2BWSS2.Soap.odeslaniZpravSoapRequest(url + "WSSOdeslaniZprav", "PrevzetiSouboruDavekZPB2B", Encoding.UTF8.GetBytes(payload))
                : new ECommunication.VZP.Soap.odesliZpravuSoapRequest(url + "WSSOdesliZpravu", "PrevzetiSouboruDavekZPB2B", "U16", Encoding.UTF8.GetBytes(payload));
            request.SigningCertificate = signer;
            byte[] answer = new ECommunication.VZP.CommunicationSession().Send(request);
            ECommunication.VZP.IPortalVzpSubmissionSoapResponse response = version == 2
                ? (ECommunication.VZP.IPortalVzpSubmissionSoapResponse)new ECommunication.VZP.B2BWSS2.Soap.odeslaniZpravSoapResponse(answer) : new ECommunication.VZP.Soap.odesliZpravuSoapResponse(answer);
            // A failed send stops the test here with the server's error text, before any download
            // is tried.
            Assert.True(response.Success, response.ErrorMessage);
        }

        private static int FreePort()
        {
            // Binding port 0 lets the system choose a free loopback port, which is released at
            // once so StubServer can listen on it.
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>
        /// J003-16: the mailbox tab's "Stáhnout zprávy z portálu VZP" opens MailboxDownloaderForm; "Stáhnout" downloads the
        /// portal's answers (v2: avizo pages of three, prijemZprav, potvrzeniZprav; v1: signed ziskejAvizo, ziskejZpravu,
        /// potvrzeniPrijetiZpravy) into the persistor with the batch's id as SubmissionID, confirmed (IsNew false).
        /// </summary>
        [Fact]
        public void J003_16_MailboxDownloaderForm_downloads_VZP_B2B_messages_v2_and_v1_into_the_persistor()
        {
            int port = FreePort();
            string url = "http://127.0.0.1:" + port + "/vzpb2b/";
            X509Certificate2 cert = StoreCertificate("J003-16 " + Guid.NewGuid());
            string[] batches = { "K16A01", "K16A02", "K16A03", "K16A04" };
            using (StubServer.Program.Start(port))
            {
                string ignored;
                // The server's request log is static and filled by every server and earlier test,
                // so it is emptied before this test's calls are logged.
                while (StubServer.VzpB2bMailboxService.Log.TryDequeue(out ignored)) { }
                // Four batches against avizo pages of three force the downloader through two
                // rounds.
                foreach (string id in batches)
                    SendBatch(url, cert, id);

                IStarter starter = NewStarter(port, cert, 2);
                starter.ApplicationSettings.UserName = "MUDr. Test";
                // Opens the downloader from the mailbox tab, downloads, finishes the wizard and
                // then closes the main window so ShowMainForm returns.
                using (Drive(Press("Stáhnout zprávy z portálu VZP"), Press("Stáhnout"), Press("Dokončit"), Close("MainFrm")))
                    starter.ShowMainForm(0, UI.InitTabEnum.MailboxMessagesTab, null);
                // The starter installed its sample persistor into the application-wide settings
                // instance, so the saved messages are read from there.
                IMailboxMessagePersistor persistor = ApplicationSettings.Instance.MailboxMessagePersistor;
                foreach (string id in batches)
                {
                    IMailboxMessageRecord[] saved = persistor.LoadMessages(new MailboxMessageFilterObj { SubmissionID = id });
                    Assert.Single(saved);
                    Assert.Equal("111", saved[0].HICCode);
                    Assert.Equal("PrevzetiSouboruDavekZPB2B", saved[0].Text);
                    Assert.False(saved[0].IsNew);
                    Assert.Equal("MUDr. Test", saved[0].Creator);   // the AIS user who downloads, not the portal login
                }
                // The logged message ids depend on how many messages the server numbered before,
                // so they are normalised before comparing.
                string[] got = StubServer.VzpB2bMailboxService.Log.ToArray();
                // Every number is shifted so the first id of the first WSSPrijemZprav line becomes
                // 1001; e.g. got[1] "WSSPrijemZprav 57 58 59" maps 57, 58, 59 and a later 60 to
                // 1001 to 1004: one page of three received and confirmed, then the fourth.
                Assert.Equal(new[] { "WSSAvizo", "WSSPrijemZprav 1001 1002 1003", "WSSPotvrzeniZprav 1001 1002 1003", "WSSAvizo", "WSSPrijemZprav 1004", "WSSPotvrzeniZprav 1004" },
                    got.Select(l => System.Text.RegularExpressions.Regex.Replace(l, @"\d+", m => (int.Parse(m.Value) - int.Parse(got[1].Split(' ')[1]) + 1001).ToString())).ToArray());

                // v1: a batch sent by odesliZpravu, downloaded through the signed interface
                SendBatch(url, cert, "K16B01", 1);
                // A fresh starter with download version 1; the v2 messages already saved stay in
                // the same persistor.
                starter = NewStarter(port, cert, 1);
                using (Drive(Press("Stáhnout zprávy z portálu VZP"), Press("Stáhnout"), Press("Dokončit"), Close("MainFrm")))
                    starter.ShowMainForm(0, UI.InitTabEnum.MailboxMessagesTab, null);
                IMailboxMessageRecord[] v1 = ApplicationSettings.Instance.MailboxMessagePersistor.LoadMessages(new MailboxMessageFilterObj { SubmissionID = "K16B01" });
                Assert.Single(v1);
                Assert.False(v1[0].IsNew);
                // The log is not emptied again, so only the presence of the v1 confirmation call
                // is checked, not the exact sequence.
                Assert.Contains(StubServer.VzpB2bMailboxService.Log, l => l.StartsWith("WSSPotvrzeniPrijetiZpravy "));
            }
        }

        /// <summary>
        /// J003-17: "Detail zprávy" on a VZP message opens MailboxMessageVZPDetailFrm, whose MailboxMessageViewer picks the
        /// code list viewer for a PredaniZpravyCSCB2B message (v1 envelope); its data cell opens RawBinaryForm with the bytes.
        /// A v2 message (zprava, PrevzetiSouboruDavekZPB2B) shows the batch answer viewer.
        /// </summary>
        [Fact]
        public void J003_17_VZP_message_detail_shows_the_response_viewer_and_its_binary_data()
        {
            // Starts with the sample persistor and empty portal settings; the two runs below
            // differ only in the last argument of ShowMainForm, and the assertions show which
            // viewer each one yields.
            IStarter starter = ComClassTests.Create<IStarter>("ECommunication.Starter");
            starter.ApplicationSettings.CreatePersistorByName("ECommunication.SamplePersistor, ECommunication", null);
            starter.Settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
            // Filled in by the steps while the forms are open and asserted only after ShowMainForm
            // returns.
            string viewer = null, binary = null, caption = null;
            Func<Form, bool> openData = form =>
            {
                if (form.GetType().Name != "MailboxMessageVZPDetailFrm")
                    return false;
                // The shown viewer is taken as the first visible control whose type name ends with
                // ResponseViewer.
                Control shown = Find<Control>(form).First(c => c.Visible && c.GetType().Name.EndsWith("ResponseViewer"));
                viewer = shown.GetType().Name;
                DataGridView grid = Find<DataGridView>(shown).First();
                int column = grid.Columns["data"].Index;
                // OnCellContentClick is protected, so it is invoked by reflection on row 0 of the
                // data column to act as a click on that cell; BeginInvoke defers it because it
                // opens RawBinaryForm modally.
                form.BeginInvoke((Action)(() => typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, 0) })));
                return true;
            };
            // Steps: press the detail button, click the data cell, record RawBinaryForm's caption
            // and the text of all its text boxes, then close it, the detail form and the main
            // window.
            using (Drive(Press("Detail zprávy"), openData,
                Close("RawBinaryForm", f => { caption = f.Text; binary = string.Join("\n", Find<TextBoxBase>(f).Select(t => t.Text)); }),
                Close("MailboxMessageVZPDetailFrm"), Close("MainFrm")))
                starter.ShowMainForm(0, UI.InitTabEnum.MailboxMessagesTab, "0acded26c4be4bcb9803b9327a85a856");
            Assert.Equal("PredaniZpravyCSCB2BResponseViewer", viewer);
            Assert.NotNull(caption);
            Assert.Contains("50 4B 03 04", binary.ToUpperInvariant());   // the code list's data: a zip ("PK\x03\x04")

            // The second message's detail only has its viewer recorded while the detail form is
            // closed; no data cell is opened.
            using (Drive(Press("Detail zprávy"), Close("MailboxMessageVZPDetailFrm", f => viewer = Find<Control>(f).First(c => c.Visible && c.GetType().Name.EndsWith("ResponseViewer")).GetType().Name), Close("MainFrm")))
                starter.ShowMainForm(0, UI.InitTabEnum.MailboxMessagesTab, "59B6280CEA694B1080E545598A3F4478");
            Assert.Equal("KDavkaResponseViewer", viewer);
        }
    }
}
