namespace valvivex.eneschopenka
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Xml;
    using valvivex.etransaction;

    /// <summary>
    /// Kniha eNeschopenek (starter podle ECommunicationStarter.CreateObject("valvivex.eneschopenka.epnstarter")):
    /// z InitializeDoc připraví klienta databáze epn.pg (podle AisDbid, jinak podle AisType/AisUrl).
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

        public void Dispose()
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|Dispose|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            initializeDoc = null;
        }
    }
}
