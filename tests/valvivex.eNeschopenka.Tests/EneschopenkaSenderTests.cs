/*
 * Runs the eneschopenka module the way the AIS host does, against StubServer over HTTPS. The
 * StandIns class fixture prepares the user's certificate stores and imports a self-signed signing
 * certificate through certmgr. It then starts StubServer on two free ports and reads the
 * thumbprint of the HTTPS certificate for the chosen port. Each test gets a freshly loaded and
 * initialized sender from Sender(), which trusts that thumbprint. Tests then call the module's
 * string or XML methods with request XML and the User() XML, and read the returned XML by XPath.
 * Because Globals is static, tests reset or restore the flags they change.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using HostServices;
using NETMSXML2;
using Newtonsoft.Json.Linq;
using raldezo;
using valvivex.eNeschopenka.UI.Forms.GridRecords;
using Xunit;

namespace valvivex.eNeschopenka.Tests
{
    /// <summary>
    /// Mono's CurrentUser CA and My stores (Init opens them with OpenExistingOnly), a keyed signing certificate in My,
    /// and StubServer with its HTTPS port (the VALVIVEX server route to ČSSZ) on free ports.
    /// </summary>
    public class StandIns : IDisposable
    {
        public readonly int HttpsPort = FreePort();
        public readonly Process Server;
        public readonly string ServerThumbprint;
        public readonly string SigningThumbprint;

        public StandIns()
        {
            // Raising the pool minimum lets queued work start at once instead of waiting for the
            // pool's gradual thread injection.
            System.Threading.ThreadPool.SetMinThreads(16, 16);
            // Opening each store for ReadWrite creates it when it does not exist yet, so later
            // opens with OpenExistingOnly succeed.
            foreach (StoreName name in new[] { StoreName.CertificateAuthority, StoreName.My })
                using (var store = new X509Store(name, StoreLocation.CurrentUser))
                    store.Open(OpenFlags.ReadWrite);

            var rsa = StubServer.StandInKey.New();
            // Issuer and subject are the same, and the certificate is signed with its own key; it
            // is valid from a day ago until a year from now.
            var builder = new Mono.Security.X509.X509CertificateBuilder(3)
            {
                SerialNumber = StubServer.StandInKey.Serial(),
                IssuerName = "CN=MUDr. Test Podepisující",
                SubjectName = "CN=MUDr. Test Podepisující",
                NotBefore = DateTime.UtcNow.AddDays(-1),
                NotAfter = DateTime.UtcNow.AddYears(1),
                SubjectPublicKey = rsa,
                Hash = "SHA256",
            };
            // The PKCS#12 bundle holds the certificate and its private key under the password
            // "test".
            var pkcs12 = new Mono.Security.X509.PKCS12 { Password = "test" };
            pkcs12.AddCertificate(new Mono.Security.X509.X509Certificate(builder.Sign(rsa)));
            pkcs12.AddPkcs8ShroudedKeyBag(rsa);
            // into My as a host installs it (Mono's certmgr: key pair persisted, certificate in the store)
            string p12 = Path.GetTempFileName() + ".p12", cer = Path.GetTempFileName() + ".cer";
            File.WriteAllBytes(p12, pkcs12.GetBytes());
            // The thumbprint is taken from the same bundle, so it matches what certmgr puts into
            // My.
            var signing = new X509Certificate2(pkcs12.GetBytes(), "test");
            File.WriteAllBytes(cer, signing.RawData);
            Run("certmgr", "-importKey -c -p test My \"" + p12 + "\"");
            Run("certmgr", "-add -c My \"" + cer + "\"");
            SigningThumbprint = signing.Thumbprint;

            // a process of its own, as the host meets it (the module waits on its own thread pool)
            string stub = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StubServer.exe");
            // The first argument is a second free port; HttpsPort is the one whose certificate and
            // URL the tests use.
            Server = Process.Start(new ProcessStartInfo("mono", "\"" + stub + "\" " + FreePort() + " " + HttpsPort)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            string line;
            while ((line = Server.StandardOutput.ReadLine()) != null && !line.Contains("https://"))
            {
            }
            if (line == null)
                throw new InvalidOperationException("StubServer did not start: " + Server.StandardError.ReadToEnd());
            // The thumbprint is read from the certificate file that the HTTPS listener keeps for
            // this port under the user's application data.
            ServerThumbprint = new X509Certificate2(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                ".mono", "httplistener", HttpsPort + ".cer")).Thumbprint;
        }

        private static void Run(string program, string arguments)
        {
            // Output is read to the end before waiting, so a full pipe cannot block certmgr.
            using (var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
        }

        private static int FreePort()
        {
            // Port 0 asks the system for a free loopback port, which is read back and released.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Server.Kill();   // the stand-in serves until it is ended
            Server.WaitForExit();
        }
    }

    /// <summary>
    /// The module "eneschopenka" as the AIS host loads it through raldezo's ModuleInitializer (map, version gates,
    /// InitializeDoc, Login, services), then its COM methods, against the stand-ins. The manifest carries the
    /// eneschopenka schema (version 4) and no product entry, so the date gate stays closed.
    /// </summary>
    public class EneschopenkaSenderTests : IClassFixture<StandIns>
    {
        private const string Manifest = "<aisDb><aisType>PCDOKTOR</aisType><aisUrl>cache://127.0.0.1/PCDOKTOR</aisUrl>"
            + "<schemas><schema name=\"eneschopenka\"><manifestEntry value=\"4\"/></schema></schemas></aisDb>";

        private readonly StandIns standIns;

        /// <summary>
        /// The host keeps its module object for the session: a collected sender clears the module's globals in its finalizer.
        /// </summary>
        private static readonly System.Collections.Generic.List<eNeschopenkaSender> loaded = new System.Collections.Generic.List<eNeschopenkaSender>();

        public EneschopenkaSenderTests(StandIns standIns)
        {
            this.standIns = standIns;
        }

        /// <summary>
        /// Each call reproduces one host start: load the module by name, create it by type name,
        /// initialize it with the manifest and the HTTPS port, log in when the version allows, and
        /// hand it the host services.
        /// </summary>
        private eNeschopenkaSender Sender()
        {
            // each host run loads the module afresh; its static mode flags start cleared
            Globals.BISmode = false;
            Globals.CsszOffline = false;
            var initializer = new ModuleInitializer("eneschopenka");
            Assembly assembly = Assembly.Load(ModuleInitializer.GetAssemblyName("eneschopenka"));
            var sender = (eNeschopenkaSender)Activator.CreateInstance(assembly.GetType(ModuleInitializer.GetTypeName("eneschopenka"), true));
            // Kept in the static list at once so that no earlier test's sender gets collected
            // while a later one runs.
            loaded.Add(sender);
            Version version = assembly.GetName().Version;
            Assert.True(initializer.IsInitPossible(version));
            var manifest = new XmlDocument();
            manifest.LoadXml(Manifest);
            sender.Initialize(initializer.GenerateInitializeElement(Guid.NewGuid().ToString(), manifest.DocumentElement, "PCDOKTOR",
                "cache://127.0.0.1/PCDOKTOR", "localhost", standIns.HttpsPort.ToString(), false, null, null, null));
            if (initializer.IsLoginPossible(version))
                sender.Login("7");
            initializer.InicializeModule(sender, new AlcatrazService(), new TokenService());
            sender.AutoShowExceptions = false;
            // StubServer's HTTPS certificate is self-signed, so its thumbprint is added to the
            // module's trusted list before any call.
            sender.CsszServerCertPolicy.AddTrustedCertThumbprint(standIns.ServerThumbprint);
            return sender;
        }

        /// <summary>
        /// The default ServerID is "-3"; tests pass "-2", "2" or "-1" for other routes, and extra
        /// elements go inside Uzivatel.
        /// </summary>
        private string User(string serverId = "-3", string extra = "")
        {
            // The signing certificate's thumbprint goes in as Hash, which ties requests to the
            // certificate imported by StandIns.
            return "<Uzivatel><SWNazev>AisHost</SWNazev><ServerID>" + serverId + "</ServerID><ShowWaitForm>0</ShowWaitForm>"
                + "<SignRequired>true</SignRequired><OsobniCertifikat><Hash>" + standIns.SigningThumbprint + "</Hash></OsobniCertifikat>"
                + "<PodpisUzivatele>MUDr. Jan Novák</PodpisUzivatele><PZS><Icpe>12345678</Icpe><Ico>12345678</Ico></PZS>" + extra + "</Uzivatel>";
        }

        private static string Rdpn1(string rc)
        {
            return "<PozadavekData><PodaniRdpn1><Pojistenec><RodneCislo>" + rc + "</RodneCislo><Prijmeni>Dvořák</Prijmeni><Jmeno>Petr</Jmeno></Pojistenec>"
                + "<Zamestnavatel><Nazev>Stavby s.r.o.</Nazev></Zamestnavatel></PodaniRdpn1></PozadavekData>";
        }

        private static XmlDocument Xml(string text)
        {
            var doc = new XmlDocument();
            doc.LoadXml(text);
            return doc;
        }

        /// <summary>Submits an RDPN1 for a birth number and gives the decision number the stand-in assigned.</summary>
        private string Submit(eNeschopenkaSender sender, string rc)
        {
            Assert.Equal(0, sender.PripravPodaniRdpn1Str(Rdpn1(rc), User(), out string returnXml));
            // Reads CisloRozhodnuti under whatever element is the first child of RawData.
            return Xml(returnXml).SelectSingleNode("Result/Output/RawData/*/OdpovedData/CisloRozhodnuti").InnerText;
        }

        [Fact]
        public void J005_01_StartsForTheHost()
        {
            var sender = Sender();
            Assert.Equal(7, sender.Core.AisUserId);
            Assert.Equal("https://localhost:" + standIns.HttpsPort + "/eneschopenka/", sender.Core.ServerUrl);
            // AisHandle with a zero handle and Dispose must both return without an error.
            sender.AisHandle(IntPtr.Zero);
            sender.Dispose();
        }

        [Fact]
        public void J005_01_CollectedOlderSenderLeavesTheLiveOne()
        {
            // the host loaded the module once before and let that object go
            var older = new System.Threading.Thread(() => new eNeschopenkaSender());
            older.Start();
            older.Join();
            var sender = Sender();
            // Forces the older sender's finalizer to run after the live one is initialized; the
            // call after it must still succeed.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Equal(0, sender.TestServiceStr("<PozadavekData/>", User(), out _));
        }

        [Fact]
        public void J005_02_VersionsAndErrorText()
        {
            var sender = Sender();
            Assert.Equal("0/2", sender.InfoModuleVersion()); // the date gate: no server module version
            Assert.Equal("1.14.0", sender.InfoXsdVersion());
            Assert.Equal("Neplatné IČPE.", sender.ErrorCodeToString(10353));
            // A code with no text of its own gets the generic unknown-error text.
            Assert.Equal("Neznamé číslo chyby.", sender.ErrorCodeToString(4));
        }

        [Fact]
        public void J005_03_TextForCp1250Host()
        {
            var sender = Sender();
            // The Cyrillic letter has no place in code page 1250 and becomes "?", while the Czech
            // letters survive.
            Assert.Equal("Žluťoučký kůň ?", sender.Utf8toWin("Žluťoučký kůň Ж"));
            // UTF-16 to 1250 and back to UTF-8 must give back the same text.
            Assert.Equal("Žluťoučký kůň", sender.WintoUtf8(sender.Utf16toWin("Žluťoučký kůň")));
        }

        [Fact]
        public void J005_04_Modes()
        {
            var sender = Sender();
            sender.SetCsszOffline(true);
            sender.SetValvivexOffline(true);
            sender.SetDefaultValvivexServerTimeout(5000);
            Assert.True(sender.GetCsszOffline());
            Assert.True(sender.GetValvivexOffline());
            Assert.Equal(5000, sender.GetDefaultValvivexServerTimeout());
            sender.SetSetBisMode();
            Assert.True(Globals.BISmode);
            // Valvivex offline and the timeout are not reset by Sender(), so the test puts them
            // back to false and 120000 for later tests.
            sender.SetValvivexOffline(false);
            sender.SetDefaultValvivexServerTimeout(120000);
        }

        [Fact]
        public void J005_05_ServerCertificatePolicy()
        {
            var sender = Sender();
            Assert.Equal(0, sender.TestServiceStr("<PozadavekData/>", User(), out _));
            // After one call, the policy remembers the certificate StubServer presented.
            Assert.Equal(standIns.ServerThumbprint, sender.CsszServerCertPolicy.LastServerCertificate.Thumbprint);
            Assert.Throws<ArgumentNullException>(() => sender.CsszServerCertPolicy.AddTrustedCertThumbprint(""));
        }

        [Fact]
        public void J005_07_SubmitsSignedAndOffline()
        {
            var sender = Sender();
            Assert.Equal(0, sender.PripravPodaniRdpn1Str(Rdpn1("8001010006"), User(), out string returnXml));
            XmlDocument result = Xml(returnXml);
            Assert.Equal("OK", result.SelectSingleNode("Result/CSSZ/AplikacniStatus/Status").InnerText);
            Assert.NotNull(result.SelectSingleNode("//*[local-name()='SignatureValue']"));
            Assert.StartsWith("E", result.SelectSingleNode("Result/Output/RawData/*/OdpovedData/CisloRozhodnuti").InnerText);

            // CsszOffline is static, but Sender() clears it, so the offline state does not reach
            // other tests.
            sender.SetCsszOffline(true);
            Assert.Equal(0, sender.PripravPodaniRdpn1Str(Rdpn1("8001010006"), User(), out returnXml));
            Assert.Equal("1", Xml(returnXml).SelectSingleNode("Result/VALVIVEX/OfflineMod").InnerText);
        }

        [Fact]
        public void J005_08_ValidatesAgainstTheSchemas()
        {
            var sender = Sender();
            sender.ValidatePodaniRdpn1Str(Rdpn1("8001010006"), User(), out string valid);
            // An eight-digit birth number fails the schema check.
            sender.ValidatePodaniRdpn1Str(Rdpn1("80010100"), User(), out string invalid);
            // A valid request gives an xsdValidation element with no children.
            Assert.Empty(Xml(valid).DocumentElement.ChildNodes);
            Assert.Equal("urn2:RodneCislo", Xml(invalid).SelectSingleNode("xsdValidation/XsdVerificationItem/NodeName").InnerText);
        }

        [Fact]
        public void J005_09_LooksUpInsuredPerson()
        {
            var sender = Sender();
            // Each test submits with its own birth number, so lookups on the shared StubServer
            // find only that test's case.
            Submit(sender, "8001010017");
            Assert.Equal(0, sender.VratAdresuPojistenceStr("<PozadavekData><RodneCislo>8001010017</RodneCislo></PozadavekData>", User(), out string returnXml));
            Assert.Equal("Dvořák", Xml(returnXml).SelectSingleNode("Result/Output/RawData/*/OdpovedData/Pojistenec/Prijmeni").InnerText);
        }

        [Fact]
        public void J005_10_FindsCases()
        {
            var sender = Sender();
            string cislo = Submit(sender, "8001010028");
            Assert.Equal(0, sender.VratPripadyDleRcStr("<PozadavekData><RodneCislo>8001010028</RodneCislo></PozadavekData>", User(), out string returnXml));
            Assert.Equal(cislo, Xml(returnXml).SelectSingleNode("Result/Output/RawData/*/OdpovedData/Pripad/CisloRozhodnuti").InnerText);
        }

        [Fact]
        public void J005_11_ReadsCaseSubmissions()
        {
            var sender = Sender();
            string cislo = Submit(sender, "8001010039");
            Assert.Equal(0, sender.VratPodaniPripaduStr("<PozadavekData><CisloRozhodnuti>" + cislo + "</CisloRozhodnuti></PozadavekData>", User(), out string returnXml));
            Assert.Equal("RDPN1", Xml(returnXml).SelectSingleNode("Result/Output/RawData/IkreDpnVratPodaniOdpoved/OdpovedData/PodaniDpn/TypPodani").InnerText);
        }

        [Fact]
        public void J005_12_AssemblesCaseForTheAis()
        {
            var sender = Sender();
            string cislo = Submit(sender, "8001010050");
            Assert.Equal(0, sender.PripravPodaniHolStr("<PozadavekData><PodaniHol><CisloRozhodnuti>" + cislo + "</CisloRozhodnuti><Pojistenec><RodneCislo>8001010050</RodneCislo>"
                + "</Pojistenec><PrevzetiDoPece><Datum>2026-12-11</Datum></PrevzetiDoPece></PodaniHol></PozadavekData>", User(), out _));
            // The default call returns the case detail, with the RDPN1 submission inside it.
            Assert.Equal(0, sender.SestavPripadStr(cislo, "12345678", User(), out string returnXml));
            XmlDocument pripad = Xml(returnXml);
            Assert.Equal("PripadPodani", pripad.SelectSingleNode("DetailPripadu/TypDetailu").InnerText);
            Assert.Equal("8001010050", pripad.SelectSingleNode("DetailPripadu/Podani/PodaniRdpn1/Pojistenec/RodneCislo").InnerText);

            // without the case detail: the case's submissions listed, each read by its IdPodani, in the order of their types
            Assert.Equal(0, sender.SestavPripadStr(cislo, "12345678", User(), out returnXml, false));
            pripad = Xml(returnXml);
            Assert.Equal("Podani", pripad.SelectSingleNode("DetailPripadu/TypDetailu").InnerText);
            Assert.Equal(new[] { "PodaniRdpn1", "PodaniHol" }, pripad.SelectNodes("DetailPripadu/Podani/*").Cast<XmlNode>().Select(n => n.Name));
        }

        [Fact]
        public void J005_13_TakesOverHospitalisedCase()
        {
            var sender = Sender();
            string hol = "<PozadavekData><PodaniHol><CisloRozhodnuti>E000000777</CisloRozhodnuti><Pojistenec><RodneCislo>8001010072</RodneCislo></Pojistenec>"
                + "<PrevzetiDoPece><Datum>2026-12-11</Datum></PrevzetiDoPece><ZmenaHospitalizace><DatumOd>2026-12-12</DatumOd></ZmenaHospitalizace></PodaniHol></PozadavekData>";
            // Takes over a case that was never submitted here; the reply carries protocol id 3 and
            // two unprocessed PodaniHol entries.
            Assert.Equal(0, sender.PrevezmiVratPripad(hol, User(), out string returnXml));
            XmlDocument result = Xml(returnXml);
            Assert.Equal("3", result.SelectSingleNode("Result/VALVIVEX/IdProtokolu").InnerText);
            Assert.Equal(2, result.SelectNodes("Result/Output/RawData/*/OdpovedData/NezpracovanaPodani/PodaniHol").Count);
        }

        [Fact]
        public void J005_14_ReadsAndConfirmsNotifications()
        {
            var sender = Sender();
            Submit(sender, "8001010083");
            Assert.Equal(0, sender.VratNotifikaceStr("<PozadavekData><RodneCislo>8001010083</RodneCislo></PozadavekData>", User(), out string list));
            string id = Xml(list).SelectSingleNode("Result/Output/RawData/*/OdpovedData/Notifikace/NotifikaceId").InnerText;
            // Confirms the notification id just read and expects exactly one confirmed
            // notification.
            Assert.Equal(0, sender.PotvrdNotifikaceStr("<PozadavekData><RodneCislo>8001010083</RodneCislo><NotifikaceId>" + id + "</NotifikaceId></PozadavekData>", User(), out string confirmed));
            Assert.Equal("1", Xml(confirmed).SelectSingleNode("Result/Output/RawData/*/OdpovedData/PocetPotvrzenych").InnerText);

            // BIS (ServerID -2): a notification the server holds is confirmed there
            string bisId = Guid.NewGuid().ToString();
            // Creates a notification directly on the server with a fresh GUID id so the BIS path
            // has one to confirm.
            using (var ws = new WsServices(sender.CsszServerCertPolicy))
                Assert.True(ws.ZalozNotifikaci(bisId, "12345678", "<Notifikace><NotifikaceId>" + bisId + "</NotifikaceId></Notifikace>"));
            // The Xml variant takes MSXML DOM documents and writes its result into the third one.
            var tam = new DOMDocument60Class();
            var user = new DOMDocument60Class();
            var bisConfirmed = new DOMDocument60Class();
            tam.loadXML("<PozadavekData><Icpe>12345678</Icpe><NotifikaceId>" + bisId + "</NotifikaceId></PozadavekData>");
            user.loadXML(User("-2"));
            Assert.Equal(0, sender.PotvrdNotifikaceXml(tam, user, bisConfirmed));
            Assert.Equal("OK", Xml(bisConfirmed.xml).SelectSingleNode("Result/CSSZ/Result/Status").InnerText);
            using (var ws = new WsServices(sender.CsszServerCertPolicy))
                Assert.Single(ws.DejNotifikace(bisId, "12345678", "A")["notifikace"]);
        }

        [Fact]
        public void J005_14_BisNotificationsByStrComeFromTheServer()
        {
            var sender = Sender();
            string bisId = Guid.NewGuid().ToString();
            using (var ws = new WsServices(sender.CsszServerCertPolicy))
                Assert.True(ws.ZalozNotifikaci(bisId, "87654321", "<Notifikace><NotifikaceId>" + bisId + "</NotifikaceId></Notifikace>"));
            // A different ICPE (87654321) keeps this test apart from the BIS notification of the
            // previous test.
            Assert.Equal(0, sender.VratNotifikaceStr("<PozadavekData><Icpe>87654321</Icpe></PozadavekData>", User("-2"), out string list));
            Assert.Equal(bisId, Xml(list).SelectSingleNode("Result/Output/RawData/OdpovedData/Notifikace/NotifikaceId").InnerText);
            Assert.Equal(0, sender.PotvrdNotifikaceStr("<PozadavekData><Icpe>87654321</Icpe><NotifikaceId>" + bisId + "</NotifikaceId></PozadavekData>", User("-2"), out string confirmed));
            Assert.Equal("OK", Xml(confirmed).SelectSingleNode("Result/CSSZ/Result/Status").InnerText);
            using (var ws = new WsServices(sender.CsszServerCertPolicy))
                Assert.Single(ws.DejNotifikace(bisId, "87654321", "A")["notifikace"]);
        }

        [Fact]
        public void J005_15_ManagesIcpe()
        {
            var sender = Sender();
            Assert.Equal(0, sender.VytvorIcpeStr("<PozadavekData/>", User(), out string created));
            string icpe = Xml(created).SelectSingleNode("Result/Output/RawData/*/OdpovedData/Icpe").InnerText;
            Assert.Equal(0, sender.ZneplatniIcpeStr("<PozadavekData><Icpe>" + icpe + "</Icpe></PozadavekData>", User(), out _));
            Assert.Equal(0, sender.VratIcpeStr("<PozadavekData/>", User(), out string listed));
            // The invalidated ICPE no longer appears among the listed ones.
            Assert.Null(Xml(listed).SelectSingleNode("Result/Output/RawData/*/OdpovedData/Icpe[.='" + icpe + "']"));
        }

        [Fact]
        public void J005_16_ChecksCsszIsReachable()
        {
            var sender = Sender();
            Assert.Equal(0, sender.TestServiceStr("<PozadavekData/>", User(), out string returnXml));
            Assert.Equal("Success", Xml(returnXml).SelectSingleNode("Result/CSSZ/HttpStatusCode").InnerText);
        }

        [Fact]
        public void J005_17_21_BookAndQueueStopAtTheGate()
        {
            var sender = Sender();
            sender.PocetNeodeslanychStr(out string pocty);
            // The counts of unsent submissions are expected to include a zero.
            Assert.Contains("0", pocty);
            Assert.True(sender.ZablokujPodani(1));
            // With the date gate closed, StartQueueStr leaves QueueRunning false; StopQueue is
            // still called to end in a stopped state.
            sender.StartQueueStr(5, User("-1"));
            Assert.False(Globals.QueueRunning);
            sender.StopQueue();
        }

        [Fact]
        public void J005_18_PrefilledPeriodSurvivesTheFirstShow()
        {
            using (var form = new System.Windows.Forms.Form())
            {
                var filtr = new valvivex.eNeschopenka.UI.Forms.CtnSeznamFiltr();
                form.Controls.Add(filtr);
                // The filter is filled before the form is shown, so the check below sees whether
                // the first show keeps the dates.
                filtr.Filtr(Xml("<filtr><datumod>2024-05-01</datumod><datumdo>2024-05-03</datumdo></filtr>"));
                form.Show();
                // The end-date picker is a private field and is read by reflection.
                var datumDo = (System.Windows.Forms.DateTimePicker)filtr.GetType().GetField("teDatumDo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(filtr);
                Assert.Equal(new DateTime(2024, 5, 3), datumDo.Value);
            }
        }

        [Fact]
        public void J005_19_HistoryHasItsDates()
        {
            var sender = Sender();
            using (var server = new WsConnectFaktory())
            {
                // Opens a protocol on the server, then reads it back by the idprotokol it
                // returned.
                JObject zalozen = server.callWebServiceValvivexServer("ZalozProtokol", new JObject { ["typpodani"] = "RDPN1" }, sender.CsszServerCertPolicy);
                JObject podani = server.callWebServiceValvivexServer("DejPodani", new JObject { ["idprotokol"] = zalozen["idprotokol"] }, sender.CsszServerCertPolicy);
                var zaznam = new HistorieGridRecord(podani["historie"][0]);
                // The first history entry carries today's date and the "Odesíláno" state.
                Assert.Equal(DateTime.Today, DateTime.Parse(zaznam.Datum).Date);
                Assert.Equal("Odesíláno", zaznam.Stav);
            }
        }

        [Theory]
        [InlineData("<SWNazev>AisHost</SWNazev>", "", "Uzivatel/SWNazev")]
        [InlineData("<Icpe>12345678</Icpe>", "", "Uzivatel/Icpe")]
        [InlineData("<ServerID>-3</ServerID>", "<ServerID>7</ServerID>", "Povolené hodnoty")]
        public void User_RefusesIncompleteUserXml(string element, string replacement, string message)
        {
            var sender = Sender();
            // Each case removes or changes one element of the user XML; the module answers 11003
            // and names the missing path or the allowed values.
            Assert.Equal(11003, sender.TestServiceStr("<PozadavekData/>", User().Replace(element, replacement), out string returnXml));
            Assert.Contains(message, returnXml);
        }

        [Fact]
        public void Bis_ServerId2IsSentAsProductionAndKeptLocally()
        {
            var sender = Sender();
            Assert.Equal(0, sender.PripravPodaniRdpn1Str(Rdpn1("8001010061"), User("2"), out string returnXml));
            XmlDocument result = Xml(returnXml);
            // ServerID 2 switches the static BIS mode on.
            Assert.True(Globals.BISmode);
            Assert.Equal("BIS", result.SelectSingleNode("Result/VALVIVEX/HttpStatus").InnerText);
            // The echoed input shows ServerID 1 where 2 was sent.
            Assert.Equal("1", result.SelectSingleNode("Result/Input/Body-raw/Uzivatel/ServerID").InnerText);
            // nothing reached ČSSZ
            Globals.BISmode = false;
            Assert.Equal(0, sender.VratPripadyDleRcStr("<PozadavekData><RodneCislo>8001010061</RodneCislo></PozadavekData>", User(), out string found));
            Assert.Equal("NENALEZEN_ZADNY_ZAZNAM", Xml(found).SelectSingleNode("Result/Output/RawData/*/AplikacniStatus/VysledekDetail/ChybaSubKod").InnerText);
        }

        [Fact]
        public void Chyba_ApplicationErrorOfCsszIsReported()
        {
            var sender = Sender();
            // This birth number makes StubServer answer with an application error.
            Assert.Equal(0, sender.VratAdresuPojistenceStr("<PozadavekData><RodneCislo>8001010007</RodneCislo></PozadavekData>", User(), out string returnXml));
            XmlDocument result = Xml(returnXml);
            // The call still returns 0; the error is reported only in the CSSZ status inside the
            // reply.
            Assert.Equal("CHYBA", result.SelectSingleNode("Result/CSSZ/AplikacniStatus/Status").InnerText);
            Assert.Equal("NEPLATNE_RC", result.SelectSingleNode("Result/CSSZ/AplikacniStatus/SubKod").InnerText);
        }
    }
}
