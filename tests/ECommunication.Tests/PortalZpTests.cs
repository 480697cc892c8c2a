/*
 * Tests that send submissions to PortalZP against the local StubServer, first directly through
 * BackgroundSender and CommunicationSession, then through the full wizard started by
 * Starter.SendSubmission, which StarterTests.Drive steers by pressing buttons. Submission builds a
 * billing request for insurer 205. Signer makes a fresh self-signed certificate with its key in
 * the CurrentUser My store, and the wizard tests point the settings at it by issuer and serial
 * number. SMS login codes are read from text the StubServer writes to the console, so console
 * output is redirected and always restored. Other tests cover cancelling against a listener that
 * never answers, the HTTPS trust prompt and downloading mailbox messages.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ECommunication.PortalZP;
using VALVIVEX.Tools.Helpers;
using Xunit;

namespace ECommunication.Tests
{
    /// <summary>
    /// J003-05: a submission sent to PortalZP (signed Komunikace or SMS ticket) against the stand-in; its
    /// answer is checked with the portal's signing certificate (portal_sign.pem).
    /// </summary>
    [Collection("ApplicationSettings")]
    public class PortalZpTests
    {
        /// <summary>
        /// The request is created by the Starter class. Its insurer code 205 matches the /205/ path
        /// the tests post to, and the batch content comes from the embedded KDAVKA81.txt resource.
        /// </summary>
        private static SubmissionRequest Submission()
        {
            IStarter starter = ComClassTests.Create<IStarter>("ECommunication.Starter");
            var r = (SubmissionRequest)starter.CreateEmptySubmissionRequest();
            r.SubmissionType = SubmissionTypeEnum.HealthCareBilling;
            r.HicCode = "205";
            r.HcpCode = "12345678";
            using (var s = new StreamReader(typeof(PortalZpTests).Assembly.GetManifestResourceStream("KDAVKA81.txt")))
                r.SetKdavkaContent(s.ReadToEnd(), true);
            return r;
        }

        /// <summary>The signer's certificate with its key, made now and taken from Mono's CurrentUser My store.</summary>
        internal static X509Certificate2 Signer()
        {
            // A new key is made on each call, so every call gives a different certificate; the
            // last check in the first test relies on this to get a certificate the portal did not
            // sign with.
            var key = StubServer.StandInKey.New();
            // Issuer and subject are the same, so the certificate is self-signed with its own key;
            // it is valid from one day before to one day after the current time.
            var builder = new Mono.Security.X509.X509CertificateBuilder(3)
            {
                SerialNumber = StubServer.StandInKey.Serial(), IssuerName = "CN=MUDr. Test", SubjectName = "CN=MUDr. Test",
                NotBefore = DateTime.UtcNow.AddDays(-1), NotAfter = DateTime.UtcNow.AddDays(1), SubjectPublicKey = key, Hash = "SHA256",
            };
            // Mono.Security's store keeps the key beside the certificate (X509Store.Add drops it under Mono)
            var made = new Mono.Security.X509.X509Certificate(builder.Sign(key)) { RSA = key };
            // Importing through Mono.Security's store keeps the private key with the certificate.
            Mono.Security.X509.X509StoreManager.CurrentUser.Personal.Import(made);
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadOnly);
                // Reading the certificate back through X509Store yields an X509Certificate2 that
                // carries the stored key. Indexing with [0] throws if the thumbprint is not found.
                return store.Certificates.Find(X509FindType.FindByThumbprint, new X509Certificate2(made.RawData).Thumbprint, false)[0];
            }
        }

        [Fact]
        public void J003_05_signed_or_SMS_submission_to_PortalZP_gets_a_signed_answer_with_id_and_protocol()
        {
            // Binding to port 0 lets the OS choose a free port; the listener is stopped again at
            // once so the StubServer can bind to it.
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string url = "http://127.0.0.1:" + port + "/portalzp/205/";
            // Disposing the server at the end of the block shuts it down.
            using (StubServer.Program.Start(port))
            {
                // the wizard's sending step: BackgroundSender posts on its thread, then fetches portal_sign.pem
                PortalZpRequest request = PortalZpRequest.FromSubmissionRequest(Submission());
                DigestAlgorithm digest = DigestAlgorithm.SHA256;
                // The digest is passed by ref, so Sign may change which algorithm is used.
                request.Sign(Signer(), ref digest, true, IntPtr.Zero);
                var sender = new ECommunication.UI.PortalZP.BackgroundSender();
                bool finished = false;
                sender.Finished += (s, e) => finished = true;
                sender.BeginSendRequest(request, url, "http://127.0.0.1:" + port + "/portalzp/portal_sign.pem");
                // Waits up to 1500 × 20 ms = 30 seconds. DoEvents lets queued Windows Forms
                // messages run on this thread while it waits.
                for (int i = 0; !finished && i < 1500; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.Null(sender.AsyncException);
                PortalZpResponse response = sender.Response;
                // PlainText is passed as the failure message, so a refused submission shows the
                // portal's reason.
                Assert.True(response.Success, response.PlainText);
                Assert.Matches("^[0-9]+$", response.SubmissionId);
                Assert.Contains("Soubor KDAVKA.205", response.PlainText);
                // The response is checked against the certificate downloaded from portal_sign.pem;
                // a mismatch throws CryptographicException, as the final check of this test shows.
                response.VerifySignature(sender.ResponseSignatureCertificate, true);

                var session = new CommunicationSession();

                // SMS login: the stand-in prints the code (the phone); the ticket goes into the request
                var console = new StringWriter();
                TextWriter stdout = Console.Out;
                // The StubServer reports the SMS code by writing to the console, so the output is
                // captured here and restored in finally.
                Console.SetOut(console);
                try
                {
                    PortalZpRequest smsRequest = new PortalZpRequest(PortalZpRequestPurpose.AUTORIZACE, "205");
                    smsRequest.SetSmsRequestParams("lekar1", "heslo");
                    Assert.True(session.SendRequestAndGetResponse(url, smsRequest).Success);
                }
                finally { Console.SetOut(stdout); }
                // The code is taken as the fifth space-separated word of that output, so this
                // depends on the exact wording of the StubServer's message.
                string code = console.ToString().Trim().Split(' ')[4];
                request = PortalZpRequest.FromSubmissionRequest(Submission());
                // The ticket carries the login and the code; the request is rebuilt from
                // Submission so that it goes without a signature.
                request.SetSmsAuthenticationTicket("lekar1", code);
                response = session.SendRequestAndGetResponse(url, request);
                Assert.True(response.Success, response.PlainText);
                Assert.Contains(response.SubmissionId, response.PlainText);

                // faults: a used or wrong SMS code is refused; an answer not signed by the portal fails the check
                request.SetSmsAuthenticationTicket("lekar1", code);
                // Sending again with the same code is refused with error code "2", so each code
                // works only once.
                response = session.SendRequestAndGetResponse(url, request);
                Assert.False(response.Success);
                Assert.Equal("2", response.ErrorCode);
                // A newly made Signer certificate is not the one that signed the answer, so
                // verification throws.
                Assert.Throws<CryptographicException>(() => response.VerifySignature(Signer(), true));
            }
        }

        /// <summary>
        /// J003-05: "Přerušit" while the portal holds the connection without answering ends the send as cancelled.
        /// </summary>
        [Fact]
        public void J003_05_a_send_waiting_on_a_silent_portal_is_cancelled()
        {
            // This listener accepts the connection but never replies, which leaves the send
            // waiting for an answer.
            var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)silent.LocalEndpoint).Port + "/portalzp/205/";
                PortalZpRequest request = PortalZpRequest.FromSubmissionRequest(Submission());
                DigestAlgorithm digest = DigestAlgorithm.SHA256;
                request.Sign(Signer(), ref digest, true, IntPtr.Zero);
                var sender = new ECommunication.UI.PortalZP.BackgroundSender();
                bool finished = false;
                sender.Finished += (s, e) => finished = true;
                sender.BeginSendRequest(request, url, url + "portal_sign.pem");
                // AcceptTcpClient blocks until the sender has connected, so Abort is called while
                // the request is actually in progress.
                using (silent.AcceptTcpClient())
                {
                    System.Threading.Thread.Sleep(500);
                    sender.Abort();
                    // There is no message pumping between Abort and these asserts, so Finished
                    // must be raised within Abort itself.
                    Assert.True(finished);
                    Assert.True(sender.CancelledByUserRequest);
                }
            }
            finally { silent.Stop(); }
        }

        /// <summary>
        /// J003-05 from Starter.SendSubmission: crossroads' "Odeslat", the PortalZP wizard signs with the
        /// settings' certificate and sends; the book record takes the stand-in's id and its signed answer.
        /// "Přerušit" sends nothing; the SMS login sends with the code the stand-in printed.
        /// </summary>
        [Fact]
        public void J003_05_SendSubmission_through_the_PortalZP_wizard_records_the_portals_answer()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string portal = "http://127.0.0.1:" + port + "/portalzp/";
            using (StubServer.Program.Start(port))
            {
                X509Certificate2 signer = Signer();
                IStarter starter = StarterTests.NewStarter();
                var settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
                // The portal entry names Signer's certificate by issuer and serial number; the
                // wizard signs with the matching certificate from the store.
                settings.FromXml("<Settings><PortalZP><Portal Code=\"205\" URL=\"" + portal + "205/\" ResponseSignatureCertificateURL=\"" + portal
                    + "portal_sign.pem\"><SigningCertificate Issuer=\"" + signer.Issuer + "\" SerialNumber=\"" + signer.SerialNumber + "\" /></Portal></PortalZP></Settings>");
                starter.Settings = settings;
                ISubmissionRequest request = StarterTests.Request(starter);
                request.HicCode = "205";
                // The presses go through the crossroads "Odeslat", then the signing page, then
                // "Dokončit"; SendSubmission blocks while the Drive sequence works through its
                // dialogs.
                using (StarterTests.Drive(StarterTests.Press("Odeslat"), StarterTests.Press("Podepsat a odeslat >"), StarterTests.Press("Dokončit")))
                {
                    ECommunication.BookOfSubmissions.IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.PortalZP, request, null, 0);
                    Assert.Equal(ECommunication.BookOfSubmissions.SubmissionStateEnum.SentOK, record.State);
                    Assert.Matches("^[0-9]+$", record.SubmissionID);
                    // ServerResponse holds raw bytes, decoded here with code page 28592 before its
                    // text is checked.
                    string answer = System.Text.Encoding.GetEncoding(28592).GetString(record.ServerResponse);
                    Assert.Contains("Soubor KDAVKA.205", answer);
                    // The answer names both batch files, KDAVKA and FDAVKA.
                    Assert.Contains("Soubor FDAVKA.205", answer);
                }

                // interrupted on the signing page: nothing is sent, the record stays ReadyToSend
                using (StarterTests.Drive(StarterTests.Press("Odeslat"), StarterTests.Press("Přerušit")))
                {
                    ECommunication.BookOfSubmissions.IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.PortalZP, request, null, 0);
                    Assert.Equal(ECommunication.BookOfSubmissions.SubmissionStateEnum.ReadyToSend, record.State);
                    // The cancellation is recorded in the protocol even though the state stays
                    // ReadyToSend.
                    Assert.Contains("SendingCancelledByUser", record.Protocol);
                }

                // SMS login: "Pošli SMS kód" makes the stand-in print the code (the phone); the code typed goes with the submission
                ECommunication.PortalZP.SmsAuthenticationTicketPersistor.DeleteAllTickets();
                settings.FromXml("<Settings><PortalZP AuthenticationType=\"SMS\" SmsAuthenticationLogin=\"lekar1\" SmsAuthenticationPassword=\"heslo\"><Portal Code=\"205\" URL=\""
                    + portal + "205/\" ResponseSignatureCertificateURL=\"" + portal + "portal_sign.pem\" /></PortalZP></Settings>");
                var phone = new StringWriter();
                TextWriter stdout = Console.Out;
                // The StubServer writes from its own thread while the typeCode step below reads
                // the captured text, so the writer is wrapped with TextWriter.Synchronized.
                Console.SetOut(TextWriter.Synchronized(phone));
                // Returns false until the code has been printed and a visible, editable text box
                // is on the form; only then does it type the code and return true.
                Func<System.Windows.Forms.Form, bool> typeCode = form =>
                {
                    string[] words = phone.ToString().Trim().Split(' ');
                    var box = StarterTests.Find<System.Windows.Forms.TextBox>(form).FirstOrDefault(t => t.Visible && !t.ReadOnly);
                    if (words.Length < 5 || box == null)
                        return false;
                    // BeginInvoke sets the text on the form's own UI thread.
                    form.BeginInvoke((Action)(() => box.Text = words[4]));
                    return true;
                };
                try
                {
                    using (StarterTests.Drive(StarterTests.Press("Odeslat"), StarterTests.Press("Pošli SMS kód"), typeCode, StarterTests.Press("Odeslat"), StarterTests.Press("Dokončit")))
                    {
                        ECommunication.BookOfSubmissions.IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.PortalZP, request, null, 0);
                        Assert.Equal(ECommunication.BookOfSubmissions.SubmissionStateEnum.SentOK, record.State);
                        Assert.Matches("^[0-9]+$", record.SubmissionID);
                    }
                }
                finally { Console.SetOut(stdout); }
            }
        }

        /// <summary>
        /// Fault: the portal's TLS certificate is trusted by no store (a self-signed stand-in port), so the send
        /// fails with a trust failure; HttpsCertificateResolverForm asks, "Yes" trusts that certificate's digest,
        /// the wizard resends and the record takes the portal's answer.
        /// </summary>
        [Fact]
        public void PortalZP_trust_failure_accepted_then_resent()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The HTTPS endpoint is addressed as localhost; its certificate is not trusted by any
            // store, which triggers the trust prompt.
            string portal = "https://localhost:" + port + "/portalzp/";
            using (StubServer.HttpsPort.Start(port, true))
            {
                X509Certificate2 signer = Signer();
                IStarter starter = StarterTests.NewStarter();
                var settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
                settings.FromXml("<Settings><PortalZP><Portal Code=\"205\" URL=\"" + portal + "205/\" ResponseSignatureCertificateURL=\"" + portal
                    + "portal_sign.pem\"><SigningCertificate Issuer=\"" + signer.Issuer + "\" SerialNumber=\"" + signer.SerialNumber + "\" /></Portal></PortalZP></Settings>");
                starter.Settings = settings;
                ISubmissionRequest request = StarterTests.Request(starter);
                request.HicCode = "205";
                bool asked = false;
                Func<System.Windows.Forms.Form, bool> accept = form =>
                {
                    // Only the form titled "Upozornění" on which "Yes" could be pressed counts as
                    // the trust prompt; any other form returns false.
                    if (form.Text != "Upozornění" || !StarterTests.Press("Yes")(form))
                        return false;
                    asked = true;
                    return true;
                };
                using (StarterTests.Drive(StarterTests.Press("Odeslat"), StarterTests.Press("Podepsat a odeslat >"), accept, StarterTests.Press("Dokončit")))
                {
                    ECommunication.BookOfSubmissions.IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.PortalZP, request, null, 0);
                    // asked shows that the prompt actually appeared before the resend succeeded.
                    Assert.True(asked);
                    Assert.Equal(ECommunication.BookOfSubmissions.SubmissionStateEnum.SentOK, record.State);
                    Assert.Matches("^[0-9]+$", record.SubmissionID);
                }
            }
        }

        /// <summary>
        /// J003-15 from the mailbox tab (Starter.ShowMailboxMessages): "Stáhnout zprávy z portálů ZP" runs
        /// MailboxCommunicatorWizzard; the first round learns the insurer's mailbox, the second its message
        /// (the protocol of a submission the stand-in accepted), which is saved to the persistor.
        /// The certificate is the settings' for 205; the other PortalZP insurers, without one, are left out.
        /// </summary>
        [Fact]
        public void J003_15_PortalZP_mailbox_messages_are_downloaded_and_saved()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string portal = "http://127.0.0.1:" + port + "/portalzp/";
            using (StubServer.Program.Start(port))
            {
                X509Certificate2 signer = Signer();
                PortalZpRequest request = PortalZpRequest.FromSubmissionRequest(Submission());
                DigestAlgorithm digest = DigestAlgorithm.SHA256;
                request.Sign(signer, ref digest, true, IntPtr.Zero);
                // This submission is sent directly first, so that the mailbox holds the acceptance
                // protocol for its id.
                string submissionId = new CommunicationSession().SendRequestAndGetResponse(portal + "205/", request).SubmissionId;

                IStarter starter = StarterTests.NewStarter();
                var settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
                settings.FromXml("<Settings><PortalZP><Portal Code=\"205\" URL=\"" + portal + "205/\" ResponseSignatureCertificateURL=\"" + portal
                    + "portal_sign.pem\"><SigningCertificate Issuer=\"" + signer.Issuer + "\" SerialNumber=\"" + signer.SerialNumber + "\" /></Portal></PortalZP></Settings>");
                starter.Settings = settings;
                // the other PortalZP insurers have no certificate: their requests are left out ("OK")
                using (StarterTests.Drive(StarterTests.Press("Stáhnout zprávy z portálů ZP"), StarterTests.Press("Odeslat"), StarterTests.Press("OK"),
                    StarterTests.Press("Stáhnout zprávy z portálů ZP"), StarterTests.Press("Odeslat"), StarterTests.Press("OK"), StarterTests.Close("MainFrm")))
                    starter.ShowMailboxMessages(0, null);

                var filter = new ECommunication.Mailboxes.MailboxMessageFilterObj { MailboxFilters = new ECommunication.Mailboxes.IMailboxFilter[] { new ECommunication.Mailboxes.MailboxFilterObj { HICCode = "205" } } };
                // Single throws if no message, or more than one, has the acceptance text for this
                // submission id.
                ECommunication.Mailboxes.IMailboxMessageRecord message = ApplicationSettings.Instance.MailboxMessagePersistor.LoadMessages(filter, null)
                    .Single(m => m.Text == "Protokol o přijetí podání " + submissionId);
                Assert.Equal("PODANI", message.MailboxID);
                Assert.Equal(submissionId, message.SubmissionID);

                // the mailbox tab's detail of the downloaded message: MailboxMessageDetailFrm with its text
                string shown = null;
                System.Func<System.Windows.Forms.Form, bool> readDetail = form =>
                {
                    if (form.GetType().Name != "MailboxMessageDetailFrm")
                        return false;
                    // The text of all visible labels is joined one per line, so both the
                    // attachment name and the message text can be searched.
                    shown = string.Join("\n", StarterTests.Find<System.Windows.Forms.Label>(form).Where(l => l.Visible).Select(l => l.Text));
                    // Closing through BeginInvoke lets this step return before the form goes away.
                    form.BeginInvoke((Action)form.Close);
                    return true;
                };
                using (StarterTests.Drive(StarterTests.Press("Detail zprávy"), readDetail, StarterTests.Close("MainFrm")))
                    starter.ShowMainForm(0, UI.InitTabEnum.MailboxMessagesTab, message.UniqueID);
                Assert.Contains("PROTOKOL.TXT", shown);   // the attachment link
                Assert.Contains("Protokol o přijetí podání " + submissionId, shown);
            }
        }
    }
}
