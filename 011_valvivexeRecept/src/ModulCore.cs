using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eRecept
{
    /// <summary>
    /// Jádro modulu - údaje o serveru a přihlášeném uživateli
    /// </summary>
    [ComVisible(false)]
    public class ModulCore : lib.Certificates.ICertificateRepositoryFactoryCore, IServerIDInitializeDoc
    {
        /// <summary>
        /// Uživatel není přihlášen.
        /// </summary>
        public const int USERNOTLOGGED = -1;

        public XmlElement initializeDoc { get; set; }

        public string ClientVer { get; }

        /// <summary>
        /// -1 (USERNOTLOGGED) until Login succeeds.
        /// </summary>
        public int AisUserId { get; private set; } = USERNOTLOGGED;

        public string AisAuthUserId { get; private set; } = String.Empty;

        public ModulCore(string clientVer)
        {
            ClientVer = clientVer;
        }

        /// <summary>
        /// 	Jméno serveru z initializeDoc/ServerName (null před Initialize)
        /// </summary>
        public string ServerName => initializeDoc?.SelectSingleNode("ServerName")?.InnerText;

        /// <summary>
        /// 	Port serveru z initializeDoc/ServerPort
        /// </summary>
        public string ServerPort => initializeDoc?.SelectSingleNode("ServerPort")?.InnerText;

        /// <summary>
        /// 	Načtení XML initializeDoc
        /// </summary>
        internal void Initialize(XmlElement initializeDoc)
        {
            this.initializeDoc = initializeDoc;
        }

        /// <summary>
        /// Provede přihlášení uživatele
        /// </summary>
        /// <param name="userId">ID uživatele nebo ve tvaru 123|type=userPassword</param>
        public void Login(string userId)
        {
            TraceHelper.WriteLine(this, "+", "Login", userId?.Split('|')[0]);
            if (String.IsNullOrWhiteSpace(userId))
            {
                AisUserId = USERNOTLOGGED;
                AisAuthUserId = String.Empty;
            }
            else
            {
                // The limit of 2 keeps further '|' in the template.
                string[] userAuthUser = userId.Split(new[] { '|' }, 2);
                if (!Int32.TryParse(userAuthUser[0], out int userIdInt))
                    throw new ArgumentException("Očekáváno číslo uživatele.", "userId");
                AisAuthUserId = userAuthUser.Length > 1 ? userAuthUser[1] : String.Empty;
                AisUserId = userIdInt;
            }
            if (String.IsNullOrWhiteSpace(AisAuthUserId))
                AisAuthUserId = AisUserId.ToString();
            TraceHelper.WriteLine(this, "-", "Login");
        }
    }
}
