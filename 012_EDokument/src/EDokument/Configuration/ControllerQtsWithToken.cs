using System;
using System.Net;
using System.Xml;
using EDokument.Tools;
using valvivex.lib.Token;

namespace EDokument.Configuration
{
    /// <summary>
    /// VALVIVEX QTS s tokenem hostitele: token z ITokenService (data/token) a licence rozšíření,
    /// kterou potvrzuje licenční služba.
    /// </summary>
    class ControllerQtsWithToken
    {
        private string currentlyUsedToken;
        private bool? licenseExist;

        /// <summary>
        /// Tokenová služba hostitele (Starter.SetTokenService).
        /// </summary>
        internal ITokenService QtsAuthTokenService { get; set; }

        /// <summary>
        /// Adresa licenční služby; nastavení "EDokument.LicenseUrl", jinak výchozí.
        /// </summary>
        internal string UrlLicense
        {
            get
            {
                string url = Settings.Get("EDokument.LicenseUrl");
                return string.IsNullOrEmpty(url) ? "https://license.token-timestamp.example/license/qts" : url;
            }
        }

        internal bool ServiceIsImplemented
        {
            get { return QtsAuthTokenService != null; }
        }

        /// <summary>
        /// Platný token; po ClearCurrentlyUsedToken si vyžádá nový.
        /// </summary>
        internal string AuthToken
        {
            get
            {
                if (!ServiceIsImplemented)
                {
                    throw new InvalidOperationException("Tokenová služba hostitele není nastavena.");
                }
                if (string.IsNullOrEmpty(currentlyUsedToken))
                {
                    currentlyUsedToken = tokenFromXml(QtsAuthTokenService.DejToken(true));
                }
                return currentlyUsedToken;
            }
        }

        /// <summary>
        /// Zahodí používaný token; s requestNew si hned vyžádá nový.
        /// </summary>
        internal void ClearCurrentlyUsedToken(bool requestNew)
        {
            currentlyUsedToken = null;
            if (requestNew && ServiceIsImplemented)
            {
                currentlyUsedToken = tokenFromXml(QtsAuthTokenService.VyzadejToken(true));
            }
        }

        /// <summary>
        /// Instalace má licenci na rozšíření VALVIVEX QTS (dotaz licenční služby s tokenem, výsledek se pamatuje).
        /// Bez odpovědi služby licence není.
        /// </summary>
        internal bool LicenseExist
        {
            get
            {
                if (!ServiceIsImplemented)
                {
                    return false;
                }
                if (licenseExist == null)
                {
                    try
                    {
                        using (WebClient client = new WebClient())
                        {
                            client.Headers[HttpRequestHeader.Authorization] = "Bearer " + AuthToken;
                            licenseExist = client.DownloadString(UrlLicense).Trim() == "1";
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceHelper.WriteLine(this, "x", "LicenseExist", ex);
                        licenseExist = false;
                    }
                }
                return licenseExist.Value;
            }
        }

        private static string tokenFromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNode token = doc.SelectSingleNode("/data/token");
            if (token == null || string.IsNullOrEmpty(token.InnerText))
            {
                throw new ApplicationException("Tokenová služba nevrátila token.");
            }
            return token.InnerText;
        }
    }
}
