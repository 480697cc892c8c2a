/*
 * Runs the jobs of the document module through the host's calls against one shared Host fixture.
 * Each test creates a module with Host.Module in a using block and gives it configuration and
 * input XML built by Config and Input. Calls that may open windows run inside Host.Answer, and the
 * test checks returned streams, files on disk and the captured message-box texts. The fixture's
 * folder, register and certificate stores are shared by all tests. One test changes the
 * process-wide MSQL.Folder variable and restores it in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace EDokument.Tests
{
    /// <summary>
    /// The jobs of module "edokument" (012, with 006's viewer) driven as the AIS host drives them, against
    /// StubServer's CA, TSA, QTS and licence stand-ins, Mono's certificate stores and msqlcnet over SQLite.
    /// </summary>
    public class StarterTests : IClassFixture<Host>
    {
        private readonly Host host;

        public StarterTests(Host host)
        {
            this.host = host;
        }

        /// <summary>
        /// The timeStamp fragment is inserted as given between SigningCertificate and
        /// SignatureAppearance. The issuer, serial number and thumbprint select the fixture's
        /// certificate, and signed files are filed under Dir/wh in monthly folders.
        /// </summary>
        private string Config(string timeStamp, bool tsa = true)
        {
            return "<configuration><SigningCertificate><CertificateInfo><Issuer>" + host.Issuer + "</Issuer><SerialNumber>" + host.SerialNumber
                + "</SerialNumber><Thumbprint>" + host.Thumbprint + "</Thumbprint></CertificateInfo><Tsa>" + (tsa ? "true" : "false")
                + "</Tsa><Crl>true</Crl><Ocsp>true</Ocsp></SigningCertificate>" + timeStamp
                + "<SignatureAppearance><Reason>Zpráva</Reason><Visible>true</Visible></SignatureAppearance>"
                + "<WareHouse><AbsolutePath>" + Path.Combine(host.Dir, "wh") + "</AbsolutePath><FolderTree>MONTH</FolderTree></WareHouse></configuration>";
        }

        /// <summary>
        /// Writes a fresh two-page PDF named after name and points the output at
        /// "&lt;name&gt;-out.pdf". The creation time uses the sortable format, for example
        /// 2026-01-02T03:04:05.
        /// </summary>
        private string Input(string name, DateTime created)
        {
            string pdf = Path.Combine(host.Dir, name + ".pdf");
            Host.WritePdf(pdf);
            return "<InputData><Input>" + pdf + "</Input><Output>" + Path.Combine(host.Dir, name + "-out.pdf") + "</Output><Create>" + created.ToString("s")
                + "</Create><IdPac>4711</IdPac><InsurancePac>111</InsurancePac><SurNamePac>Dvořák</SurNamePac><ForeNamePac>Petr</ForeNamePac><DocType>LZ</DocType></InputData>";
        }

        private string TsaConfig => Config("<TimeStamp><Url>" + host.Url("tsa") + "</Url></TimeStamp>");

        /// <summary>
        /// Signing runs inside Answer so that its message boxes are closed and returned. The last
        /// argument is 1 here, while the unstamped case in J012_05 passes 0.
        /// </summary>
        private bool Sign(EDokument.Starter starter, MemoryStream result, out System.Collections.Generic.List<string> boxes)
        {
            bool signed = false;
            boxes = Host.Answer(() => signed = starter.SignPDF(0, 0, result, "", 1));
            return signed;
        }

        [Fact]
        public void J012_01_SetUpForTheHost()
        {
            using (EDokument.Starter starter = Host.Module("pcdoktor|tsa|db1|amb2"))
            {
                starter.FormScalingFactor = 125;
                starter.SapID = "12345678";
                // The URL is given without its trailing slash, yet the assert below expects it
                // back with the slash.
                starter.UrlValvivexTS = host.Url("").TrimEnd('/');
                starter.AutoValvivexTS = 1;
                starter.LicenseKeyQTS = "ABCDEFGHIJKLMNO";

                // Module was given a lower-case product name and it reads back in upper case. A
                // three-character SapID and an unknown product family are both expected to be
                // rejected.
                Assert.Equal("PCDOKTOR|TSA|DB1|AMB2", starter.ProductName);
                Assert.Equal(host.Url(""), starter.UrlValvivexTS);
                Assert.Equal(125, starter.FormScalingFactor);
                Assert.Equal(1, starter.AutoValvivexTS);
                Assert.Throws<ArgumentOutOfRangeException>(() => starter.SapID = "123");
                Assert.Throws<ArgumentOutOfRangeException>(() => starter.ProductName = "JINY|ADMIN");
            }
        }

        [Fact]
        public void J012_02_OpenCloseDB_RegisterMadeFromSchemaV1()
        {
            using (EDokument.Starter starter = Host.Module())
            {
                starter.OpenDB("127.0.0.1");
                // The list names a file that was never signed, so the call reports 0 and marks it
                // unsigned. J012_05 gets 2 for two registered files.
                var list = new MemoryStream(Encoding.UTF8.GetBytes("<BookSignedPDF><DataArray><Data><File>/nikde.pdf</File></Data></DataArray></BookSignedPDF>"));
                var result = new MemoryStream();
                Assert.Equal(0, starter.FillingBookSignedPDF(list, result));
                Assert.Contains("<Signed>0</Signed>", Encoding.UTF8.GetString(result.ToArray()));
                starter.CloseDB();

                // Once CloseDB has run, the same call is expected to report through a message box
                // that the register is not connected.
                var boxes = Host.Answer(() => starter.FillingBookSignedPDF(new MemoryStream(), new MemoryStream()));
                Assert.Contains(boxes, b => b.Contains("eparafa není připojena"));
            }
            // Opening the database created the SQLite register file in the folder MSQL.Folder
            // points to.
            Assert.True(File.Exists(Path.Combine(host.Dir, "msql", "eparafa.pg.sqlite")));
        }

        [Fact]
        public void J012_02_RegisterOfSchemaVersion2IsNotUsed()
        {
            string folder = Path.Combine(host.Dir, "msql-v2");
            Directory.CreateDirectory(folder);
            // Copies the schema script shipped next to the tests and changes only its
            // schemaVersion row from 1 to 2.
            File.WriteAllText(Path.Combine(folder, "eparafa.pg.sql"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "eparafa.pg.sql"))
                .Replace("('schemaVersion', '1')", "('schemaVersion', '2')"));
            var trace = new StringWriter();
            var listener = new TextWriterTraceListener(trace);
            Trace.Listeners.Add(listener);
            // xUnit runs the tests of one class one after another, so this switch does not affect
            // other tests in the class while it is in place. The finally block restores the folder
            // and removes the trace listener even if opening throws.
            Environment.SetEnvironmentVariable("MSQL.Folder", folder);
            try
            {
                using (EDokument.Starter starter = Host.Module())
                    starter.OpenDB("127.0.0.1");
            }
            finally
            {
                Environment.SetEnvironmentVariable("MSQL.Folder", Path.Combine(host.Dir, "msql"));
                Trace.Listeners.Remove(listener);
            }
            // The refusal is only visible in the trace output, which is why a listener was
            // attached for the call.
            Assert.Contains("Its version is '2', but required version is '1'", trace.ToString());
        }

        [Fact]
        public void J012_03_Configuration()
        {
            using (EDokument.Starter starter = Host.Module())
            {
                starter.ConfigXML = TsaConfig;
                Assert.Contains("<Url>" + host.Url("tsa") + "</Url>", starter.ConfigXML);

                var got = new MemoryStream();
                // The current configuration is saved here so it can be restored after the
                // replacement below.
                starter.ConfigGet(got);
                // ConfigSet takes a configuration element nested in a wrapper element and replaces
                // the TSA URL with an unreachable one.
                starter.ConfigSet(new MemoryStream(Encoding.UTF8.GetBytes("<x><configuration><TimeStamp><Url>http://127.0.0.1:1/jina</Url></TimeStamp></configuration></x>")));
                Assert.Contains("http://127.0.0.1:1/jina", starter.ConfigXML);
                starter.ConfigSet(new MemoryStream(got.ToArray()));
                Assert.Contains("<Url>" + host.Url("tsa") + "</Url>", starter.ConfigXML);

                string shown = null;
                // inspect records the type of the window the dialog opens and returns true, which
                // closes it. After closing, the configuration is expected to be unchanged.
                Host.Answer(() => starter.ShowConfigDialog(0), form => { shown = form.GetType().Name; return true; });
                Assert.Equal("ConfigurationFrm", shown);
                Assert.Contains("<Url>" + host.Url("tsa") + "</Url>", starter.ConfigXML);
            }
        }

        [Fact]
        public void J012_04_InputData()
        {
            using (EDokument.Starter starter = Host.Module())
            {
                starter.InputDataXML = Input("vstup", new DateTime(2026, 1, 2, 3, 4, 5));
                Assert.Contains("<IdPac>4711</IdPac>", starter.InputDataXML);
                // The stream carries only IdPac and DocType, and both new values are expected to
                // show in InputDataXML afterwards.
                starter.InputData(new MemoryStream(Encoding.UTF8.GetBytes("<InputData><IdPac>99</IdPac><DocType>VY</DocType></InputData>")));
                Assert.Contains("<IdPac>99</IdPac>", starter.InputDataXML);
                Assert.Contains("<DocType>VY</DocType>", starter.InputDataXML);
            }
        }

        [Fact]
        public void J012_05_SignPDF_StampedAndUnstampedFiledAndRegistered()
        {
            using (EDokument.Starter starter = Host.Module())
            {
                starter.ConfigXML = TsaConfig;
                starter.InputDataXML = Input("podpis", DateTime.Now);
                // The database is opened before signing so the signed file is also entered in the
                // register, which FillingBookSignedPDF relies on below.
                starter.OpenDB("127.0.0.1");
                var result = new MemoryStream();
                Assert.True(Sign(starter, result, out var boxes), string.Join("\n", boxes));

                var xml = new XmlDocument();
                xml.Load(result);
                // The result stream holds a SignatureList: its root has the file attribute, and a
                // Signature child carries valid, subject and timeStamp.
                XmlElement signature = (XmlElement)xml.SelectSingleNode("/SignatureList/Signature");
                Assert.Equal("1", signature.GetAttribute("valid"));
                Assert.Contains("SERIALNUMBER=ICA-778899", signature.GetAttribute("subject"));
                Assert.NotEqual("", signature.GetAttribute("timeStamp"));
                string filed = xml.DocumentElement.GetAttribute("file");
                // warehouse: <root>/<yyyyMM>/<yyyyMMdd>_<IdPac 9>_<insurance 10>_<surname 10>_<forename 5>_<type>_<8>.pdf, without diacritics
                Assert.Equal(Path.Combine(host.Dir, "wh", DateTime.Now.ToString("yyyyMM")), Path.GetDirectoryName(filed));
                // Worked example: IdPac 4711 gives 000004711. "111" is padded to ten characters
                // with underscores and followed by the separator, which makes eight underscores.
                // "Dvořák" becomes Dvorak plus four padding underscores and a separator. "Petr"
                // gets one padding underscore before the separator.
                Assert.Matches("^" + DateTime.Now.ToString("yyyyMMdd") + "_000004711_111________Dvorak_____Petr__LZ_[0-9a-f]{8}\\.pdf$", Path.GetFileName(filed));
                Assert.True(File.Exists(filed));

                // without a time stamp: filed and in the register as well
                starter.InputDataXML = Input("bezrazitka", DateTime.Now);
                var unstamped = new MemoryStream();
                bool signed = false;
                // The last argument is 0 here, so the signature is expected to carry no time
                // stamp.
                boxes = Host.Answer(() => signed = starter.SignPDF(0, 0, unstamped, "", 0));
                Assert.True(signed, string.Join("\n", boxes));
                // The stream is loaded from a copy of its bytes, so its read position does not
                // matter.
                xml.Load(new MemoryStream(unstamped.ToArray()));
                string filedUnstamped = xml.DocumentElement.GetAttribute("file");
                Assert.True(File.Exists(filedUnstamped));

                var list = new MemoryStream(Encoding.UTF8.GetBytes("<BookSignedPDF><DataArray><Data><File>" + filed + "</File></Data><Data><File>" + filedUnstamped
                    + "</File></Data></DataArray></BookSignedPDF>"));
                var enriched = new MemoryStream();
                // The count covers both registered files. The order of the enriched rows follows
                // the list, so the second row is the unstamped file with an empty TimeStamp.
                Assert.Equal(2, starter.FillingBookSignedPDF(list, enriched));
                xml.Load(new MemoryStream(enriched.ToArray()));
                Assert.Equal(new[] { "MUDr Test Podpis", "MUDr Test Podpis" }, xml.SelectNodes("//Data/SubCnSig").Cast<XmlNode>().Select(n => n.InnerText));
                Assert.Equal(new[] { "1", "0" }, xml.SelectNodes("//Data/IsTimeStamp").Cast<XmlNode>().Select(n => n.InnerText));
                Assert.Equal("", xml.SelectSingleNode("//Data[2]/TimeStamp").InnerText);
            }
        }

        [Fact]
        public void J012_05_RevokedCertificateIsNotUsed()
        {
            using (var web = new WebClient())
            {
                string pfx = Path.Combine(host.Dir, "revoked.pfx");
                // A second certificate with its own subject serial is issued, so revoking it
                // leaves the fixture's certificate usable by the other tests.
                web.DownloadFile(host.Url("ca/issue?cn=MUDr%20Odvolany&sn=ICA-000001&password=heslo"), pfx);
                var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(pfx, "heslo");
                // The certificate is added to My with its key, just as the fixture's certificate
                // was, so the module can find it by serial number and thumbprint.
                foreach (string[] args in new[] { new[] { "-add", "-c", "-p", "heslo", "My", pfx }, new[] { "-importKey", "-c", "-p", "heslo", "My", pfx } })
                    using (Process p = Process.Start(new ProcessStartInfo("certmgr", string.Join(" ", args)) { UseShellExecute = false, RedirectStandardOutput = true }))
                    {
                        p.StandardOutput.ReadToEnd();
                        p.WaitForExit();
                    }
                // Asks the stub CA to revoke the certificate by its serial number before the
                // module checks it.
                web.UploadString(host.Url("ca/revoke?serial=" + cert.SerialNumber), "");

                using (EDokument.Starter starter = Host.Module())
                {
                    // no cached CRL: the one fetched now lists the revocation
                    starter.ConfigXML = TsaConfig.Replace(host.SerialNumber, cert.SerialNumber).Replace(host.Thumbprint, cert.Thumbprint)
                        .Replace("</configuration>", "<Web><CacheInterval>0</CacheInterval><RequestTimeout>30</RequestTimeout></Web></configuration>");
                    starter.InputDataXML = Input("odvolany", DateTime.Now);
                    Assert.False(Sign(starter, new MemoryStream(), out var boxes));
                    Assert.Contains(boxes, b => b.Contains("Certifikát byl odvolán."));
                }
            }
        }

        [Fact]
        public void J012_05_QtsWithTokenRefusedWithTheDemoMessage()
        {
            using (EDokument.Starter starter = Host.Module())
            {
                starter.ConfigXML = Config("<TimeStamp><ValvivexQts>true</ValvivexQts><ValvivexQtsSubject>SERIALNUMBER=ICA-778899</ValvivexQtsSubject>"
                    + "<ValvivexQtsSubjectSN>ICA-778899</ValvivexQtsSubjectSN></TimeStamp>");
                starter.InputDataXML = Input("qts", DateTime.Now);
                // No QTS licence key is set here, and the signing is expected to be refused with
                // the demo-mode message.
                Assert.False(Sign(starter, new MemoryStream(), out var boxes));
                Assert.Contains(boxes, b => b.Contains("Demo režim"));
            }
        }

        [Fact]
        public void J012_05_MonthOldDocumentGetsNoQtsStamp()
        {
            using (EDokument.Starter starter = Host.Module())
            {
                starter.LicenseKeyQTS = "ABCDEFGHIJKLMNO";
                starter.ConfigXML = Config("<TimeStamp><ValvivexQts>true</ValvivexQts></TimeStamp>");
                // One month and one day old, just past the limit named in the message expected
                // below, while a licence key is set.
                starter.InputDataXML = Input("stary", DateTime.Now.AddMonths(-1).AddDays(-1));
                Assert.False(Sign(starter, new MemoryStream(), out var boxes));
                Assert.Contains(boxes, b => b.Contains("starší než jeden měsíc"));
            }
        }
        [Fact]
        public void J012_07_PDFViewShowsTheDocument()
        {
            string pdf = Path.Combine(host.Dir, "nahled.pdf");
            Host.WritePdf(pdf);
            using (EDokument.Starter starter = Host.Module())
            {
                int pages = -1;
                bool shown = false;
                // inspect reads the viewer's private document field. It returns false while no
                // page is loaded, so the window stays open and is checked again on the next tick.
                Host.Answer(() => shown = starter.PDFView(0, pdf, "Zpráva", ""), form =>
                {
                    var view = Find<PDFView.PDFViewControl>(form);
                    var document = (O2S.Components.PDFView4NET.PDFDocument)typeof(PDFView.PDFViewControl)
                        .GetField("pdfDocument", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
                    pages = document.PageCount;
                    return pages > 0;   // the window loads the file once shown
                });
                Assert.True(shown);
                // Two pages, as WritePdf writes them.
                Assert.Equal(2, pages);
            }
        }

        /// <summary>
        /// Depth first, in Controls order: returns the first T found among the descendants of
        /// parent, not parent itself, or null if there is none.
        /// </summary>
        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T ?? Find<T>(child);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void J012_14_PdfCreatorBuildsTheReport()
        {
            // late-bound, created by its type as the host creates it by ProgID
            dynamic creator = Activator.CreateInstance(Type.GetType("EDokument.PdfCreator, EDokument", true));
            string picture = Path.Combine(host.Dir, "obrazek.png");
            // A small PNG kept inline as Base64 and used as the appendix picture.
            File.WriteAllBytes(picture, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAKklEQVR42mNgoDbQ0ND4jw8TZQAuMJwNIBRwBAN01AAqGED1pDywBpAKAMPcFVSh8imyAAAAAElFTkSuQmCC"));
            string report = Path.Combine(host.Dir, "zprava.pdf");
            creator.Header = "Lékařská zpráva";
            creator.Declaration = "Prohlašuji, že údaje jsou pravdivé.";
            // BlobType 0 takes records as XML. The dentist test below sets 1 for a
            // quoted-printable HTML part.
            creator.BlobType = 0;
            // The record ID is expected to be shown as date and time: 202612131015 becomes
            // "13.12.2026 10:15" next to the author.
            creator.Append("<record ID=\"202612131015\" autor=\"MUDr. Test\"><para align=\"L\"><font font=\"B12;Arial\">Anamnéza:</font> bolesti hlavy</para></record>"
                + "<signature ID=\"202612131020\" autor=\"MUDr. Test\"></signature>");
            // an empty box hides nothing after it
            creator.Append("<record ID=\"202612131030\" autor=\"MUDr. Test\"><para align=\"L\"><box/>Kontrola za týden</para></record>");
            // The picture appendix is expected to take the second page, as its single image.
            creator.AppendixAddPicture(picture, "Snímek");
            creator.Execute(report);

            using (var document = UglyToad.PdfPig.PdfDocument.Open(report))
            {
                var pages = document.GetPages().ToList();
                Assert.Equal(2, pages.Count);
                Assert.Contains("13.12.2026 10:15  MUDr. Test", pages[0].Text);
                Assert.Contains("Anamnéza: bolesti hlavy", pages[0].Text);
                Assert.Contains("Prohlašuji, že údaje jsou pravdivé.", pages[0].Text);
                Assert.Contains("Kontrola za týden", pages[0].Text);
                Assert.Single(pages[1].GetImages());
            }
        }
        [Fact]
        public void J006_02_KeysAndZoom()
        {
            string pdf = Path.Combine(host.Dir, "klavesy.pdf");
            Host.WritePdf(pdf);
            var seen = new System.Collections.Generic.List<string>();
            using (EDokument.Starter starter = Host.Module())
            {
                Host.Answer(() => starter.PDFView(0, pdf, "Zpráva", ""), form =>
                {
                    var view = Find<PDFView.PDFViewControl>(form);
                    if (view == null) return true;
                    var page = typeof(PDFView.PDFViewControl).GetField("pdfPageView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    var pageView = (O2S.Components.PDFView4NET.PDFPageView)page.GetValue(view);
                    // While the document has no pages yet, false keeps the window open for the
                    // next tick.
                    if (pageView.Document.PageCount == 0) return false;   // the window loads the file once shown
                    view.MyKeyDown(view, new KeyEventArgs(Keys.Control | Keys.End));
                    seen.Add("page " + pageView.PageNumber);
                    // Zoom is set to 150 after switching to a custom view. Ctrl+Plus is then
                    // expected to give 175, a step of 25.
                    view.ViewDefault = PDFView.PDFViewControl.DefaultView.Custom;
                    view.Zoom = 150;
                    view.MyKeyDown(view, new KeyEventArgs(Keys.Control | Keys.Oemplus));
                    seen.Add("zoom " + view.Zoom);
                    // The view state is recorded after each F8, and the expected list wants None
                    // after the first press and AllPrinting after the second.
                    view.MyKeyDown(view, new KeyEventArgs(Keys.F8));
                    seen.Add("F8 " + view.ViewControl);
                    view.MyKeyDown(view, new KeyEventArgs(Keys.F8));
                    seen.Add("F8 " + view.ViewControl);
                    return true;
                });
            }
            Assert.Equal(new[] { "page 1", "zoom 175", "F8 None", "F8 AllPrinting" }, seen);
        }
        [Fact]
        public void J006_03_PrintToTheDefaultQueue()
        {
            // .ci/run makes the default CUPS queue a file ("device for q: ///tmp/..." from lpstat -v)
            string queue = Run("lpstat", "-d");
            // Takes the queue name after the last colon of the default-destination line.
            queue = queue.Substring(queue.LastIndexOf(':') + 1).Trim();
            string device = Run("lpstat", "-v " + queue);
            string file = "/" + device.Substring(device.IndexOf(": ") + 2).Trim().Replace("file:", "").TrimStart('/');
            // One second earlier than now, so a file written within the same second still counts
            // as new.
            DateTime before = DateTime.Now.AddSeconds(-1);
            string pdf = Path.Combine(host.Dir, "tisk.pdf");
            Host.WritePdf(pdf);
            string dialog = null;
            System.Collections.Generic.List<string> boxes;
            using (EDokument.Starter starter = Host.Module())
            {
                boxes = Host.Answer(() => starter.PDFView(0, pdf, "Zpráva", ""), form =>
                {
                    var view = Find<PDFView.PDFViewControl>(form);
                    // A window without the viewer is taken to be the print dialog. Its name and
                    // accept-button text are recorded, and the click is posted to run after this
                    // tick. The dialog is kept open when it has a button, so the click closes it,
                    // and closed at once when it has none.
                    if (view == null)
                    {
                        // the print dialog: its print button, pressed after this tick
                        var ok = form.AcceptButton as Button;
                        dialog = form.GetType().Name + " " + ok?.Text;
                        if (ok != null) form.BeginInvoke((MethodInvoker)ok.PerformClick);
                        return ok == null;
                    }
                    // An empty dialog means Alt+T has been posted but no dialog has been seen yet,
                    // so the viewer stays open. Once the dialog has been recorded, the viewer is
                    // closed.
                    if (dialog != null) return dialog != "";   // printed once the dialog is answered
                    var page = typeof(PDFView.PDFViewControl).GetField("pdfPageView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    if (((O2S.Components.PDFView4NET.PDFPageView)page.GetValue(view)).Document.PageCount == 0) return false;
                    // Alt+T is posted rather than called directly, so the print dialog it opens
                    // runs its own loop after this tick, where the timer can reach it.
                    form.BeginInvoke((MethodInvoker)(() => view.MyKeyDown(view, new KeyEventArgs(Keys.Alt | Keys.T))));
                    dialog = "";
                    return false;
                });
            }
            Assert.True(!string.IsNullOrEmpty(dialog), "no print dialog " + string.Join("|", boxes));
            // Polls for up to 50 rounds of 200 ms, about ten seconds, until the queue's file has
            // been written since before.
            for (int i = 0; i < 50 && !(File.Exists(file) && File.GetLastWriteTime(file) >= before); i++)
                System.Threading.Thread.Sleep(200);
            Assert.True(File.Exists(file) && File.GetLastWriteTime(file) >= before, dialog + " " + string.Join("|", boxes));
            string printed = File.ReadAllText(file);
            Assert.StartsWith("%!PS", printed);
            // A page count of 2 shows that the whole document was printed, not just the current
            // page.
            Assert.Contains("%%Pages: 2", printed);   // the whole document
        }

        private static string Run(string program, string args)
        {
            // All output is read before WaitForExit, so the child cannot stall on a full pipe.
            using (Process p = Process.Start(new ProcessStartInfo(program, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
        [Fact]
        public void J012_06_ActivationForQtsIsRefused()
        {
            using (EDokument.Starter starter = Host.Module())
            {
                starter.ConfigXML = Config("<TimeStamp><ValvivexQts>true</ValvivexQts></TimeStamp>");
                int ticks = 0;
                var boxes = Host.Answer(() => starter.ShowConfigDialog(0), form =>
                {
                    var page = Find<EDokument.Configuration.ConfControlTimeStamp>(form);
                    if (page == null) return true;
                    // Only the first tick that finds the time-stamp page posts the click on its
                    // activation button. The page's window is closed on the fifth tick that finds
                    // it, about two seconds later, which leaves time for the message box the click
                    // opens.
                    if (ticks++ == 0)
                    {
                        var activate = (Button)typeof(EDokument.Configuration.ConfControlTimeStamp)
                            .GetField("btnAktSN", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);
                        // clicked after this tick, as a user would, so its message box is answered too
                        form.BeginInvoke((MethodInvoker)activate.PerformClick);
                    }
                    return ticks > 4;
                });
                Assert.Contains(boxes, b => b.Contains("není platná (activate ICA-778899)"));
            }
        }
        /// <summary>A signed, stamped and registered document of patient 4711.</summary>
        private string Signed(EDokument.Starter starter, string name)
        {
            // Same steps as the first part of J012_05: time-stamp configuration, input for patient
            // 4711, an open register, then the filed path read from the result.
            starter.ConfigXML = TsaConfig;
            starter.InputDataXML = Input(name, DateTime.Now);
            starter.OpenDB("127.0.0.1");
            var result = new MemoryStream();
            Assert.True(Sign(starter, result, out var boxes), string.Join("\n", boxes));
            var xml = new XmlDocument();
            xml.Load(result);
            return xml.DocumentElement.GetAttribute("file");
        }

        [Fact]
        public void J012_08_ViewCertificateOfTheTimeStamp()
        {
            using (EDokument.Starter starter = Host.Module())
            {
                string file = Signed(starter, "certifikat");
                string subject = null;
                // The "TS" certificate of signature 1 is shown, and its subject is expected to be
                // the stub server's TSA.
                Host.Answer(() => starter.ViewCertificate(file, 1, "TS", 0), form =>
                {
                    subject = Find<EDokument.Tools.UI.Certifikaty.CertificateViewer>(form)?.Certificate?.Subject;
                    return true;
                });
                Assert.Contains("CN=StubServer TSA", subject);
            }
        }

        [Fact]
        public void J012_09_SelectCertificateFromTheStore()
        {
            using (EDokument.Starter starter = Host.Module())
            {
                EDokument.Tools.Certifikaty.Certificate chosen = null;
                string offered = null;
                var boxes = Host.Answer(() => chosen = starter.SelectCertificate(host.Issuer, host.SerialNumber, "Podpisový certifikát", 0), form =>
                {
                    // On the first tick the grid size and current row are recorded and OK is
                    // posted. Later ticks find offered set and let the window close.
                    if (offered != null) return true;
                    var grid = Find<DataGridView>(form);
                    offered = grid.Rows.Count + " rows, current " + (grid.CurrentRow == null ? -1 : grid.CurrentRow.Index);
                    // OK pressed after this tick, as a user would
                    form.BeginInvoke((MethodInvoker)(() => form.DialogResult = DialogResult.OK));
                    return false;
                });
                Assert.True(chosen != null, offered + " " + string.Join("|", boxes));
                Assert.Equal(host.Thumbprint, chosen.Thumbprint);
                Assert.Equal("ICA-778899", chosen.SubjectSerialNumber);
            }
        }

        [Fact]
        public void J012_10_OpenFileDialogCancelled()
        {
            using (EDokument.Starter starter = Host.Module())
            {
                string path = "zadny.pdf";
                string answer = null;
                // Answer closes the file dialog like any other window. That counts as Cancel and
                // leaves the ref path unchanged.
                Host.Answer(() => answer = starter.OpenFileDialog(0, ref path, host.Dir, "PDF|*.pdf", "Soubor"));
                Assert.Equal("Cancel", answer);
                Assert.Equal("zadny.pdf", path);
            }
        }

        [Fact]
        public void J012_11_BookOfSignedPDFsOfThePatient()
        {
            using (EDokument.Starter starter = Host.Module())
            {
                string file = Signed(starter, "kniha");
                var files = new System.Collections.Generic.List<string>();
                bool shown = false;
                // The book for patient 4711 is expected to list the file just signed in its file
                // column.
                Host.Answer(() => shown = starter.BookSignedPDF(0, 4711), form =>
                {
                    var grid = Find<DataGridView>(form);
                    if (grid != null) foreach (DataGridViewRow row in grid.Rows) files.Add((string)row.Cells["file"].Value);
                    return true;
                });
                Assert.True(shown);
                Assert.Contains(file, files);
            }
        }
        [Fact]
        public void J012_13_DeleteUserPreferences()
        {
            string pdf = Path.Combine(host.Dir, "predvolby.pdf");
            Host.WritePdf(pdf);
            // Two seconds earlier than now, so a preferences file saved while the viewer was open
            // counts as new.
            DateTime before = DateTime.Now.AddSeconds(-2);
            using (EDokument.Starter starter = Host.Module())
            {
                // The viewer is opened and closed only so that it saves its preferences.
                Host.Answer(() => starter.PDFView(0, pdf, "Zpráva", ""));
                // Mono keeps the module's isolated storage (the preferences) under ~/.config/.isolated-storage
                string store = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".isolated-storage");
                string saved = Directory.GetFiles(store, "UserPreferencesEDokument.xml", SearchOption.AllDirectories)
                    .FirstOrDefault(f => File.GetLastWriteTime(f) >= before);
                Assert.NotNull(saved);
                Assert.Contains("Bounds", File.ReadAllText(saved));

                // Deleting the preferences is expected to remove the file just found.
                starter.DeleteUserPreferences();
                Assert.False(File.Exists(saved));
            }
        }
        [Fact]
        public void J012_14_DentistBlobIsReadAsQuotedPrintableHtml()
        {
            dynamic creator = Activator.CreateInstance(Type.GetType("EDokument.PdfCreator, EDokument", true));
            string report = Path.Combine(host.Dir, "zubar.pdf");
            creator.BlobType = 1;
            // A MIME header followed by a quoted-printable HTML body. "=3D" stands for "=", and
            // the bytes in "Ext=C3=BAn" are expected to come out as "Extún".
            creator.Append("Content-Type: text/html; charset=\"utf-8\"\nContent-Transfer-Encoding: quoted-printable\n\n"
                + "<html><body><span id=3D\"datum\">13. 12. 2026</span>\n<span id=3D\"lekar\">MUDr. Zub</span>\n"
                + "<span id=3D\"general\"><b>Ext=C3=BAn</b> 36<br><ul><li>kontrola</li></ul></span></body></html>\n");
            creator.Execute(report);

            using (var document = UglyToad.PdfPig.PdfDocument.Open(report))
            {
                string text = document.GetPage(1).Text;
                // The datum span holds a date without a time, which is expected to show as 00:00
                // next to the lekar span.
                Assert.Contains("13.12.2026 00:00  MUDr. Zub", text);
                Assert.Contains("Extún 36", text);
                Assert.Contains("kontrola", text);
            }

            // header fields straight after one another
            dynamic adjacent = Activator.CreateInstance(Type.GetType("EDokument.PdfCreator, EDokument", true));
            adjacent.BlobType = 1;
            adjacent.Append("Content-Type: text/html; charset=\"utf-8\"\nContent-Transfer-Encoding: quoted-printable\n\n"
                + "<html><body><span id=3D\"datum\">14. 12. 2026</span><span id=3D\"lekar\">MUDr. Kost</span><span id=3D\"general\">plomba</span></body></html>\n");
            adjacent.Execute(report);
            using (var document = UglyToad.PdfPig.PdfDocument.Open(report))
                Assert.Contains("14.12.2026 00:00  MUDr. Kost", document.GetPage(1).Text);
        }
    }
}
