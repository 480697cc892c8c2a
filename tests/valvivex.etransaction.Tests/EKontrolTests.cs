/*
 * Loads the "ecommunication" module through ModuleInitializer as the host does, then tests its
 * factory of sub-module starters and EKontrolStarter against a stub B2B server on a free port.
 * Module runs the gated Initialize and Login by reflection and injects the host services. EKontrol
 * creates the starter by name, points its B2B URL at the stub, and initializes it with employee
 * and edition data. The facts cover start and stop, single questions, the combined check against
 * AIS data (also through AisHost.exe in a child process), bubbles, lite refusals, input errors and
 * the cache. The "ekontrol" collection keeps these tests from running in parallel with DialogTests
 * over the shared static LocalPersistor.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using ECommunication.EKontrol;
using ECommunication.EKontrol.AIS;
using ECommunication.EKontrol.XML;
using ECommunicationServer;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using raldezo;
using VALVIVEX.Tools.Exceptions;
using Xunit;

namespace valvivex.etransaction.Tests
{
    /// <summary>
    /// Module "ecommunication" loaded as AisHost does (ModuleInitializer, InitializeDoc, Login, host services), its
    /// sub-module starters by name, and 003's EKontrolStarter against StubServer's B2B stand-in on a free port.
    /// </summary>
    [Collection("ekontrol")]
    public class EKontrolTests : IDisposable
    {
        private const string Insured = "8001011238";      // in the stand-in's register, insured, capitation at ICP 12345678
        /// <summary>
        /// The date for every question; the cache fact relies on the following day not being
        /// cached.
        /// </summary>
        private static readonly DateTime KDatu = new DateTime(2024, 5, 1);
        private readonly int port;
        private readonly HttpListener server;

        public EKontrolTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = StubServer.Program.Start(port);
            // Cleared here as well as in Dispose, because the static may still hold a persistor
            // left by another test.
            ClientContext.LocalPersistor = null;
        }

        public void Dispose()
        {
            server.Close();
            ClientContext.LocalPersistor = null;
        }

        /// <summary>ECommunicationStarter created and set up as the host does.</summary>
        internal static object Module()
        {
            var initializer = new ModuleInitializer("ecommunication");
            Assembly assembly = Assembly.Load(ModuleInitializer.GetAssemblyName("ecommunication"));
            object starter = Activator.CreateInstance(assembly.GetType(ModuleInitializer.GetTypeName("ecommunication"), true));
            Version version = assembly.GetName().Version;
            // Failing here makes a gate refusal stop the test instead of leaving a
            // half-initialized module.
            Assert.True(initializer.IsInitPossible(version));
            var manifest = new XmlDocument();
            manifest.LoadXml("<aisDb><aisType>PCDOKTOR</aisType><aisUrl>cache://127.0.0.1/PCDOKTOR</aisUrl></aisDb>");
            XmlElement doc = initializer.GenerateInitializeElement(Guid.NewGuid().ToString(), manifest.DocumentElement, "PCDOKTOR",
                "cache://127.0.0.1/PCDOKTOR", "127.0.0.1", "18080", false, null, null, null);
            // The starter is held as object, so Initialize and Login are reached by reflection;
            // Login gets user "1".
            starter.GetType().GetMethod("Initialize").Invoke(starter, new object[] { doc });
            Assert.True(initializer.IsLoginPossible(version));
            starter.GetType().GetMethod("Login").Invoke(starter, new object[] { "1" });
            initializer.InicializeModule(starter, new HostServices.AlcatrazService(), new HostServices.TokenService());
            return starter;
        }

        /// <summary>
        /// Calls the module's factory by name, which returns null for an unknown name.
        /// </summary>
        internal static object CreateObject(object module, string name) =>
            module.GetType().GetMethod("CreateObject").Invoke(module, new object[] { name });

        private EKontrolStarter EKontrol(bool lite)
        {
            var ekontrol = (EKontrolStarter)CreateObject(Module(), "ecommunication.ekontrol.ekontrolstarter");
            var settings = new ClientSettings();
            settings.CommunicationSettings.LocalServerSettings.B2BUrl = "http://127.0.0.1:" + port + "/B2BProxy/HttpProxy/";
            // The employee given here is what the cache fact later finds stamped on each stored
            // record.
            ekontrol.Initialize(settings, new InitData { Employee = "lekar1", User = "admin", IsLiteEdition = lite });
            return ekontrol;
        }

        [Fact]
        public void J008_01_SubModuleStartersByName()
        {
            object module = Module();
            // Lower-case and mixed-case full type names both resolve, so the factory matches names
            // case-insensitively.
            Assert.IsType<valvivex.eneschopenka.EpnStarter>(CreateObject(module, "valvivex.eneschopenka.epnstarter"));
            Assert.IsType<EKontrolStarter>(CreateObject(module, "ECommunication.EKontrol.EKontrolStarter"));
            // eMessage (stand-in, version above 1.0.0.58) gets the module's InitializeDoc
            var sms = Assert.IsType<EMessage.Sms.Starter>(CreateObject(module, "emessage.sms.starter"));
            // The server comes from the ServerName and ServerPort written by Module, not from the
            // stub's port.
            Assert.Equal("127.0.0.1:18080", sms.Server);
            Assert.Null(CreateObject(module, "no.such.starter"));
        }

        [Fact]
        public void J003_27_StartAndStop()
        {
            EKontrolStarter ekontrol = EKontrol(false);
            Assert.Equal("lekar1", ekontrol.Employee);
            Assert.False(ekontrol.IsLiteEdition);
            // The persistor is built from an assembly-qualified type name and lands in the static
            // ClientContext.LocalPersistor.
            ekontrol.CreateLocalPersistorByName(typeof(HostServices.EKontrolCache).AssemblyQualifiedName, "mem");
            Assert.IsType<HostServices.EKontrolCache>(ClientContext.LocalPersistor);
            // Close aborts and ends an operation still registered, so its cookie is gone
            string cookie = ekontrol.BeginInvoke(new operaceType { cpoj = Insured, keDni = KDatu, pozadavek_prubehpojisteni = true }, c => { }, null, null);
            ekontrol.Close();
            Assert.Throws<ArgumentException>(() => ekontrol.PopAsyncResult(cookie, out operaceOdpovedType _));
            // Initialize rejects InitData carrying an empty ValvivexServer descriptor.
            Assert.Throws<ArgumentException>(() => ekontrol.Initialize(new ClientSettings(), new InitData { ValvivexServer = new ValvivexServerDescriptor() }));
        }

        [Fact]
        public void J003_28_OneQuestion()
        {
            EKontrolStarter ekontrol = EKontrol(false);
            // The padding around the number shows that input is trimmed. stavVyrizeniPozadavku 1
            // marks an answered request, as against 0 for the input error below.
            var pojisteni = ekontrol.Get_stavPojisteniB2B(" " + Insured + " ", KDatu, "Novák");
            Assert.Equal(1, pojisteni.stavVyrizeniPozadavku);
            Assert.Equal("P", pojisteni.stavPojisteni.stav);
            Assert.Equal("111", pojisteni.stavPojisteni.kodPojistovny);
            // insured until 2022-06-30 in the register
            Assert.Equal("U", ekontrol.Get_stavPojisteniB2B("7552150001", KDatu, null).stavPojisteni.stav);

            var kapitace = ekontrol.Get_InfoRegPojKeKapitaciB2B(Insured, KDatu);
            Assert.Equal("12345678", kapitace.kapitace.ICP);
            Assert.Equal(new DateTime(2015, 3, 1), kapitace.kapitace.datumRegistrace);

            var smlouva = ekontrol.Get_stavSmlouvyICPICPPB2B("12345678", KDatu);
            Assert.Equal("001", smlouva.stavSmlouvyPZP.odbornost);
            Assert.Equal(12000, smlouva.stavSmlouvyPZP.psc);
            // An ICP containing a letter throws ArgumentException.
            Assert.Throws<ArgumentException>(() => ekontrol.Get_stavSmlouvyICPICPPB2B("12A", KDatu));
        }

        [Fact]
        public void J003_29_CombinedCheckAgainstAisData()
        {
            EKontrolStarter ekontrol = EKontrol(false);
            var op = new operaceType
            {
                cpoj = Insured, keDni = KDatu, icp = "12345678",
                pozadavek_prubehpojisteni = true, pozadavek_stavkapitace = true, pozadavek_stavsmlouvy = true, pozadavek_porovnani = true,
                aisData = new aisDataType
                {
                    stavPojisteni = new stavPojisteniAIS { kodPojistovny = "205" },
                    kapitace = new kapitaceAIS { ICP = "12345678" },
                }
            };
            // One Invoke returns a section per requested part. porovnani lists each property where
            // aisData disagrees with the server; here only the insurer code differs, 205 given
            // against 111 answered.
            operaceOdpovedType odpoved = ekontrol.Invoke(op, null, null, null);
            Assert.Equal("P", odpoved.prubehpojisteni.ServerResponse.stavPojisteni.stav);
            Assert.Equal("12345678", odpoved.stavkapitace.ServerResponse.kapitace.ICP);
            Difference d = Assert.Single(odpoved.porovnani);
            Assert.Equal("stavPojisteni.kodPojistovny", d.Property);
            Assert.Equal("205", d.AisValue);
            Assert.Equal("111", d.ZpValue);

            // the same asynchronously from the host (AisHost.exe): its callback prints the cookie, PopAsyncResult gives the answer once
            string dir = Path.Combine(Path.GetTempPath(), "ekontrol-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The temp folder is the child's working directory, so the command line names the
            // files only by their short names.
            File.WriteAllText(Path.Combine(dir, "cs.xml"), "<ClientSettings><CommunicationSettings><LocalServerSettings><B2BUrl>http://127.0.0.1:" + port + "/B2BProxy/HttpProxy/</B2BUrl></LocalServerSettings></CommunicationSettings></ClientSettings>");
            File.WriteAllText(Path.Combine(dir, "init.xml"), "<InitData><Employee>lekar1</Employee></InitData>");
            using (var writer = XmlWriter.Create(Path.Combine(dir, "op.xml")))
                new XmlSerializer(typeof(operaceType)).Serialize(writer, op);
            var host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Path.GetDirectoryName(new Uri(typeof(EKontrolTests).Assembly.CodeBase).LocalPath), "..", "..", "AisHost", "debug", "AisHost.exe")
                + "\" ecommunication CreateObject ecommunication.ekontrol.ekontrolstarter then Initialize cs.xml init.xml + BeginInvoke op.xml - - - + sleep 3000 + PopAsyncResult 1 + PopAsyncResult 1")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = dir });
            // Stderr is read asynchronously while stdout is read to the end, so that neither pipe
            // fills up and blocks the child.
            var error = host.StandardError.ReadToEndAsync();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            // The first cookie is 1. The first pop prints the answer with the disagreement, and
            // the second finds the cookie gone and reports it on stderr.
            Assert.Contains("TaskAsyncCallback(asyncCookie: 1)", output);
            Assert.Contains("<kodPojistovny>111</kodPojistovny>", output);
            Assert.Contains("<neshoda hodnota=\"stavPojisteni.kodPojistovny\" aisValue=\"205\" zpValue=\"111\"", output);
            Assert.Contains("Invalid cookie '1'", error.Result);
        }

        [Fact]
        public void J003_32_ResultsAsBubbles()
        {
            EKontrolStarter ekontrol = EKontrol(false);
            var display = new HostServices.NotificationDisplay(null);
            ekontrol.NotificationDisplay = display;
            // The AIS insurer code 205 differs from the 111 that is served, so the bubble must
            // flag a difference.
            var task = new ECommunication.EKontrol.ClientTasks.stavPojisteniB2BClientTask(Insured, KDatu) { CeleJmenoPojistence = "Jan Novák", AISData = new stavPojisteniAIS { kodPojistovny = "205" } };
            ekontrol.Invoke(new ECommunication.EKontrol.ClientTasks.B2BClientTask[] { task });
            ekontrol.ShowBubble(new ECommunication.EKontrol.ClientTasks.B2BClientTask[] { task });
            // Exactly one bubble is shown for the one task.
            string html = Assert.Single(display.Shown);
            Assert.Contains(Insured, html);
            Assert.Contains("eK_a.png", html);   // a difference in the insurer is an error
            Assert.Throws<ArgumentNullException>(() => ekontrol.ShowCommonMessageBubble("x", null, null, null, MessageIcon.Success));
        }

        [Fact]
        public void Lite_RefusesCapitationAndContract()
        {
            EKontrolStarter ekontrol = EKontrol(true);
            Assert.Throws<UserException>(() => ekontrol.Get_InfoRegPojKeKapitaciB2B(Insured, KDatu));
            Assert.Throws<UserException>(() => ekontrol.Get_stavSmlouvyICPICPPB2B("12345678", KDatu));
            // in a combined check the refused parts carry the error, the insurance status is still asked
            var odpoved = ekontrol.Invoke(new operaceType { cpoj = Insured, keDni = KDatu, icp = "12345678", pozadavek_prubehpojisteni = true, pozadavek_stavkapitace = true, pozadavek_stavsmlouvy = true }, null, null, null);
            // Inside a combined Invoke the refusals are not thrown; each refused part records the
            // exception type by name.
            Assert.Equal(typeof(UserException).FullName, odpoved.stavkapitace.exception.TypeOfException);
            Assert.Equal(typeof(UserException).FullName, odpoved.stavsmlouvy.exception.TypeOfException);
            Assert.Equal("P", odpoved.prubehpojisteni.ServerResponse.stavPojisteni.stav);
        }

        [Fact]
        public void Answers_InputErrorsAndCache()
        {
            EKontrolStarter ekontrol = EKontrol(false);
            // a birth number failing modulo 11 is an input error of the insurer, no status
            var chyba = ekontrol.Get_stavPojisteniB2B("8001011234", KDatu, null);
            // 0 marks a request that was not handled, unlike the 1 of a normal answer.
            Assert.Equal(0, chyba.stavVyrizeniPozadavku);
            Assert.Null(chyba.stavPojisteni);

            // the host's cache (stubs/HostServices), named as the AIS names its own
            ekontrol.CreateLocalPersistorByName("HostServices.EKontrolCache, HostServices", "");
            // Returns the instance that was created from the type name.
            var persistor = (HostServices.EKontrolCache)ekontrol.LocalPersistor;
            ekontrol.Get_stavPojisteniB2B(Insured, KDatu, null);
            // One question stores one record, typed as an insurance-status answer, keyed by the
            // number and stamped with the InitData employee.
            CacheRecord saved = Assert.Single(persistor.Records);
            Assert.Equal(RecordType.B2BStavPojisteni, saved.Type);
            Assert.Equal(Insured, saved.Key);
            Assert.Equal("lekar1", saved.Employee);
            // answered from the cache while the service is gone; another date is not in the cache
            server.Stop();
            // After Stop the stub no longer answers, so this date comes from the cache while the
            // next day must go to the network and throws WebException.
            Assert.Equal("P", ekontrol.Get_stavPojisteniB2B(Insured, KDatu, null).stavPojisteni.stav);
            Assert.Throws<WebException>(() => ekontrol.Get_stavPojisteniB2B(Insured, KDatu.AddDays(1), null));
        }
    }
}
