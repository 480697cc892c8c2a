/*
 * Exposes the Starter to COM through an automation-dual class interface. Initialize reads the
 * host's initialize document and builds a connection string from the server name, port and AIS
 * database id. Only when the document yields an eCommunication server version does it create an
 * EDavkyCli that talks to that server's ECommunicationService endpoint over basic HTTP. The
 * settings are then rebuilt around the base settings with that client or null, and they create the
 * SQLite persistor by type name. Before Initialize, ApplicationSettings lazily builds settings
 * without a client.
 */
namespace ECommunication
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.Xml;
    using ECommunication.eDavky;

    /// <summary>
    /// Startér modulu edavky: Starter nad knihou podání a schránkami v databázi MSQL (persistor ECommunicationSQLitePersistor),
    /// se stránkovanými seznamy ze serveru eCommunication, pokud jej manifest uvádí.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ComStarter : Starter, IDisposable
    {
        /// <summary>
        /// Switch named after the class in lower case ("comstarter") and enabled by default ("1");
        /// configuration can switch the interface tracing off.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ComStarter).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(ComStarter).ToString(), "1");

        private ComApplicationSettings applicationSettings;

        public ComStarter()
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+-ComStarter|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        /// <summary>
        /// Nastavení aplikace Starteru obalená ComApplicationSettings (persistor podle Initialize).
        /// </summary>
        public new IApplicationSettings ApplicationSettings
        {
            // Initialize replaces this field, so settings obtained before Initialize are a
            // separate object without an eDavky client.
            get { return applicationSettings ?? (applicationSettings = new ComApplicationSettings(base.ApplicationSettings, null, null)); }
        }

        public void Initialize(XmlElement initializeDoc)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+Initialize|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), initializeDoc != null ? initializeDoc.OuterXml : "null"));
            var doc = new caldeno.InitializeDocW(initializeDoc);
            // AisDbid in N format is 32 hex digits without hyphens, giving for example
            // ServerName=srv;ServerPort=8080;AisDbid= followed by those digits.
            string connectionString = string.Format("ServerName={0};ServerPort={1};AisDbid={2}", doc.ServerName, doc.ServerPort, doc.AisDbid.ToString("N"));

            EDavkyCli edavkyCli = null;
            Version serverVersion;
            // Without a server version, edavkyCli stays null and the settings get no server
            // client.
            if (doc.TryGetEcommunicationServerVersion(out serverVersion))
            {
                string url = string.Format("http://{0}:{1}/ecommunication/ecommunication-1/ECommunicationService.svc", doc.ServerName, doc.ServerPort);
                // Raising MaxReceivedMessageSize above WCF's 64 KB default keeps large list pages
                // from being rejected.
                var proxy = new EDavkyProxy(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(url), null) { ServerVersion = serverVersion };
                // The client's persistor and the one created by name below use the same connection
                // string.
                edavkyCli = new EDavkyCli(proxy, new ECommunicationSQLitePersistor.Persistor(connectionString));
            }
            applicationSettings = new ComApplicationSettings(base.ApplicationSettings, null, edavkyCli);
            // The assembly-qualified name lets the settings load the persistor type by reflection.
            applicationSettings.CreatePersistorByName(typeof(ECommunicationSQLitePersistor.Persistor).AssemblyQualifiedName, connectionString);
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Initialize|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), edavkyCli != null));
        }

        public void Login(string userId)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+-Login|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), userId));
        }

        public void Dispose()
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+-Dispose|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }
    }
}
