namespace valvivex.eneschopenka
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using valvivex.eneschopenka.Persistor;
    using valvivex.eneschopenka.UI;
    using valvivex.eneschopenka.UI.ConfigurationUser;
    using valvivex.eneschopenka.UI.DataModel;
    using valvivex.etransaction;
    using VALVIVEX.Tools.Helpers;
    using IStream = System.Runtime.InteropServices.ComTypes.IStream;

    /// <summary>
    /// Kniha eNeschopenek (starter podle ECommunicationStarter.CreateObject("valvivex.eneschopenka.epnstarter")):
    /// z InitializeDoc připraví klienta databáze epn.pg (podle AisDbid, jinak podle AisType/AisUrl); převezme a
    /// zkontroluje neschopenku z AISu (PrevezmiPn, ValidujPn), otevře hlavní okno knihy (fronta k odeslání a sklad)
    /// a konfiguraci uživatele pro jeho ICPE.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class EpnStarter : IDisposable
    {
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(EpnStarter).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(EpnStarter).ToString(), "1");

        private InitializeDocW initializeDoc;

        private string userId;

        public void Initialize(XmlElement initializeDoc)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+Initialize|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            if (initializeDoc == null)
            {
                throw new ArgumentNullException("initializeDoc");
            }
            this.initializeDoc = new InitializeDocW(initializeDoc);
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Initialize|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), this.initializeDoc));
        }

        public void Login(string userId)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|Login|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), userId));
            this.userId = userId;
        }

        public string UserId
        {
            get { return userId; }
        }

        /// <summary>
        /// Zkontroluje neschopenku z AISu (&lt;ePN&gt; s FormularHPN a Settings), výsledek kontrol zapíše do resultXml;
        /// platnou očísluje a uloží do knihy. Vrátí "id|ICPE vystavitele|pořadové číslo|CPN", neplatná "".
        /// </summary>
        public string PrevezmiPn(IStream messageXml, IStream resultXml)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+PrevezmiPn|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            EpnSqlClient epnSqlClient = openDb();
            try
            {
                UI.NonVisual.NonVisual nonVisual = new UI.NonVisual.NonVisual();
                nonVisual.EpnSqlClient = epnSqlClient;
                string ret = nonVisual.PrevezmiPn(new DataStreamFromComStream(messageXml), new DataStreamFromComStream(resultXml));
                Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-PrevezmiPn|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ret));
                return ret;
            }
            finally
            {
                epnSqlClient.Close();
            }
        }

        /// <summary>
        /// Kontroly neschopenky bez uložení; výsledek do resultXml, vrátí počet chyb (0 = platná).
        /// </summary>
        public int ValidujPn(IStream messageXml, IStream resultXml)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|ValidujPn|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            return new UI.NonVisual.NonVisual().ValidujPn(new DataStreamFromComStream(messageXml), new DataStreamFromComStream(resultXml));
        }

        /// <summary>
        /// Otevře knihu neschopenek uživatele (ICPE, id a jméno uživatele, pacient pro filtr): fronta k odeslání
        /// (fronta true), jinak sklad odeslaných.
        /// </summary>
        public void ShowMainForm(int hwnd, int icpe, int userId, string userJmeno, int pacientId, bool fronta)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+ShowMainForm|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), icpe, userId));
            EpnSqlClient epnSqlClient = openDb();
            try
            {
                UserProperties userProperties = new UserProperties();
                userProperties.Icpe = icpe;
                userProperties.UserId = userId;
                userProperties.UserJmeno = userJmeno;
                userProperties.PacientId = pacientId;
                ConfUser confUser = new ConfUser();
                confUser.LoadFromDb(epnSqlClient, userProperties);
                using (UI.MainFrm.MainFrm frm = new UI.MainFrm.MainFrm())
                {
                    frm.EpnSqlClient = epnSqlClient;
                    frm.UserProperties = userProperties;
                    frm.Confuser = confUser;
                    frm.WhereBegin = fronta ? PnMode.PnDoklMode : PnMode.PnSkladMode;
                    frm.ShowDialog(UIHelper.WindowFromHandle(new IntPtr(hwnd)));
                }
            }
            finally
            {
                epnSqlClient.Close();
            }
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-ShowMainForm|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
        }

        /// <summary>
        /// Konfigurace uživatele pro jeho ICPE (pobočka ČSSZ, e-mail, certifikát, server, číslování); uloží ji při OK.
        /// </summary>
        public bool ShowConfiguration(int hwnd, int icpe, int userId)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+ShowConfiguration|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), icpe, userId));
            EpnSqlClient epnSqlClient = openDb();
            try
            {
                UserProperties userProperties = new UserProperties();
                userProperties.Icpe = icpe;
                userProperties.UserId = userId;
                ConfUser confUser = new ConfUser();
                confUser.LoadFromDb(epnSqlClient, userProperties);
                return confUser.ShowConfiguration(hwnd, epnSqlClient, userProperties) == DialogResult.OK;
            }
            finally
            {
                epnSqlClient.Close();
            }
        }

        /// <summary>
        /// Připojí databázi epn.pg: podle AisDbid z InitializeDoc, bez něj podle AisType a AisUrl (zjistí ho server).
        /// </summary>
        private EpnSqlClient openDb()
        {
            if (initializeDoc == null)
            {
                throw new InvalidOperationException("Nebyl proveden Initialize.");
            }
            UIHelper.HostProduct = initializeDoc.AisType;
            EpnSqlClient epnSqlClient = new EpnSqlClient();
            if (initializeDoc.AisDbid != Guid.Empty)
            {
                epnSqlClient.InitByAisId(initializeDoc.AisDbid.ToString(), initializeDoc.ServerName, initializeDoc.ServerPort);
            }
            else
            {
                epnSqlClient.InitByAisUrl(initializeDoc.AisType, initializeDoc.AisUrl, initializeDoc.ServerName, initializeDoc.ServerPort);
            }
            epnSqlClient.Open();
            return epnSqlClient;
        }

        public void Dispose()
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|Dispose|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            initializeDoc = null;
        }
    }
}
