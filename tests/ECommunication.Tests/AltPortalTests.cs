using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace ECommunication.Tests
{
    /// <summary>
    /// J003-08: a VZP submission with UseAlternativePortal goes through the alternative portal's wizard
    /// (signed Komunikace) to the stand-in; the book record takes its id and signed answer.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class AltPortalTests
    {
        [Fact]
        public void J003_08_SendSubmission_through_the_alternative_portal_records_the_portals_answer()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string portal = "http://127.0.0.1:" + port + "/vzpalt/";
            using (StubServer.Program.Start(port))
            {
                X509Certificate2 signer = PortalZpTests.Signer();
                IStarter starter = StarterTests.NewStarter();
                var settings = ComClassTests.Create<IPortalSettings>("ECommunication.PortalSettings");
                // The signer's issuer and serial number select the certificate that signs the
                // Komunikace.
                settings.FromXml("<Settings><PortalVZP><Portal Code=\"111\" UseAlternativePortal=\"true\" AlternativePortalURL=\"" + portal
                    + "111/\" AlternativePortalResponseSignatureCertificateURL=\"" + portal + "portal_sign.pem\"><SigningCertificate Issuer=\""
                    + signer.Issuer + "\" SerialNumber=\"" + signer.SerialNumber + "\" /></Portal></PortalVZP></Settings>");
                starter.Settings = settings;
                ISubmissionRequest request = StarterTests.Request(starter);
                string label = null;
                // Drive answers the wizard's forms in order: send, sign and send, then on the
                // answer page the texts of all its labels are joined with "|" before Dokončit
                // closes it. SendSubmission is called inside this using block.
                using (StarterTests.Drive(StarterTests.Press("Odeslat"), StarterTests.Press("Podepsat a odeslat >"), form =>
                    {
                        // the answer page shows the signature checked with the portal's certificate
                        label = string.Join("|", System.Linq.Enumerable.Select(StarterTests.Find<System.Windows.Forms.Label>(form), l => l.Text));
                        return StarterTests.Press("Dokončit")(form);
                    }))
                {
                    ECommunication.BookOfSubmissions.IBookOfSubmissionsRecord record = starter.SendSubmission(PortalType.VZP, request, null, 0);
                    Assert.Equal(ECommunication.BookOfSubmissions.SubmissionStateEnum.SentOK, record.State);
                    Assert.StartsWith("VZPA-111-", record.SubmissionID);
                    // ServerResponse holds the portal's answer as UTF-8 bytes, which must name the
                    // KDAVKA file sent for code 111.
                    string answer = System.Text.Encoding.UTF8.GetString(record.ServerResponse);
                    Assert.Contains("Soubor KDAVKA.111", answer);
                    Assert.Contains("Podpis odpovědi je platný", label);
                    // the book's answer view reads it as the alternative portal's answer (not a B2B SOAP message)
                    Assert.Contains("Soubor KDAVKA.111", ECommunication.UI.BookOfSubmissions.ServerResponsePrintHelper.GetHtml(PortalType.VZP, record.ServerResponse));
                }
            }
        }
    }
}
