/*
 * Drives the etransaction module through its IComStarter interface against a local HTTP listener
 * on port 8080. Each test instance builds both in its field initializers, and Dispose releases
 * them in reverse order. Module() follows the host's start sequence, and the order of those calls
 * matters: version checks, an initialize element built from a small manifest, Login, then host
 * services. Tests pass DOMDocument60Class outputs into module calls and read single values back
 * through Text. Two tests reach past the interface by reflection into the private
 * integrationService field.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using NETMSXML2;
using raldezo;
using Xunit;

namespace valvivex.etransaction.Tests
{
    /// <summary>
    /// Module "etransaction" loaded as AisHost does (ModuleInitializer, InitializeDoc naming 127.0.0.1:8080 - the port on
    /// which the invoker speaks plain http -, Login, host services) and called through its COM interface, against
    /// StubServer's G2 stand-in (J008-02..08, 10, 11, 17, 18, 19).
    /// </summary>
    [Collection("ekontrol")]
    public class ETransactionTests : IDisposable
    {
        /// <summary>
        /// Field initializers run in declaration order, so the listener is up before Module()
        /// points the module at that port. The xunit collection keeps tests that share these ports
        /// and the process environment from running in parallel.
        /// </summary>
        private readonly HttpListener server = StubServer.Program.Start(8080);
        private readonly IComStarter module = Module();

        public void Dispose()
        {
            // Disposed before the listener is closed, the reverse of construction.
            module.Dispose();
            server.Close();
        }

        /// <summary>
        /// The version must pass IsInitPossible before Initialize and IsLoginPossible before Login.
        /// InicializeModule then hands the host's services to the starter, which is already logged
        /// in.
        /// </summary>
        private static IComStarter Module()
        {
            var initializer = new ModuleInitializer("etransaction");
            Assembly assembly = Assembly.Load(ModuleInitializer.GetAssemblyName("etransaction"));
            // Passing true makes GetType throw instead of returning null when the type name does
            // not resolve.
            object starter = Activator.CreateInstance(assembly.GetType(ModuleInitializer.GetTypeName("etransaction"), true));
            Version version = assembly.GetName().Version;
            Assert.True(initializer.IsInitPossible(version));
            var manifest = new XmlDocument();
            // Only aisType and aisUrl are given, and they match the strings passed to
            // GenerateInitializeElement below.
            manifest.LoadXml("<aisDb><aisType>PCDOKTOR</aisType><aisUrl>cache://127.0.0.1/PCDOKTOR</aisUrl></aisDb>");
            // The host and port arguments send every module request to the listener started in the
            // field above. The first argument is a fresh GUID per test instance.
            XmlElement doc = initializer.GenerateInitializeElement(Guid.NewGuid().ToString(), manifest.DocumentElement, "PCDOKTOR",
                "cache://127.0.0.1/PCDOKTOR", "127.0.0.1", "8080", false, null, null, null);
            // Initialize is looked up by name on the concrete starter type, not called through
            // IComStarter.
            starter.GetType().GetMethod("Initialize").Invoke(starter, new object[] { doc });
            Assert.True(initializer.IsLoginPossible(version));
            ((IComStarter)starter).Login("1|admin");
            // Host services are attached only after Login has succeeded.
            initializer.InicializeModule(starter, new HostServices.AlcatrazService(), new HostServices.TokenService());
            return (IComStarter)starter;
        }

        /// <summary>
        /// Reparses the MSXML document's xml text into a System.Xml document so XPath can be used.
        /// It returns null when nothing matches, which tests use to assert absence.
        /// </summary>
        private static string Text(DOMDocument60Class doc, string xpath) =>
            new XmlDocument { InnerXml = doc.xml }.SelectSingleNode(xpath)?.InnerText;

        [Fact]
        public void J008_02_03_LoginAndDoctor()
        {
            // A login string without the "id|" part, unlike the "1|admin" used in Module(), is
            // refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => module.Login("admin"));
            // The SAP id set here is echoed back under userdetail in the GetDoctor answer below.
            module.CorporateAccountSapId = "SAP42";
            module.ChangePrac("P2");
            var output = new DOMDocument60Class();
            // An empty return string means success, and the answer itself is written into output.
            Assert.Equal("", module.GetDoctor(0, "meddi", "P1", "Z1", output));
            Assert.Equal("tokenknown", Text(output, "/getdoctor/userstatus"));
            Assert.Equal("SAP42", Text(output, "/getdoctor/userdetail/corporateAccountSapId"));
            Assert.Equal("false", Text(output, "/getdoctor/licenceStatus/isLicenced"));
            // An unrecognized value in the second argument, where "meddi" is accepted, throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => module.GetDoctor(0, "nosuch", "P1", "Z1", new DOMDocument60Class()));

            // asynchronously: ComStarter hands the observable on through ObserveOn(Dispatcher), which Mono's WindowsBase
            // does not implement (DispatcherSynchronizationContext); the module's integration service below it is
            // subscribed here, the answer then taken through the COM interface's PopAsyncResult
            Assert.Throws<NotImplementedException>(() => module.GetDoctorAsync(0, "meddi", "P1", "Z1"));
            // The field name must match exactly. If it changes, GetField returns null and this
            // line fails with a NullReferenceException.
            object service = module.GetType().GetField("integrationService", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(module);
            var observable = (IObservable<string>)service.GetType().GetMethod("GetDoctorAsync").Invoke(service, new object[] { 0, "meddi", "P1", "Z1", null });
            var done = new System.Threading.ManualResetEventSlim();
            string key = null;
            // Both the value and the error callback set the event. A failing service therefore
            // ends the wait early and leaves key null, which the assertion below reports.
            using (observable.Subscribe(k => { key = k; done.Set(); }, e => done.Set()))
            {
                // Bounded at 20 seconds, so a silent observable leaves key null instead of hanging
                // the run.
                done.Wait(20000);
            }
            // The expected key joins "getdoctor" with the third and fourth arguments:
            // getdoctor_P1_Z1.
            Assert.Equal("getdoctor_P1_Z1", key);
            output = new DOMDocument60Class();
            module.PopAsyncResult(0, key, output);
            Assert.Equal("tokenknown", Text(output, "/integration/userstatus"));
            // Popping removes the result, so asking again for the same key returns "{}".
            Assert.Equal("{}", module.PopAsyncResult(0, key, new DOMDocument60Class()));
        }

        [Fact]
        public void J008_04_05_06_PatientLinkMapsAndStatus()
        {
            var output = new DOMDocument60Class();
            // Before any assignment the patient reads as notjoined.
            module.GetPatient(0, "meddi", "P1", "Z1", "PAC-A", output);
            Assert.Equal("notjoined", Text(output, "/getpatient/status"));
            // without the cloud id the stand-in answers 400; its body comes back as the answer
            module.AssignPatient(0, "meddi", "P1", "Z1", "PAC-A", "", output);
            Assert.Equal("true", Text(output, "/AssignPatient/error"));
            // With a cloud id the link is made. The map, reverse map and second GetPatient below
            // all depend on this link.
            module.AssignPatient(0, "meddi", "P1", "Z1", "PAC-A", "CLOUD-A", output);
            Assert.Equal("joined", Text(output, "/AssignPatient/status"));
            // Pac ids are joined with '|'. Only PAC-A is linked, so PAC-B gets no pacmap entry and
            // Text returns null.
            module.GetPatientMap(0, "meddi", "P1", "Z1", output, "PAC-A|PAC-B");
            Assert.Equal("CLOUD-A", Text(output, "/getpatientmap/pacmap[pac='PAC-A']/patientid"));
            Assert.Null(Text(output, "/getpatientmap/pacmap[pac='PAC-B']"));
            // Reverse lookup, from the cloud id back to the pac id.
            module.GetPatientRmap(0, "meddi", "P1", "Z1", output, "CLOUD-A");
            Assert.Equal("PAC-A", Text(output, "/getpatientrmap/patientidmap/pac"));
            // asked again after the link: joined, with its case
            module.GetPatient(0, "meddi", "P1", "Z1", "PAC-A", output);
            Assert.Equal("joined", Text(output, "/getpatient/status"));
            // Only the last url segment is compared, so the host part of the url does not matter.
            // case-CLOUD-A is "case-" plus the cloud id assigned above.
            Assert.Equal("case-CLOUD-A", Text(output, "/getpatient/cases/url").Split('/').Last());
        }

        [Fact]
        public void J008_07_08_10_18_EreceptCaseUploadDownload()
        {
            var output = new DOMDocument60Class();
            // Deleting is expected to work for PAC-C even before it is linked, which happens only
            // on the next call.
            module.DeleteErecept(0, "meddi", "P1", "Z1", "PAC-C", "ER-1", output);
            Assert.Equal("deleted", Text(output, "/DeleteErecept/status"));

            // After this link the upload lands in case-CLOUD-C, which DetailCase reads below.
            module.AssignPatient(0, "meddi", "P1", "Z1", "PAC-C", "CLOUD-C", output);
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "Zprava.TXT");
            // Non-ASCII text in UTF-8, so the byte comparison after the download checks that the
            // content comes through unchanged.
            File.WriteAllText(file, "Nález: bez obtíží", Encoding.UTF8);
            module.UploadFile(0, "meddi", "P1", "Z1", "PAC-C", file, output);
            // The name comes back lower-cased: Zprava.TXT becomes zprava.txt.
            Assert.Equal("zprava.txt", Text(output, "/UploadFile/filename"));

            module.DetailCase(0, "meddi", "P1", "Z1", "case-CLOUD-C", output);
            Assert.Equal("zprava.txt", Text(output, "/DetailCase/attachment/description"));
            string url = Text(output, "/DetailCase/attachment/downloadUrl");
            string target = Path.Combine(dir, "down");
            Directory.CreateDirectory(target);
            // DownloadFile returns the saved path, which is the target folder joined with the
            // attachment's name.
            string saved = module.DownloadFile(url, target);
            Assert.Equal(Path.Combine(target, "zprava.txt"), saved);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(saved));

            module.FinishCase(0, "meddi", "P1", "Z1", "case-CLOUD-C", output);
            Assert.Equal("finished", Text(output, "/FinishCase/status"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void J008_11_CalendarOpensInTheBrowser()
        {
            // A fake xdg-open placed in this folder writes the url it receives to a file named
            // opened. This lets the browser launch be checked without a desktop.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string opener = Path.Combine(dir, "xdg-open");
            File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" > \"" + dir + "/opened\"\n");
            // The script must be executable to be found and run through PATH.
            System.Diagnostics.Process.Start("chmod", "+x " + opener).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // ':' is the Unix PATH separator. Prepending this folder makes the fake opener win
            // over any installed one.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                Assert.Equal("", module.OpenKalendar(0, "medevio", "P1", "Z1", "PAC-D", "2026-12-14T10:00", "CAL", "APP", "visit"));
                // The opener runs in its own process, so the file is polled: up to 50 tries 100 ms
                // apart, about 5 seconds in all.
                for (int i = 0; i < 50 && !File.Exists(dir + "/opened"); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal("http://127.0.0.1:8080/integration-server/medevio/calendar?pac=PAC-D&datetime=2026-12-14T10%3A00&calenid=CAL&appoinid=APP&activity=visit",
                    File.ReadAllText(dir + "/opened").Trim());
            }
            finally
            {
                // Restored even when an assertion fails. The environment is process-wide, so later
                // tests would otherwise find the fake opener.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void J008_16_PostgresUpgradeStateFromServercore()
        {
            // the WPF dialogs' non-window part: ErrorControlModel reads the state through the module's integration service
            dynamic service = module.GetType().GetField("integrationService", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(module);
            // dynamic binds both methods at run time, so the service type need not be referenced.
            // Each call returns an XmlDocument whose root carries isMigrationNeeded.
            XmlDocument before = service.UpgradePostgresStatus();
            // The order matters: the status read first reports a migration is needed, and once the
            // upgrade is started it reports false.
            XmlDocument started = service.UpgradePostgres();
            Assert.Equal("true", before.DocumentElement.GetAttribute("isMigrationNeeded"));
            Assert.Equal("false", started.DocumentElement.GetAttribute("isMigrationNeeded"));
        }

        [Fact]
        public void J008_17_CommandsFromTheLocalServer()
        {
            // Before IntegraceInit nothing serves commands, and GetCommands returns "error".
            Assert.Equal("error", module.GetCommands("medevio", "P1", "Z1", "", new DOMDocument60Class()));
            module.IntegraceInit("medevio");
            // a second init keeps the running server (it asked for the same port)
            Assert.Equal("", module.IntegraceInit("medevio"));
            string seen = null;
            // The observable yields the id of each accepted command. The subscription ends with
            // the using block.
            using (((IObservable<string>)module.GetCommandObs()).Subscribe(id => seen = id))
            using (var client = new WebClient())
            {
                // A valid JSON command is answered with a body that contains its id.
                Assert.Contains("\"c1\"", client.UploadString("http://127.0.0.1:18099/", "{\"id\":\"c1\",\"action\":\"openpatient\",\"pac\":\"PAC-E\"}"));
                // A body that isn't JSON gets 400. WebClient raises this as a WebException that
                // carries the response.
                var refused = Assert.Throws<WebException>(() => client.UploadString("http://127.0.0.1:18099/", "no json"));
                Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)refused.Response).StatusCode);
            }
            Assert.Equal("c1", seen);
            var output = new DOMDocument60Class();
            Assert.Equal("", module.GetCommands("medevio", "P1", "Z1", "", output));
            Assert.Equal("PAC-E", Text(output, "/commands/command[id='c1']/pac"));
            // Committing an unknown id throws, while the received c1 commits with an empty return.
            Assert.Throws<ArgumentException>(() => module.CommitCommand(0, "nosuch"));
            Assert.Equal("", module.CommitCommand(0, "c1"));
            // After the commit, the last committed command can be read back together with its
            // action.
            Assert.Equal("", module.PeekCommandLastResult(0, output));
            Assert.Equal("openpatient", Text(output, "/command/action"));
            // A committed command no longer appears in the list.
            module.GetCommands("medevio", "P1", "Z1", "", output);
            Assert.Null(Text(output, "/commands/command"));
        }

        [Fact]
        public void J008_19_DocumentShowsInTheViewer()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".html");
            File.WriteAllText(file, "<html><body>Zpráva pro pacienta</body></html>");
            string shown = null;
            EventHandler idle = null;
            // The handler acts on the first visible form. It unhooks itself, takes the text of the
            // webview control's first child, and closes the form. The assertion after ViewDocument
            // relies on shown having been set while the window was up.
            idle = (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (form == null)
                    return;
                // Unhooked before closing, so later idle events don't act on any other form.
                Application.Idle -= idle;
                // Matched by full type name, since that control type isn't referenced here.
                Control view = form.Controls.Cast<Control>().FirstOrDefault(c => c.GetType().FullName == "Dialog.Webview.WebviewControl");
                shown = view?.Controls[0].Text;
                form.Close();
            };
            Application.Idle += idle;
            module.ViewDocument(file);
            File.Delete(file);
            Assert.Contains("Zpráva pro pacienta", shown);
        }
    }
}
