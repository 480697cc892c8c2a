/*
 * Holds the server data and the logged-in user data for the module, and exposes them through the
 * server and login-info interfaces. Initialize wraps the initialize XML element in InitializeDocW.
 * The server and AIS properties read from that wrapper, and they return null, an empty string or
 * an empty Guid until Initialize has run. Login parses the user string into a numeric user id and
 * an auth user id, which AisUserId and AisAuthUserId then report; before any Login these are -1
 * and empty. Login brackets its work with two trace lines that one switch controls.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using Guid = System.Guid;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Jádro modulu - údaje o serveru a přihlášeném uživateli
    /// </summary>
    [ComVisible(false)]
    public class ModulCore : lib.Certificates.ICertificateRepositoryFactoryCore, valvivex.lib.service.ILoginInfo, IServerIDInitializeDoc
    {
        /// <summary>
        /// Konstanty přihlášení.
        /// </summary>
        public static class LoginInfoConstants
        {
            /// <summary>
            /// Uživatel není přihlášen.
            /// </summary>
            public const int USERNOTLOGGED = -1;
        }

        /// <summary>
        /// Trace switch named after the lowercased class name, so configuration refers to it as
        /// modulcore; the default value "1" keeps it enabled unless configuration turns it off.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ModulCore).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(ModulCore).ToString(), "1");

        /// <summary>
        /// Wrapper that every server and AIS property reads; it stays null until Initialize, which
        /// also stores the raw element in initializeDoc.
        /// </summary>
        public InitializeDocW initializeXml { get; set; }

        public XmlElement initializeDoc { get; set; }

        private string _clientVer { get; set; }

        /// <summary>
        /// 	Výzva k připojení certifikačního modulu k aplikaci.
        /// </summary>
        public ModulCore(string clientVer)
        {
            _clientVer = clientVer;
        }

        #region IServerIDInitializeDoc Members

        /// <summary>
        /// 	Jméno serveru načteme z initializeDoc/DocFlowURL
        /// </summary>
        public string ServerName
        {
            get
            {
                // Returns null, not an empty string, before Initialize, unlike the AIS properties
                // below.
                if (this.initializeXml == null) return null;

                return this.initializeXml.ServerName;
            }
        }

        /// <summary>
        /// 	Port serveru načteme z initializeDoc/DocFlowURL
        /// </summary>
        public string ServerPort
        {
            get
            {
                if (this.initializeXml == null) return null;

                return this.initializeXml.ServerPort;
            }
        }

        public string ServerUrl
        {
            get
            {
                String result = "";

                if (this.ServerPort == "8080")
                {
                    result = String.Format(@"http://{0}:{1}/eneschopenka/", ServerName, ServerPort);
                }
                else
                {
                    result = String.Format(Globals.BaseUri, ServerName, ServerPort);
                }

                return result;
            }
        }
        #endregion

        #region ILoginInfo Members

        private string _authUserId { get; set; } = System.String.Empty;

        public string AisAuthUserId => _authUserId;

        public string AisType
        {
            get
            {
                if (this.initializeXml == null) return string.Empty;

                return this.initializeXml.AisType;
            }
        }

        public string AisUrl
        {
            get
            {
                if (this.initializeXml == null) return string.Empty;

                return this.initializeXml.AisUrl;
            }
        }

        public Guid AisDbId
        {
            get
            {
                if (this.initializeXml == null) return new Guid();

                return this.initializeXml.AisDbid;
            }
        }

        /// <summary>
        /// Starts at LoginInfoConstants.USERNOTLOGGED (-1) and changes only through Login.
        /// </summary>
        private int _userId { get; set; } = -1;

        /// <summary>
        /// 	Uživatel - propojení na klienta
        /// </summary>
        public int AisUserId => _userId;

        /// <summary>
        /// A new Guid per instance, written as 32 hex digits without hyphens, fixed for the
        /// object's lifetime.
        /// </summary>
        public string ClientId { get; } = System.Guid.NewGuid().ToString("N");

        public string ClientVer => _clientVer;

        public string CompName => System.Environment.MachineName;

        public string G2ExtendedInfo => string.Empty;

        #endregion

        /// <summary>
        /// 	Načtení XML initializeDoc
        /// </summary>
        /// <param name="initializeDoc"></param>
        internal void Initialize(System.Xml.XmlElement initializeDoc)
        {
            this.initializeXml = new InitializeDocW(initializeDoc);
            this.initializeDoc = initializeDoc;
        }

        /// <summary>
        /// Provede přihlášení uživatele
        /// </summary>
        /// <param name="userId">ID uživatele nebo type=userPassword ve tvaru 123|type=userPassword, kdy 'type' může být libovolné (např. password)</param>
        public void Login(string userId)
        {
            // Only the part before the first '|' is traced, so the text after the bar never
            // reaches the trace output.
            string userIdLog = userId?.Split('|')[0];

            Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|+" + "Login" + "|" + System.DateTime.Now.ToString("o") + "|" + userIdLog);

            int userIdInt;
            // A null or blank userId logs the user out: the id and the auth id become -1.
            if (String.IsNullOrWhiteSpace(userId))
            {
                userIdInt = LoginInfoConstants.USERNOTLOGGED;
                _authUserId = String.Empty;
            }
            else
            {
                String authUserId = userId;
                String credTemplate = String.Empty;
                char[] delimiterAuthUser = { '|' };

                if (userId.Contains(new String(delimiterAuthUser)))
                {
                    // Splits into at most two parts, so "123|type=a|b" yields user "123" and
                    // credential text "type=a|b".
                    String[] userAuthUser = userId.Split(delimiterAuthUser, 2);
                    authUserId = userAuthUser[0];
                    credTemplate = userAuthUser[1];
                }

                // A non-numeric user part throws before either field is assigned, so the previous
                // login state is kept.
                if (!System.Int32.TryParse(authUserId, out userIdInt))
                {
                    throw new System.ArgumentException("Očekáváno číslo uživatele.", "userId");
                }

                _authUserId = credTemplate;
            }

            _userId = userIdInt;

            // When there is no text after the bar, or the input is a plain number, the auth id
            // falls back to the numeric id: "123" gives "123", while "123|password" keeps
            // "password".
            if (System.String.IsNullOrWhiteSpace(_authUserId))
            {
                _authUserId = _userId.ToString();
            }

            Trace.WriteLineIf(ssIntf.Enabled, "[" + ssIntf.DisplayName + "]|-" + "Login" + "|" + System.DateTime.Now.ToString("o") + "|" + userIdLog);
        }
    }
}
