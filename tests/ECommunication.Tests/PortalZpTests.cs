using System;
using System.IO;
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
        private static X509Certificate2 Signer()
        {
            var key = new RSACryptoServiceProvider(2048);
            var builder = new Mono.Security.X509.X509CertificateBuilder(3)
            {
                SerialNumber = Guid.NewGuid().ToByteArray(), IssuerName = "CN=MUDr. Test", SubjectName = "CN=MUDr. Test",
                NotBefore = DateTime.UtcNow.AddDays(-1), NotAfter = DateTime.UtcNow.AddDays(1), SubjectPublicKey = key, Hash = "SHA256",
            };
            var pkcs12 = new Mono.Security.X509.PKCS12 { Password = "test" };
            pkcs12.AddCertificate(new Mono.Security.X509.X509Certificate(builder.Sign(key)));
            pkcs12.AddPkcs8ShroudedKeyBag(key);
            var made = new X509Certificate2(pkcs12.GetBytes(), "test", X509KeyStorageFlags.PersistKeySet);
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(made);
                return store.Certificates.Find(X509FindType.FindByThumbprint, made.Thumbprint, false)[0];
            }
        }

        [Fact]
        public void J003_05_signed_or_SMS_submission_to_PortalZP_gets_a_signed_answer_with_id_and_protocol()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string url = "http://127.0.0.1:" + port + "/portalzp/205/";
            using (StubServer.Program.Start(port))
            {
                // the wizard's sending step: BackgroundSender posts on its thread, then fetches portal_sign.pem
                PortalZpRequest request = PortalZpRequest.FromSubmissionRequest(Submission());
                DigestAlgorithm digest = DigestAlgorithm.SHA256;
                request.Sign(Signer(), ref digest, true, IntPtr.Zero);
                var sender = new ECommunication.UI.PortalZP.BackgroundSender();
                bool finished = false;
                sender.Finished += (s, e) => finished = true;
                sender.BeginSendRequest(request, url, "http://127.0.0.1:" + port + "/portalzp/portal_sign.pem");
                for (int i = 0; !finished && i < 1500; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.Null(sender.AsyncException);
                PortalZpResponse response = sender.Response;
                Assert.True(response.Success, response.PlainText);
                Assert.StartsWith("PZP-205-", response.SubmissionId);
                Assert.Contains("Soubor KDAVKA.205", response.PlainText);
                response.VerifySignature(sender.ResponseSignatureCertificate, true);

                var session = new CommunicationSession();

                // SMS login: the stand-in prints the code (the phone); the ticket goes into the request
                var console = new StringWriter();
                TextWriter stdout = Console.Out;
                Console.SetOut(console);
                try
                {
                    PortalZpRequest smsRequest = new PortalZpRequest(PortalZpRequestPurpose.AUTORIZACE, "205");
                    smsRequest.SetSmsRequestParams("lekar1", "heslo");
                    Assert.True(session.SendRequestAndGetResponse(url, smsRequest).Success);
                }
                finally { Console.SetOut(stdout); }
                string code = console.ToString().Trim().Split(' ')[4];
                request = PortalZpRequest.FromSubmissionRequest(Submission());
                request.SetSmsAuthenticationTicket("lekar1", code);
                response = session.SendRequestAndGetResponse(url, request);
                Assert.True(response.Success, response.PlainText);
                Assert.Contains(response.SubmissionId, response.PlainText);

                // faults: a used or wrong SMS code is refused; an answer not signed by the portal fails the check
                request.SetSmsAuthenticationTicket("lekar1", code);
                response = session.SendRequestAndGetResponse(url, request);
                Assert.False(response.Success);
                Assert.Equal("2", response.ErrorCode);
                Assert.Throws<CryptographicException>(() => response.VerifySignature(Signer(), true));
            }
        }
    }
}
