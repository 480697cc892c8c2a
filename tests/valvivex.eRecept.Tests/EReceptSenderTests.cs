/*
 * Runs the EReceptSender jobs end to end. Each test builds request and user XML as strings and
 * loads them into MSXML DOMDocument60 objects. It passes them, with an empty result document, to a
 * sender method, then reparses the result with System.Xml and checks it by XPath. The SuklFixture
 * is shared by the whole class, while each test gets its own sender loaded on SuklFixture.Port and
 * disposed afterwards. The fault tests cover server error codes, a missing user element, a reply
 * whose message ID does not match, and a signed request altered after signing.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading;
using System.Xml;
using NETMSXML2;
using VALVIVEX.Tools.Exceptions;
using Xunit;

namespace valvivex.eRecept.Tests
{
    /// <summary>
    /// The jobs of module "erecept", loaded as the AIS host loads it and called with MSXML documents as the host does,
    /// against StubServer's SÚKL stand-ins (ServerID -3, through the server localhost:18549).
    /// </summary>
    public class EReceptSenderTests : IClassFixture<SuklFixture>, IDisposable
    {
        /// <summary>
        /// Shared fixture; its Lekar hash is the certificate used in every user document and
        /// certificate test, and Ssl2 is used for the certificate renewal test.
        /// </summary>
        private readonly SuklFixture f;
        private readonly EReceptSender sender;
        /// <summary>
        /// Random 9-digit number in 100000000..999999998 (Next excludes its upper bound) with "0"
        /// appended, e.g. 123456789 gives "1234567890". xUnit builds a new instance per test, so
        /// each test queries patient records under its own number and finds only what it created
        /// itself.
        /// </summary>
        private readonly string rc = new Random().Next(100000000, 999999999) + "0";

        public EReceptSenderTests(SuklFixture f)
        {
            this.f = f;
            // A fresh sender per test, so state left by one job cannot leak into the next test.
            sender = SuklFixture.Load(SuklFixture.Port);
        }

        /// <summary>
        /// xUnit calls this after every test; in J011_01 it runs a second time on a sender the test
        /// has already disposed.
        /// </summary>
        public void Dispose() => sender.Dispose();

        /// <summary>
        /// Builds the user document with both certificate hashes set to f.Lekar. The omit parameter
        /// names an element whose exact content "lekar1" is cut out together with its tags:
        /// User("IDLekare") drops "&lt;IDLekare&gt;lekar1&lt;/IDLekare&gt;". The default "-"
        /// matches nothing and leaves the document whole.
        /// </summary>
        private string User(string omit = "-") =>
            ("<Uzivatel><SWNazev>PCDOKTOR</SWNazev><ServerID>-3</ServerID><IDLekare>lekar1</IDLekare><HesloLekare>Heslo123</HesloLekare>"
            + "<SSLCertifikat><Hash>" + f.Lekar + "</Hash></SSLCertifikat><OsobniCertifikat><Hash>" + f.Lekar + "</Hash></OsobniCertifikat></Uzivatel>")
            .Replace("<" + omit + ">lekar1</" + omit + ">", "");

        /// <summary>
        /// The prescription carries this test's rc as the patient and the medicine code kod. The
        /// WARFARIN name is what the HTML list test looks for.
        /// </summary>
        private string Predpis(string kod = "0000001") =>
            "<Doklad><Pristupujici><Pracoviste>12345678</Pracoviste></Pristupujici><Predpis><Pacient><Jmeno>Karel Dvořák</Jmeno><RodneCislo>" + rc
            + "</RodneCislo></Pacient><Lecivo><Kod>" + kod + "</Kod><Nazev>WARFARIN</Nazev><Mnozstvi>1</Mnozstvi></Lecivo></Predpis></Doklad>";

        /// <summary>
        /// Refers to an existing prescription only by its ID, as read and cancel jobs expect.
        /// </summary>
        private static string Identifikator(string id) =>
            "<Doklad><Pristupujici><Pracoviste>12345678</Pracoviste></Pristupujici><Identifikator><ID_Dokladu>" + id + "</ID_Dokladu></Identifikator></Doklad>";

        private string Pacient => "<Doklad><Pacient><RodneCislo>" + rc + "</RodneCislo></Pacient></Doklad>";

        /// <summary>
        /// vlozit is spliced in ahead of Pacient, so a caller can add elements at the start of the
        /// document. The batch AB1234 is what the vaccination tests read back.
        /// </summary>
        private string Ockovani(string vlozit = "") =>
            "<Doklad>" + vlozit + "<Pacient><RodneCislo>" + rc + "</RodneCislo></Pacient><Ockovani><Vakcina>0250753</Vakcina><Sarze>AB1234</Sarze><Davka>1</Davka></Ockovani></Doklad>";

        /// <summary>
        /// The assertion makes malformed test XML fail here, instead of surfacing later as an error
        /// inside the sender.
        /// </summary>
        private static DOMDocument60Class Doc(string xml)
        {
            var doc = new DOMDocument60Class();
            Assert.True(doc.loadXML(xml));
            return doc;
        }

        private static XmlDocument Xml(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>
        /// Most jobs take (document, user, result) as IStreams, which is why DOMDocument60Class
        /// objects are passed for all three. A null user falls back to the complete User(). The
        /// result is read back through its xml text so it can be queried with System.Xml.
        /// </summary>
        private XmlDocument Call(Action<IStream, IStream, IStream> method, string doklad, string user = null)
        {
            var ret = new DOMDocument60Class();
            method(Doc(doklad), Doc(user ?? User()), ret);
            return Xml(ret.xml);
        }

        /// <summary>
        /// Returns null when the XPath matches nothing, so Assert.NotNull on it checks that an
        /// element exists.
        /// </summary>
        private static string Text(XmlDocument doc, string xpath) => doc.SelectSingleNode(xpath)?.InnerText;

        /// <summary>
        /// Issues a prescription for this test's patient and returns its new ID, or null if the
        /// answer has none.
        /// </summary>
        private string Zalozit() => Text(Call(sender.ZalozitPredpis, Predpis()), "//ZalozeniPredpisuOdpoved/Doklad/ID_Dokladu");

        [Fact]
        public void J011_01_SetUpForTheHost()
        {
            // Loading set the server name, port and AIS user id, and the last assertion shows that
            // Dispose clears core.
            Assert.Equal("localhost", sender.core.ServerName);
            Assert.Equal(SuklFixture.Port.ToString(), sender.core.ServerPort);
            Assert.Equal(7, sender.core.AisUserId);
            sender.SetAlcatrazService(null);
            sender.Dispose();
            Assert.Null(sender.core);
        }

        [Fact]
        public void J011_02_PingAnswersTheMessageSent()
        {
            // Both ping jobs take only the user document and the result.
            foreach (Action<IStream, IStream> ping in new Action<IStream, IStream>[] { sender.AppPing, sender.AppPingZEP })
            {
                var ret = new DOMDocument60Class();
                ping(Doc(User()), ret);
                XmlDocument r = Xml(ret.xml);
                // local-name() finds ID_Zpravy whatever namespace it carries inside Input.
                Assert.NotNull(Text(r, "//Input//*[local-name()='ID_Zpravy']"));
                // The ID of the message sent must come back as ID_Podani in the response, so the
                // result holds both sides of the exchange.
                Assert.Equal(Text(r, "//Input//*[local-name()='ID_Zpravy']"), Text(r, "//Response//ID_Podani"));
            }
        }

        [Fact]
        public void J011_03_IssueAndChangeAPrescription()
        {
            string id = Zalozit();
            Assert.NotNull(id);
            // The change request carries only the ID and the changed quantity; the answer must
            // report the new quantity 2.
            XmlDocument r = Call(sender.ZmenitPredpis, "<Doklad><Identifikator><ID_Dokladu>" + id + "</ID_Dokladu></Identifikator><Predpis><Lecivo><Mnozstvi>2</Mnozstvi></Lecivo></Predpis></Doklad>");
            Assert.Equal("2", Text(r, "//ZmenaPredpisuOdpoved/Doklad//Mnozstvi"));
        }

        [Fact]
        public void J011_04_ReadCancelAndReadTheCancelledOne()
        {
            string id = Zalozit();
            // A successful read of a live prescription is placed under Result/Success/Recept.
            Assert.Equal(id, Text(Call(sender.NacistPredpis, Identifikator(id)), "/Result/Success/Recept/Response/NacteniPredpisuOdpoved/Doklad/ID_Dokladu"));
            Assert.NotNull(Text(Call(sender.ZrusitPredpis, Identifikator(id)), "//ZruseniPredpisuOdpoved/Doklad/DatumZruseni"));
            // SÚKL answers D003 for a cancelled prescription; the follow-up reads its cancellation
            XmlDocument r = Call(sender.NacistPredpis, Identifikator(id));
            // The cancelled prescription comes back under Success/ZrusenyPredpis instead of
            // Recept, from the cancellation-info answer.
            Assert.Equal(id, Text(r, "/Result/Success/ZrusenyPredpis/Response/NacteniInformaceOZrusenemPredpisuOdpoved/Doklad/ID_Dokladu"));
        }

        [Fact]
        public void J011_05_ReadTheMedicationRecord()
        {
            string id = Zalozit();
            // The waiting and NoWait variants must both return the prescription just issued, since
            // rc is unique to this test.
            Assert.Equal(id, Text(Call(sender.NactiLekovyZaznam, Pacient), "//NacistLekovyZaznamLekarOdpoved/Doklad/ID_Dokladu"));
            Assert.Equal(id, Text(Call(sender.NactiLekovyZaznamNoWait, Pacient), "//NacistLekovyZaznamLekarOdpoved/Doklad/ID_Dokladu"));
            // The ToDisk variant returns only a file path, under a lowercase result root; the file
            // itself must contain the record.
            string path = Text(Call(sender.NactiLekovyZaznamToDisk, Pacient), "/result/path");
            Assert.Contains(id, File.ReadAllText(path));
        }

        [Fact]
        public void J011_06_TransformTheMedicationRecord()
        {
            Zalozit();
            var output = new MemoryStream();
            string record = Call(sender.NactiLekovyZaznamNoWait, Pacient).OuterXml;
            // The NoWait result's XML is fed back as a stream; the call returns true on success
            // and writes the transformed document into output.
            Assert.True(sender.LekovyZaznamNaXslt(new MemoryStream(Encoding.UTF8.GetBytes(record)), output));
            // The transform must produce a ZaznamyPacienta record whose RodneCislo item equals
            // this test's rc.
            Assert.Equal(rc, Text(Xml(Encoding.UTF8.GetString(output.ToArray())), "/ZaznamyPacienta/Zaznam/Polozka[@nazev='RodneCislo']"));
        }

        [Fact]
        public void J011_07_RenderToHtml()
        {
            string id = Zalozit();
            // The read result is kept as bytes so each rendering below gets its own fresh stream;
            // a single stream would already be consumed after the first render.
            byte[] predpis = Encoding.UTF8.GetBytes(Call(sender.NacistPredpis, Identifikator(id)).OuterXml);
            Func<Action<Stream, Stream>, string> html = render =>
            {
                var output = new MemoryStream();
                render(new MemoryStream(predpis), output);
                return Encoding.UTF8.GetString(output.ToArray());
            };
            Assert.Contains(id, html(sender.PredpisDoHtmlStream));
            // A filter padded with spaces, " 0000001 ", still selects the medicine coded 0000001,
            // while the unrelated code 9999999 leaves it out.
            Assert.Contains("WARFARIN", html((i, o) => sender.SeznamLatekDoHtmlStream(i, " 0000001 ", o)));
            Assert.DoesNotContain("WARFARIN", html((i, o) => sender.SeznamLatekDoHtmlStream(i, "9999999", o)));
            Assert.Contains(id, html(sender.OvereniPreskripceDoHtmlStream));
        }

        [Fact]
        public void J011_08_PingTheVaccinationRegister()
        {
            // The vaccination-register pings need no content, only an empty Doklad and the default
            // user.
            Assert.NotNull(Text(Call(sender.Ocko.AppPing, "<Doklad/>"), "//AppPingOdpoved/Zprava/ID_Podani"));
            Assert.NotNull(Text(Call(sender.Ocko.AppPingZEP, "<Doklad/>"), "//AppPingZEPOdpoved/Zprava/ID_Podani"));
            Assert.NotNull(Text(Call(sender.Ocko.GetAppInfo, "<Doklad/>"), "//AppInfoOdpoved/Verze"));
        }

        [Fact]
        public void J011_09_RecordChangeReadAndCancelAVaccination()
        {
            // The prepare step echoes the batch without recording. The create step then returns
            // the ID_Zaznamu that the change, read and cancel calls below refer to.
            Assert.Equal("AB1234", Text(Call(sender.Ocko.PripravitZaznam, Ockovani()), "//PripravaOckovaniOdpoved/Doklad//Sarze"));
            string id = Text(Call(sender.Ocko.ZalozitZaznam, Ockovani()), "//ZalozeniOckovaniOdpoved/Doklad/ID_Zaznamu");
            string zaznam = "<ID_Zaznamu>" + id + "</ID_Zaznamu>";
            Assert.Equal("2", Text(Call(sender.Ocko.ZmenitZaznam, "<Doklad>" + zaznam + "<Ockovani><Davka>2</Davka></Ockovani></Doklad>"), "//ZmenaOckovaniOdpoved/Doklad//Davka"));
            Assert.Equal("2", Text(Call(sender.Ocko.NacistZaznam, "<Doklad>" + zaznam + "</Doklad>"), "//NacteniOckovaniOdpoved/Doklad//Davka"));
            Assert.NotNull(Text(Call(sender.Ocko.ZrusitZaznam, "<Doklad>" + zaznam + "</Doklad>"), "//ZruseniOckovaniOdpoved/Doklad/DatumZruseni"));
        }

        [Fact]
        public void J011_10_VaccinationExtractsAndCertificates()
        {
            string id = Text(Call(sender.Ocko.ZalozitZaznam, Ockovani()), "//ZalozeniOckovaniOdpoved/Doklad/ID_Zaznamu");
            // The extract is requested by patient, and with a unique rc it lists only the record
            // just created.
            Assert.Equal(id, Text(Call(sender.Ocko.NacistVypisProvedenehoOckovani, Pacient), "//VypisProvedenehoOckovaniOdpoved/Doklad/ID_Zaznamu"));
            foreach (XmlDocument pdf in new[] { Call(sender.Ocko.StahnoutCertifikatPDF, "<Doklad><ID_Zaznamu>" + id + "</ID_Zaznamu></Doklad>"), Call(sender.Ocko.StahnoutVypisPDF, Pacient) })
                Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Convert.FromBase64String(Text(pdf, "//Dokument"))));
        }

        [Fact]
        public void J011_11_VaccineBatches()
        {
            XmlDocument r = Call(sender.Ocko.CiselnikSarzi, "<Doklad><suklKod>0250753</suklKod></Doklad>");
            // Two batches are expected for the code. SelectSingleNode returns the first item,
            // whose batch must be AB1234.
            Assert.Equal(2, r.SelectNodes("//ciselnikSarziOdpoved/item").Count);
            Assert.Equal("AB1234", Text(r, "//ciselnikSarziOdpoved/item/sarze"));
        }

        [Fact]
        public void J011_12_EVouchers()
        {
            // The voucher job takes the same prescription document, and its answer uses the same
            // ZalozeniPredpisuOdpoved element.
            string id = Text(Call(sender.Poukaz.ZalozitPoukaz, Predpis()), "//ZalozeniPredpisuOdpoved/Doklad/ID_Dokladu");
            Assert.Equal(id, Text(Call(sender.Poukaz.NacistPoukaz, Identifikator(id)), "//NacteniPredpisuOdpoved/Doklad/ID_Dokladu"));
            Assert.Equal("Novák", Text(Call(sender.Poukaz.GetOsoby, "<Doklad/>"), "//osobyOdpoved/osoba[id='1']/prijmeni"));
            // the ping needs no message: an empty one is sent as none
            sender.Poukaz.AppPingStr("", User(), out string ping);
            // AppPingStr is the string variant: it takes the message and user as text and returns
            // the answer through an out parameter.
            Assert.NotNull(Text(Xml(ping), "//AppPingOdpoved/Zprava/ID_Podani"));
        }

        [Fact]
        public void J011_13_PickACertificate()
        {
            // All three selectors share one signature. All three answers are checked under the
            // same SelectCertificateFromServerStoreResult root, so they share one result shape.
            var select = new Action<int, IStream, IStream, string>[] { sender.SelectCertificateFromServerStore, sender.SelectPersonalCertificateFromLocalStore, sender.SelectSuklCertificateFromLocalStore };
            foreach (var method in select)
            {
                var ret = new DOMDocument60Class();
                method(0, Doc("<CertificateSelector><Thumbprint>" + f.Lekar + "</Thumbprint></CertificateSelector>"), ret, "Výběr");
                XmlDocument r = Xml(ret.xml);
                Assert.Equal(f.Lekar, Text(r, "/SelectCertificateFromServerStoreResult/SelectedCertificate/Thumbprint"));
                // The chosen certificate must report that it has a private key.
                Assert.Equal("true", Text(r, "//HasPrivateKey"));
            }
        }

        [Fact]
        public void J011_14_CheckAndShiftTheSslCertificateValidity()
        {
            string canBeNew = null, validTo = null;
            // A fresh certificate verifies with code "0", canBeNew "0" and a validity end more
            // than 300 days ahead.
            Assert.Equal("0", sender.VerifySSLCertificateValidity(f.Lekar, "-3", ref canBeNew, ref validTo));
            Assert.Equal("0", canBeNew);
            Assert.True(DateTime.Parse(validTo) > DateTime.Now.AddDays(300));
            string soon = DateTime.Now.AddDays(10).ToString("yyyy-MM-dd");
            // After the end date is moved to ten days from now, the test variant of the check
            // reports canBeNew "-1", and validTo starts with the shifted date.
            Assert.Equal("0", sender.ShiftSSLCertificateValidityTest(f.Lekar, "-3", soon));
            Assert.Equal("0", sender.VerifySSLCertificateValidityTest(f.Lekar, "-3", ref canBeNew, ref validTo));
            Assert.Equal("-1", canBeNew);
            Assert.StartsWith(soon, validTo);
            // with AutoShowExceptions off, the user's error reaches the caller: no such SSL certificate here
            var e = Assert.Throws<UserException>(() => sender.VerifySSLCertificateValidity("00", "-3", ref canBeNew, ref validTo));
            Assert.Contains("Není vybrán certifikát", e.Message);
        }

        [Fact]
        public void J011_15_GetANewSslCertificateAndStoreIt()
        {
            string hash = null, path = null, stored = null;
            // Ssl2 is first made to expire in five days; after that, requesting a new certificate
            // with a new password succeeds and returns its hash and file path.
            Assert.Equal("0", sender.ShiftSSLCertificateValidityTest(f.Ssl2, "-3", DateTime.Now.AddDays(5).ToString("yyyy-MM-dd")));
            Assert.Equal("0", sender.GetNewSSLCertificate(f.Ssl2, "NoveHeslo1", "-3", ref hash, ref path));
            try
            {
                // A wrong password gives code 2 and an empty stored hash. The right one gives 0
                // and the hash of the new certificate.
                Assert.Equal("2", sender.SaveSSLCertToStore(path, "spatne", ref stored));   // FAILPASSWORD
                Assert.Equal("", stored);
                Assert.Equal("0", sender.SaveSSLCertToStore(path, "NoveHeslo1", ref stored));
                Assert.Equal(hash, stored);
                // Reset so that the stream variant's own assignment is what the next assertion
                // checks.
                stored = null;
                // TestStream is a plain IStream, not an MSXML document.
                Assert.Equal("0", sender.SaveSSLCertToStoreStream(new TestStream(File.ReadAllBytes(path)), "NoveHeslo1", ref stored));
                Assert.Equal(hash, stored);
            }
            finally
            {
                // Runs even when an assertion above fails, so the imported certificate does not
                // stay in the store.
                SuklFixture.Remove(hash);
            }
        }

        [Fact]
        public void Fault_SuklErrorBecomesKodPopis()
        {
            XmlDocument r = Call(sender.NacistPredpis, Identifikator("NEZNAMY00000"));
            // A server error becomes the first message line, formatted "code - description".
            Assert.Equal("D001 - Doklad NEZNAMY00000 nebyl nalezen.", Text(r, "/Result/Failure/Message/Line[1]"));
        }

        [Fact]
        public void Fault_MissingUserElementFailsInParsingUserXml()
        {
            XmlDocument r = Call(sender.ZalozitPredpis, Predpis(), User("IDLekare"));
            // The missing IDLekare stops the job in the ParsingUserXml state, before anything is
            // sent.
            Assert.Equal("ParsingUserXml", Text(r, "/Result/Failure/State"));
            Assert.Equal("Chybí element Uzivatel/IDLekare", Text(r, "/Result/Failure/Exception"));
        }

        [Fact]
        public void Fault_AnswerToAnotherMessageIsRefused()
        {
            int port = SuklFixture.FreePort();
            StubServer.HttpsPort.Start(port).Close();   // its certificate for the port, for the listener below
            var listener = new HttpListener();
            listener.Prefixes.Add("https://localhost:" + port + "/");
            listener.Start();
            // Answers one request with a fresh Guid as ID_Podani, which cannot equal the ID of the
            // message sent.
            new Thread(() =>
            {
                try
                {
                    HttpListenerContext c = listener.GetContext();
                    StubServer.Program.Reply(c, 200, "text/xml", "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><AppPingZEPOdpoved>"
                        + "<Zprava><ID_Podani>" + Guid.NewGuid() + "</ID_Podani></Zprava></AppPingZEPOdpoved></soap:Body></soap:Envelope>");
                }
                catch (Exception) { }   // closed before a request came
            }) { IsBackground = true }.Start();
            try
            {
                // This second sender talks to the listener's port instead of the shared server,
                // and using disposes it.
                using (EReceptSender other = SuklFixture.Load(port))
                {
                    var ret = new DOMDocument60Class();
                    other.AppPingZEP(Doc(User()), ret);
                    Assert.Equal("ID odesílané a přijaté zprávy ze SÚKLu nejsou shodné.", Text(Xml(ret.xml), "/Result/Failure/Exception"));
                }
            }
            finally
            {
                // Closing the listener also ends a GetContext that is still waiting, and the
                // thread swallows the resulting exception.
                listener.Close();
            }
        }

        [Fact]
        public void Fault_ChangedSignedRequestIsRefused()
        {
            var dotaz = Xml("<ZalozeniPredpisuDotaz xmlns=\"http://www.sukl.cz/erp/201704\"><Doklad><Mnozstvi>1</Mnozstvi></Doklad></ZalozeniPredpisuDotaz>");
            // Signs the request with f.Lekar's certificate; the URL below carries the same hash.
            XmlSigner.SignXml(dotaz, new CertificateInfo { HashString = f.Lekar });
            // Posts a SOAP body directly to the test endpoint and returns the response text. An
            // error status throws a WebException, whose response body is read instead.
            Func<string, string> post = body =>
            {
                var rq = (HttpWebRequest)WebRequest.Create("https://localhost:" + SuklFixture.Port + "/sukl/erp-testinvoke/" + f.Lekar);
                rq.Method = "POST";
                rq.ContentType = "text/xml; charset=utf-8";
                byte[] data = Encoding.UTF8.GetBytes("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
                using (Stream s = rq.GetRequestStream()) s.Write(data, 0, data.Length);
                try { using (WebResponse rs = rq.GetResponse()) return new StreamReader(rs.GetResponseStream()).ReadToEnd(); }
                catch (WebException e) { return new StreamReader(e.Response.GetResponseStream()).ReadToEnd(); }
            };
            Assert.Contains("ZalozeniPredpisuOdpoved", post(dotaz.OuterXml));
            // The intact signed body is accepted. The same body with the quantity changed after
            // signing is answered with code E011.
            Assert.Contains("<Kod>E011</Kod>", post(dotaz.OuterXml.Replace("<Mnozstvi>1</Mnozstvi>", "<Mnozstvi>9</Mnozstvi>")));
        }

        [Fact]
        public void AddStyleSheet_TakesXsltMarkup()
        {
            // The XSLT namespace is declared on each fragment separately, so each one parses on
            // its own.
            const string xsl = " xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"";
            var doc = new DOMDocument60Class();
            doc.loadXML("<xsl:stylesheet version=\"1.0\"" + xsl + "/>");
            // AddStyleSheet takes XSLT markup as a string and adds it to the document.
            doc.AddStyleSheet("<xsl:template match=\"/\"" + xsl + "/>");
            Assert.Contains("<xsl:template match=\"/\"", doc.xml);
        }

        /// <summary>A plain COM stream over bytes (a host's IStream that is no MSXML document).</summary>
        private class TestStream : IStream
        {
            /// <summary>
            /// Holds the bytes; the stream's position is the MemoryStream's own position.
            /// </summary>
            private readonly MemoryStream inner;

            public TestStream(byte[] data) { inner = new MemoryStream(data); }

            public void Read(byte[] pv, int cb, IntPtr pcbRead)
            {
                // At the end of the data n is 0, and it is written to pcbRead only when the caller
                // supplied a pointer.
                int n = inner.Read(pv, 0, cb);
                if (pcbRead != IntPtr.Zero) Marshal.WriteInt32(pcbRead, n);
            }

            public void Write(byte[] pv, int cb, IntPtr pcbWritten) => inner.Write(pv, 0, cb);

            /// <summary>
            /// The COM seek origins 0, 1 and 2 (set, current, end) match SeekOrigin Begin, Current
            /// and End, so a plain cast converts them. The new position is not written to
            /// plibNewPosition.
            /// </summary>
            public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition) => inner.Seek(dlibMove, (SeekOrigin)dwOrigin);

            /// <summary>
            /// Only Read, Write, Seek and Commit do anything; the other members below throw
            /// NotSupportedException.
            /// </summary>
            public void Commit(int grfCommitFlags) { }

            public void SetSize(long libNewSize) => throw new NotSupportedException();

            public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) => throw new NotSupportedException();

            public void Revert() => throw new NotSupportedException();

            public void LockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException();

            public void UnlockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException();

            public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag) => throw new NotSupportedException();

            public void Clone(out IStream ppstm) => throw new NotSupportedException();
        }
    }
}
