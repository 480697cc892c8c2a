/*
 * Builds the per-request user context from a user XML document: it reads required identity
 * elements, checks the server id against the allowed set, collects the SSL client and personal
 * certificate details, and fills the request header sent with each call. Missing required elements
 * raise CsszException with the customer error code, while optional ones leave fields null or
 * empty. The constructed object registers itself in Globals.User and owns the UserXml and
 * certificate objects it disposes.
 */
using System;
using System.Xml;
using valvivex.eNeschopenka.dto;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Třída obsahující header a request pro uživatelské parametry
    /// </summary>    
    [System.Runtime.InteropServices.ComVisible(false)]
    public class User : IDisposable
    {
        public readonly string SWNazev;
        public readonly string VerzeRozhrani;
        public readonly ServerID ServerID;
        public readonly string Icpe;
        public readonly UserXml originalXml;
        public readonly bool signXml;
        public CertificateInfo UserCertificate;
        public CertificateInfo SslClientCertificate { get; private set; }
        public PozadavekHlavicka PozadavekHlavicka { get; private set; }


        /// <summary>
        /// Returns true whenever the node exists, even if it is empty; Hodnota is "" when the node
        /// is missing or has no text.
        /// </summary>
        private bool elementExists(UserXml xmlUser, string elementPath, out string Hodnota)
        {
            Hodnota = "";
            XmlNode xn = xmlUser.SelectSingleNode(elementPath);
            if(xn != null && xn.FirstChild != null && !string.IsNullOrEmpty(xn.FirstChild.Value))
                Hodnota = xn.FirstChild.Value;
            return (xn != null);
        }
        /// <summary>
        /// Unlike the bool overload, this distinguishes a missing element (null) from a present but
        /// empty one ("").
        /// </summary>
        private string elementExists(UserXml xmlUser, string elementPath)
        {
            string hodnota;
            if(!elementExists(xmlUser, elementPath, out hodnota))
                hodnota = null;
            return hodnota;
        }
        /// <summary>
        /// Hodnota ends up 0 when the node is missing, empty or not a valid integer, because
        /// int.TryParse writes 0 on failure.
        /// </summary>
        private bool elementExists(UserXml xmlUser, string elementPath, out int Hodnota)
        {
            Hodnota = 0;
            XmlNode xn = xmlUser.SelectSingleNode(elementPath);
            if(xn != null && xn.FirstChild != null && !string.IsNullOrEmpty(xn.FirstChild.Value))
                int.TryParse(xn.FirstChild.Value, out Hodnota);
            return xn != null;
        }

        public User(UserXml xmlUser, CsszFunctionID funcId, IServerIDInitializeDoc initializeXml)
        {
            originalXml = xmlUser;
            // Assigned before any check, so Globals.User refers to this instance even if a later
            // check throws.
            Globals.User = this;
            // Only an absent element throws; an empty SWNazev element passes and leaves SWNazev as
            // "".
            if(!elementExists(xmlUser, "Uzivatel/SWNazev", out SWNazev))
                throw new CsszException((int)CsszErrId.Zakaznik, $"Chybí nebo není naplněn element Uzivatel/SWNazev");
            //za určitých okolností IČPE není hodnota IČPE (tzn. neplní se element Icpe v XML)
            if(funcId == CsszFunctionID.IkreDpnVratIcpe || funcId == CsszFunctionID.LpPodani || funcId == CsszFunctionID.LpStazeni)
                Icpe = elementExists(xmlUser, "Uzivatel/PZS/Ico");
            else
            {
                // For all other functions the Icpe element must exist; an absent Ico for the three
                // functions above only leaves Icpe null.
                if(!elementExists(xmlUser, "Uzivatel/PZS/Icpe", out Icpe))
                    throw new CsszException((int)CsszErrId.Zakaznik, $"Chybí nebo není naplněn element Uzivatel/Icpe");
            }
            // A present but non-numeric ServerID parses to 0 and is then judged by the switch like
            // any other number.
            if(!elementExists(xmlUser, "Uzivatel/ServerID", out int serverId))
                throw new CsszException((int)CsszErrId.Zakaznik, $"Chybí nebo není naplněn element Uzivatel/ServerID");
            else
            {
                switch(serverId)
                {
                    case (int)ServerIDs.serverIdProdSsl:
                    case (int)ServerIDs.serverIdProdValvivexServer:
                    case (int)ServerIDs.serverIdTestSsl:
                    case (int)ServerIDs.serverIdTestOffline:
                    case (int)ServerIDs.serverIdTestValvivexServer:
                    case (int)ServerIDs.serverIdOffline:
                        break;
                    default:
                        throw new CsszException((int)CsszErrId.Zakaznik, $"Povolené hodnoty elementu Uzivatel/ServerID jsou {(int)ServerIDs.serverIdProdSsl} = ostry ssl, " +
                            $"{(int)ServerIDs.serverIdOffline} = offline {(int)ServerIDs.serverIdProdValvivexServer} = cgmserver, {(int)ServerIDs.serverIdTestSsl} = test ssl, " +
                            $"{(int)ServerIDs.serverIdTestOffline} = test offline, {(int)ServerIDs.serverIdTestValvivexServer} = test cgmserver.");
                }
            }
            // The SSL certificate object is always created, even when no SSLCertifikat elements
            // exist, so later code can read its properties without a null check.
            SslClientCertificate = new CertificateInfo();
            // XmlDocument has already decoded entities once, so a "&quot;" still present here was
            // escaped twice in the file.
            if(elementExists(xmlUser, "Uzivatel/SSLCertifikat/Issuer", out string sslCertNameIssuer))
                SslClientCertificate.Issuer = sslCertNameIssuer.Replace("&quot;", "\"");
            if(elementExists(xmlUser, "Uzivatel/SSLCertifikat/SerialNumber", out string sslCertNameSerialNumber))
                SslClientCertificate.SerialNumber = sslCertNameSerialNumber;
            // Thumbprints are uppercased so they compare equal regardless of the case used in the
            // XML.
            if(elementExists(xmlUser, "Uzivatel/SSLCertifikat/Hash", out string certificateThumbprint))
                SslClientCertificate.HashString = certificateThumbprint.ToUpper();
            // ServerID receives the SSL thumbprint, so the SSL certificate elements must be read
            // before this line.
            ServerID = new ServerID(serverId, initializeXml, SslClientCertificate != null ? SslClientCertificate.HashString : null);
            // The personal certificate is created only when one of its four elements exists and
            // stays null otherwise.
            if(elementExists(xmlUser, "Uzivatel/OsobniCertifikat/Hash", out certificateThumbprint))
            {
                if(UserCertificate == null)
                    UserCertificate = new CertificateInfo();
                UserCertificate.HashString = certificateThumbprint.ToUpper();
            }
            if(elementExists(xmlUser, "Uzivatel/OsobniCertifikat/Issuer", out string issuer))
            {
                if(UserCertificate == null)
                    UserCertificate = new CertificateInfo();
                UserCertificate.Issuer = issuer.Replace("&quot;", "\"");
            }
            if(elementExists(xmlUser, "Uzivatel/OsobniCertifikat/SerialNumber", out string serialNumber))
            {
                if(UserCertificate == null)
                    UserCertificate = new CertificateInfo();
                UserCertificate.SerialNumber = serialNumber;
            }
            if(elementExists(xmlUser, "Uzivatel/OsobniCertifikat/Pin", out string Pin))
            {
                if(UserCertificate == null)
                    UserCertificate = new CertificateInfo();
                UserCertificate.Pin = Pin;
            }
            if(elementExists(xmlUser, "Uzivatel/VerzeRozhrani", out string verzeRozhrani))
                VerzeRozhrani = verzeRozhrani;
            elementExists(xmlUser, "Uzivatel/SignRequired", out string podpis);
            // Missing SignRequired yields "", so signing is off; only "true" in any case or "1"
            // turns it on, and "yes" does not.
            signXml = podpis.ToLower() == "true" || podpis.ToLower() == "1";
            // The function id's enum name becomes the header's operation name, and Icpe becomes
            // the client id.
            PozadavekHlavicka = new PozadavekHlavicka(funcId.ToString());
            PozadavekHlavicka.KlientInfoElem.KlientId = Icpe;
            PozadavekHlavicka.PozadavekInfoElem.DuvodUcel = elementExists(xmlUser, "Uzivatel/PZS/DuvodUcel");
            // The Popis text is a format string whose {0} is replaced by Globals.ThisVersion, e.g.
            // "Klient {0}" becomes "Klient " plus the version; unbalanced braces make
            // string.Format throw.
            if(elementExists(xmlUser, "Uzivatel/PZS/Popis", out string pzsPopis))
                PozadavekHlavicka.PozadavekInfoElem.Popis = string.Format(pzsPopis, Globals.ThisVersion);
            // Each of these header fields is null when its element is absent.
            PozadavekHlavicka.KlientInfoElem.JmenoUzivatele = elementExists(xmlUser, "Uzivatel/PodpisUzivatele");
            PozadavekHlavicka.KlientInfoElem.OrganizaceInfoElem.NazevOrganizace = elementExists(xmlUser, "Uzivatel/PZS/NazevOrganizace");
            PozadavekHlavicka.KlientInfoElem.OrganizaceInfoElem.ICO = elementExists(xmlUser, "Uzivatel/PZS/Ico");
            PozadavekHlavicka.KlientInfoElem.OrganizaceInfoElem.VariabilniSymbol = elementExists(xmlUser, "Uzivatel/PZS/VS");
            PozadavekHlavicka.KlientInfoElem.OrganizaceInfoElem.CisloCertifikatu = SslClientCertificate.HashString;
            PozadavekHlavicka.KlientInfoElem.IdentifikatorDatoveSchranky = elementExists(xmlUser, "Uzivatel/PZS/DatovaSchranka");
        }

        /// <summary>
        /// Releases both certificates and clears the owned UserXml document; the header is only
        /// dropped.
        /// </summary>
        public void Dispose()
        {
            SslClientCertificate?.Dispose();
            UserCertificate?.Dispose();
            PozadavekHlavicka = null;
            originalXml?.Dispose();
        }
    }
}
