/*
 * Tests ComStarter by driving it in the same order as its host: constructor, Initialize with an
 * InitializeDoc, SetTokenService, then the COM methods. Each test calls Host to build a fresh
 * starter. Host can also start StubServer on a free loopback port chosen in the constructor, and
 * Dispose closes that server. When the server is not started, only calls that need no network
 * succeed, and the TestService call reports 404. A stub token service returns a different token
 * for the production and test flags, so the localStorage assertions show which flag ComStarter
 * passed.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using valvivex.interaction.Tools;
using valvivex.lib.Token;
using Xunit;

namespace valvivex.interaction.Tests
{
    /// <summary>
    /// Drives ComStarter as the AIS host does: ctor, Initialize(InitializeDoc), SetTokenService,
    /// then the COM methods, against StubServer's drug-interaction stand-in on a free port.
    /// </summary>
    public class ComStarterTests : IDisposable
    {
        /// <summary>
        /// Shared request with two medicaments, state code cs, AllowLio and a 5000 ms timeout;
        /// tests derive variants with string Replace, so the replaced fragments must stay literally
        /// in this text.
        /// </summary>
        private const string Input = "<Interakce><Medicament code=\"0012345\">PARALEN 500</Medicament><Medicament code=\"0098765\">WARFARIN 5MG</Medicament>"
            + "<StateCodes>cs</StateCodes><AllowLio>true</AllowLio><Timeout>5000</Timeout></Interakce>";

        /// <summary>
        /// Answers in the data/token XML shape, with the token depending only on productionServer,
        /// so a token read back from localStorage shows which flag was requested.
        /// </summary>
        private class TokenService : ITokenService
        {
            public string DejToken(bool productionServer) => "<response><data><token>" + (productionServer ? "t-ostry" : "t-test") + "</token></data></response>";

            public string VyzadejToken(bool productionServer) => DejToken(productionServer);
        }

        private readonly int port;
        private HttpListener server;

        /// <summary>
        /// Binding to port 0 lets the OS pick a free loopback port; the listener is stopped at once
        /// so StubServer or the expected links can use that number.
        /// </summary>
        public ComStarterTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
        }

        /// <summary>
        /// Closes the stub only if Host(true) started one; tests built with Host(false) leave
        /// server null.
        /// </summary>
        public void Dispose()
        {
            server?.Close();
        }

        /// <summary>
        /// Each call wraps the given elements under a new random AisDbid.
        /// </summary>
        private static XmlElement InitializeDoc(string inner)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<InitializeDoc><AisDbid>" + Guid.NewGuid() + "</AisDbid>" + inner + "</InitializeDoc>");
            return doc.DocumentElement;
        }

        /// <summary>
        /// With withServer false nothing listens on the port, so link-building tests show that no
        /// request is needed and TestService shows the failure path.
        /// </summary>
        private ComStarter Host(bool withServer)
        {
            if (withServer)
                server = StubServer.Program.Start(port);
            var starter = new ComStarter();
            starter.Initialize(InitializeDoc("<aisDb><aisType>PCDOKTOR</aisType><aisUrl>cache://127.0.0.1/AIS</aisUrl></aisDb><NetType>1</NetType>"
                + "<ServerName>127.0.0.1</ServerName><ServerPort>" + port + "</ServerPort>"));
            starter.SetTokenService(new TokenService());
            return starter;
        }

        [Fact]
        public void J004_01_SetUpForTheHost()
        {
            using (var starter = Host(false))
            {
                starter.Login("12");
                starter.SetAlcatrazService(null);

                // Initialize copies the aisType, ServerName and ServerPort elements of the
                // InitializeDoc into these static Globals.
                Assert.Equal("PCDOKTOR", Globals.HostProduct);
                Assert.Equal("127.0.0.1", Globals.VALVIVEXServer);
                Assert.Equal(port.ToString(), Globals.VALVIVEXPort);
                Assert.IsType<TokenService>(ComStarter.TokenService);
            }
        }

        [Fact]
        public void J004_02_HighestInteraction()
        {
            var starter = Host(true);
            var output = StreamConventor.FromString(null);

            // The medicament codes are swapped before the call, and the test expects the stub's
            // answer for this pair to report level 3.
            int status = starter.HighestInteractionXml(StreamConventor.FromString(Input.Replace("0012345", "0000001").Replace("0098765", "0000002")), output);

            Assert.Equal(200, status);
            Assert.Equal("3", new Xml(output).DocumentElement.SelectSingleNode("level").InnerText);
        }

        [Fact]
        public void J004_03_HighestInteractionAsync()
        {
            var starter = Host(true);
            var ticked = new ManualResetEventSlim();
            string tick = null;
            ((IObservable<string>)starter.MonitorSemaphoreStarted()).Subscribe(x => { tick = x; ticked.Set(); });

            starter.HighestInteractionAsyncStr(Input);

            // The 10 s bound turns a missing notification into a failure instead of a hang.
            Assert.True(ticked.Wait(TimeSpan.FromSeconds(10)));
            Assert.StartsWith("<Result", tick);
            // The picked-up result equals the one that was pushed, and a second pick-up returns
            // null because the result is handed out once.
            Assert.Equal(tick, starter.PickUpSemaforStr());
            Assert.Null(starter.PickUpSemaforStr());
        }

        [Fact]
        public void J004_04_LinkInteraction()
        {
            var starter = Host(false);

            string link = starter.LinkInteractionStr(Input, out string localStorage);

            // The link comes from ServerName and the port alone; no server is running here.
            Assert.Equal("http://127.0.0.1:" + port + "/di/", link);
            var storage = new Xml(localStorage);
            Assert.Equal("t-ostry", storage.SelectSingleValue("token"));
            Assert.Equal("true", storage.SelectSingleValue("allowLio"));
            // Spaces are removed so the check does not depend on how the drugs JSON is formatted.
            Assert.Contains("\"code\":\"0098765\"", storage.SelectSingleValue("drugs").Replace(" ", ""));
        }

        [Fact]
        public void J004_05_OneToManyBase64()
        {
            var starter = Host(false);

            string link = starter.OneToManyBase64Str(Input, out string localStorage);

            Assert.Equal("http://127.0.0.1:" + port + "/di/one-to-many-interactions", link);
            // The root's inner text is Base64 of UTF-8 XML, which is decoded before stateDrugCode
            // is read.
            string plain = Encoding.UTF8.GetString(Convert.FromBase64String(new Xml(localStorage).DocumentElement.InnerText));
            Assert.Equal("cs", new Xml(plain).SelectSingleValue("stateDrugCode"));

            // an empty state code still gives the link and the localStorage
            starter.OneToManyBase64Str(Input.Replace("<StateCodes>cs</StateCodes>", "<StateCodes/>"), out localStorage);
            plain = Encoding.UTF8.GetString(Convert.FromBase64String(new Xml(localStorage).DocumentElement.InnerText));
            Assert.Equal("", new Xml(plain).SelectSingleValue("stateDrugCode"));
        }

        [Fact]
        public void J004_06_TestService()
        {
            var starter = Host(true);

            int ret = starter.TestServiceStr("<Test><Timeout>5000</Timeout></Test>", out string xmlOutput);

            Assert.Equal(0, ret);
            Assert.StartsWith("<Result", xmlOutput);
        }

        [Fact]
        public void J004_07_PingService()
        {
            var starter = Host(true);

            Assert.Equal(0, starter.PingServiceStr("<Test />"));
        }

        [Fact]
        public void Initialize_WithoutAisType_ThrowsCzechMessage()
        {
            var starter = new ComStarter();

            var ex = Assert.Throws<ArgumentException>(() => starter.Initialize(InitializeDoc("<ServerName>127.0.0.1</ServerName>")));

            // StartsWith lets the message carry extra detail after the fixed sentence.
            Assert.StartsWith("Nelze použít inicializační dokument, neobsahuje element AisType.", ex.Message);
        }

        [Fact]
        public void ServerIdMinus2_LinksToDevWithInvokeAndTestToken()
        {
            var starter = Host(false);

            string link = starter.LinkInteractionStr(Input.Replace("</Interakce>", "<ServerID>-2</ServerID></Interakce>"), out string localStorage);

            // ServerID -2 switches the path to di-dev, adds Invoke=-2, and requests the
            // non-production token (t-test).
            Assert.Equal("http://127.0.0.1:" + port + "/di-dev/?Invoke=-2", link);
            Assert.Equal("t-test", new Xml(localStorage).SelectSingleValue("token"));
        }

        [Fact]
        public void TestService_WithoutServer_Reports404()
        {
            var starter = Host(false);

            // A 2000 ms timeout with no listener yields 404 and an empty output string.
            Assert.Equal(404, starter.TestServiceStr("<Test><Timeout>2000</Timeout></Test>", out string xmlOutput));
            Assert.Equal(string.Empty, xmlOutput);
        }

        [Fact]
        public void PickUpSemafor_HandsTheResultOutOnce()
        {
            var starter = Host(false);
            // Called first, as in the async test, before a result is set directly on
            // ObservableMonitor without any server.
            starter.MonitorSemaphoreStarted();
            starter.ObservableMonitor.SemaphoreLastXml = "<Result><level>3</level></Result>";

            Assert.Equal("<Result><level>3</level></Result>", StreamConventor.toString(starter.PickUpSemaforXml()));
            Assert.Null(starter.PickUpSemaforXml());
        }
    }
}
