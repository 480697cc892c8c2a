using valvivex.eneschopenka.logger;
using System;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Vstupní nastaveni nasčítání detailu případu
    /// </summary>
    public class RestoreSetting : IDisposable
    {
        /// <summary>
        /// XML lékaře
        /// </summary>
        public string XmlUser;
        /// <summary>
        /// Číslo rozhodnutí Eneschopenka
        /// </summary>
        public string CisloRozhodnuti;
        /// <summary>
        /// Icpe Zaměstnavatele
        /// </summary>
        public string Icpe;
        /// <summary>
        /// True = načítá celý detail případu
        /// </summary>
        public bool UseDetailPripadu;
        /// <summary>
        /// Nastavení práce s certifikáty serveru
        /// </summary>
        public ServerCertificatePolicy serverCertificate;

        /// <summary>
        /// Uvolní paměť
        /// </summary>
        public void Dispose()
        {
            // Only drops the reference to the policy; the object itself is not disposed. The other
            // fields are left as they are.
            if (serverCertificate != null) serverCertificate = null;
        }
    }
}
