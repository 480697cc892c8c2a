using System;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Xunit;

namespace ECommunication.Tests
{
    /// <summary>
    /// J003-07 below the VZP wizard: the B2B v2 sending (odeslaniZprav) as the
    /// wizard's sending step does it, WS-Security signed, against the VzpB2bService stand-in (one at a time with the
    /// mailbox tests: the stand-in's message ids are counted across servers).
    /// </summary>
    [Collection("ApplicationSettings")]
    public class VzpB2bTests
    {
        private static readonly Assembly Ecom = typeof(ECommunication.Starter).Assembly;

        private static object New(string type, params object[] args)
        {
            return Activator.CreateInstance(Ecom.GetType(type, true), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        private static object Get(object o, string name)
        {
            return o.GetType().GetProperty(name).GetValue(o);
        }

        private static object Send(string url, X509Certificate2 signer, string payload)
        {
            object request = New("ECommunication.VZP.B2BWSS2.Soap.odeslaniZpravSoapRequest", url, "PrevzetiSouboruDavekZPB2B", Encoding.UTF8.GetBytes(payload));
            request.GetType().GetProperty("SigningCertificate").SetValue(request, signer);
            object session = New("ECommunication.VZP.CommunicationSession");
            byte[] answer = (byte[])session.GetType().GetMethod("Send").Invoke(session, new[] { request });
            return New("ECommunication.VZP.B2BWSS2.Soap.odeslaniZpravSoapResponse", answer);
        }

        [Fact]
        public void J003_07_B2B_v2_sending_is_signed_and_answered_with_the_message_id()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            X509Certificate2 signer = TestCertificate.Create("J003-07 " + Guid.NewGuid(), DateTime.Now.AddDays(-1), DateTime.Now.AddDays(30), true);
            string url = "http://127.0.0.1:" + port + "/vzpb2b/WSSOdeslaniZprav";
            const string kdavka = "<prevzetiSouboruDavekZdravPeceB2BPozadavek xmlns=\"http://xmlns.gemsystem.cz/PrevzetiSouboruDavekZdravPeceB2B\"><idZpravy>K2611A</idZpravy></prevzetiSouboruDavekZdravPeceB2BPozadavek>";
            using (System.Net.HttpListener server = StubServer.Program.Start(port))
            {
                object response = Send(url, signer, kdavka);
                Assert.True((bool)Get(response, "Success"), (string)Get(response, "ErrorMessage"));
                Assert.StartsWith("B2B-K2611A-", (string)Get(response, "MessageID"));

                // the portal refuses a payload without idZpravy (M2, data error)
                response = Send(url, signer, "<prevzetiSouboruDavekZdravPeceB2BPozadavek/>");
                Assert.False((bool)Get(response, "Success"));
                Assert.Contains("-2", (string)Get(response, "ErrorMessage"));

                // unsigned: SOAP fault from the WS-Security check
                response = Send(url, null, kdavka);
                Assert.Equal("DocumentIsSoapFaultResponse", Get(response, "State").ToString());
                Assert.False((bool)Get(response, "Success"));
                Assert.Contains("wsse:FailedCheck", (string)Get(response, "ErrorMessage"));

                // a wrong address: the portal's HTML page instead of SOAP
                response = Send("http://127.0.0.1:" + port + "/vzpb2b/index", signer, kdavka);
                Assert.Equal("DocumentIsHtml", Get(response, "State").ToString());
                Assert.False((bool)Get(response, "Success"));
            }
        }

        /// <summary>
        /// J003-07: the attachments of a submission whose KDAVKA is not sent again (already sent, or unticked) still go,
        /// each in its own PrevzetiSouboruDavekZPB2B message.
        /// </summary>
        [Fact]
        public void J003_07_attachments_go_without_the_KDAVKA()
        {
            var request = new ECommunication.VZP.PortalVZPRequest { MessageID = "J7P", HcpCode = "12345678", HicCode = "111", SendKDavka = false };
            var attachments = new ECommunication.BookOfSubmissions.BookOfSubmissionAttachments();
            attachments.AddAttachment("priloha.zip", new byte[] { 0x50, 0x4B, 0x05, 0x06 }, false, 1);
            request.SetAttachments(attachments);
            Assert.NotNull(request.CreateSoapMessage_prevzetiSouboruDavekZdravPeceB2BPozadavek_Attachment(request.Attachments[0], "U7", "http://127.0.0.1/vzpb2b/", 2));
        }
    }
}
