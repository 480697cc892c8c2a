namespace valvivex.etransaction
{
    using System;
    using System.Configuration;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Xml;

    using valvivex.lib.cgmserver;
    using valvivex.lib.service;
    using valvivex.lib.Token;

    /// <summary>
    /// The class provides object model for elektronickej transakcie
    /// </summary>
    [ComVisible(false)]
    public class ModulCore : ICgmserverInvokerCore2, ICgmserverInvokerCore, ILoginInfo, ILoginInfoGlobal, IGlobalApplicationConfiguration, valvivex.eneschopenka.etransaction.ICorporateAccountSapIdSupplier, valvivex.etransaction.MEDEVIO.MedevioHttpServer.MedevioHttpServerParent
    {
        /// <summary>
        /// Null until Initialize runs; every property below that reads it checks for null first.
        /// </summary>
        public InitializeDocW initializeXml;

        /// <summary>
        /// The ssIntf.
        /// </summary>
        private static readonly BooleanSwitch ssIntf = new BooleanSwitch(
            typeof(ModulCore).Name.ToLowerInvariant(),
            "Protokoluje rozhranni " + typeof(ModulCore).ToString(),
            "1");

        /// <summary>
        /// Unique identifier of client used in every communication from client to server
        /// </summary>
        private string clientId = Guid.NewGuid().ToString("N");

        private string _clientVer;

        private string _authUserId = string.Empty;

        private string _corporateAccountSapId;

        private string _g2ExtendedInfo;

        /// <summary>
        /// Stays -1 (USERNOTLOGGED) until Login parses a user number.
        /// </summary>
        private int _userId = LoginInfoConstants.USERNOTLOGGED;

        private string _prac;

        /// <summary>
        /// The Token Service.
        /// </summary>
        private ITokenService _tokenService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModulCore"/> class.
        /// </summary>
        /// <param name="clientVer">Client Version string from the Modul class.
        /// </param>
        public ModulCore(string clientVer)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("ClientVer> {0}", clientVer));

            _clientVer = clientVer;
        }

        /// <summary>
        /// Gets the unique user specification.
        /// </summary>
        public string AisAuthUserId
        {
            get
            {
                return _authUserId;
            }
        }

        /// <summary>
        /// Gets the Unique identifier of AIS database server.
        /// It has Empty identifier before initiation of the object <see cref="Initialize"/>
        /// </summary>
        public Guid AisDbId
        {
            get
            {
                if (initializeXml == null)
                {
                    return Guid.Empty;
                }

                return initializeXml.AisDbid;
            }
        }

        /// <summary>
        /// Gets the type of AIS. E.g. Anadat or Dentist
        /// </summary>
        public string AisType
        {
            get
            {
                if (initializeXml == null)
                {
                    return string.Empty;
                }

                // Once initialized, this throws when aisType is missing, because
                // InitializeDocW.AisType throws rather than returning empty.
                return initializeXml.AisType;
            }
        }

        /// <summary>
        /// Gets the URL that is used by the communication with the AIS server
        /// </summary>
        public string AisUrl
        {
            get
            {
                if (initializeXml == null)
                {
                    return string.Empty;
                }

                return initializeXml.AisUrl;
            }
        }

        /// <summary>
        /// Gets the AIS user id.
        /// It has value -1 before Login method is called.
        /// </summary>
        public int AisUserId
        {
            get
            {
                return _userId;
            }
        }

        /// <summary>
        /// Gets the unique identifier of currently active client. Parameter cannot
        /// be set by user. It is set in the constructor of ModulCore
        /// </summary>
        public string ClientId
        {
            get
            {
                return clientId;
            }
        }

        /// <summary>
        /// Gets the version of current client
        /// </summary>
        public string ClientVer
        {
            get
            {
                return _clientVer;
            }
        }

        /// <summary>
        /// Gets the Name of current client computer
        /// </summary>
        public string CompName
        {
            get { return valvivex.etransaction.Tools.Helper.RemoveDiacritics(Environment.MachineName); }
        }

        /// <summary>
        /// Gets or sets the corporate account ID.
        /// </summary>
        public string CorporateAccountSapId
        {
            // An explicitly set value wins; only when none is set is the id read from the token
            // service, and that read happens on every get, with no caching.
            get
            {
                string corporateAccountSapId = null;
                if (this._corporateAccountSapId == null)
                {
                    if (this._tokenService != null)
                    {
                        // Null is returned when there is no token service, the token is blank, or
                        // the parser returns null.
                        string token = this._tokenService.DejToken(true);
                        if (!string.IsNullOrWhiteSpace(token))
                        {
                            var tokenReader = this._tokenService.Parse(token);
                            if (tokenReader != null)
                            {
                                corporateAccountSapId = tokenReader.CorporateAccountSapId;
                            }
                        }
                    }
                }
                else
                {
                    corporateAccountSapId = this._corporateAccountSapId;
                }

                return corporateAccountSapId;
            }

            set
            {
                this._corporateAccountSapId = value;
            }
        }

        /// <summary>
        /// Gets or sets additional parameters from LOGON.XML dokument, needed for G2.
        /// </summary>
        public string G2ExtendedInfo
        {
            get
            {
                return this._g2ExtendedInfo;
            }

            set
            {
                this._g2ExtendedInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the ID praxe a clena Kolektivu, jejimž jménem je prováděna identifikace a akceptace
        /// </summary>
        public string Prac
        {
            get
            {
                return this._prac;
            }

            set
            {
                this._prac = value;
            }
        }

        /// <summary>
        /// Gets the server name
        /// </summary>
        public string ServerName
        {
            get
            {
                string serverName = initializeXml == null ? null : initializeXml.ServerName;

                // Only when the appSettings "proxy" key is exactly "1" is a null, empty or
                // "localhost" server name replaced with this machine's name.
                if ("1".Equals(ConfigurationManager.AppSettings["proxy"]))
                {
                    switch (serverName)
                    {
                        case null:
                        case "":
                        case "localhost":
                            serverName = Environment.MachineName;
                            break;
                    }
                }

                return serverName;
            }
        }

        /// <summary>
        /// Gets the server por th that is used by the communication with the AIS server
        /// </summary>
        public string ServerPort
        {
            get
            {
                if (initializeXml == null)
                {
                    return null;
                }

                return initializeXml.ServerPort;
            }
        }

        public string ServerUrl
        {
            get
            {
                string url = "";
                if (ServerPort == "8080")
                {
                    url = String.Format("http://{0}:{1}/", ServerName, ServerPort);
                }
                else
                {
                    url = String.Format("https://{0}:{1}/", ServerName, ServerPort);
                }
                return url;
            }
        }

        /// <summary>
        /// Logs the user in.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        public void Login(string userId)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+Login|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), userId));

            int aisUserId;
            // A blank userId logs the user out: the id becomes -1 and the auth id is set to "-1"
            // further down.
            if (string.IsNullOrWhiteSpace(userId))
            {
                aisUserId = LoginInfoConstants.USERNOTLOGGED;
                _authUserId = string.Empty;
            }
            else
            {
                string userIdNr = userId;
                string userIdWin = string.Empty;
                const char userIdSplitter = '|';

                if (userId.Contains(userIdSplitter.ToString()))
                {
                    // e-online musi provadet preposilani ORADDR ->
                    string[] arr = userId.Split(new char[] { userIdSplitter }, 2);
                    userIdNr = arr[0];
                    userIdWin = arr[1];
                }
                // A non-numeric number part throws before any state changes, so the previous login
                // stays in place.
                if (!Int32.TryParse(userIdNr, out aisUserId))
                {
                    throw new ArgumentException("Očekáváno číslo uživatele.", "userId");
                }
                // Without a '|' this sets the auth id to empty, and the fallback below then
                // replaces it with the numeric id.
                _authUserId = userIdWin;
            }

            _userId = aisUserId;
            // After a blank login _authUserId is empty here, so it falls back to "-1".
            if (string.IsNullOrWhiteSpace(_authUserId))
            {
                _authUserId = _userId.ToString();
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-Login|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), userId));
        }

        /// <summary>
        /// The initialize.
        /// </summary>
        /// <param name="initializeDoc">
        /// The initialize doc.
        /// </param>
        internal void Initialize(System.Xml.XmlElement initializeDoc)
        {
            // Each call replaces the wrapper, and later reads see only the new document.
            initializeXml = new InitializeDocW(initializeDoc);
        }

        internal void SetTokenService(valvivex.lib.Token.ITokenService tokenService)
        {
            this._tokenService = tokenService;
        }

        /// <summary>
        /// Contains extra constants for Login info in ICGMserverInvokerCore interface
        /// </summary>
        public static class LoginInfoConstants
        {
            /// <summary>
            /// Denotes that user still isn't logged on.
            /// </summary>
            public const int USERNOTLOGGED = -1;
        }
    }
}
