/*
 * Carries one outgoing SOAP request for the ČSSZ service: the XML payload, the SOAP action names,
 * the target server type and the display and offline flags. The constructor resolves the endpoint
 * URL at once through GetUrl. A misconfigured or unknown server type therefore fails while the
 * message is being created, before anything is sent.
 */
using System;
using valvivex.eNeschopenka.dto;


namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Soap zpráva pro server ČSSZ
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CsszMessageCustom: IDisposable
    {
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public CsszXmlWriter xmlCsszMessage { get; private set; }
        public string Url { get; private set; }
        public string SoapAction { get; private set; }
        public CsszServerType ServerType { get; private set; }

        /// <summary>
        /// The only publicly settable property; CreateWithSign sets it to the registered protocol
        /// number, or to -1 when registration failed.
        /// </summary>
        public int idProtokol { get; set; }

        public string ValvivexSoapAction { get; private set; }

        public bool ShowWaitForm { get; private set; }

        public bool IgnoreOfflineMod { get; private set; }

        public CsszMessageCustom(string soapAction, ServerID serverId, string version, CsszXmlWriter message, string valvivexSoapAction, bool showWaitForm, bool ingnoreOffline)
        {
            xmlCsszMessage = message;
            SoapAction = soapAction;
            ServerType = serverId.ID;
            Url = GetUrl(serverId);
            ValvivexSoapAction = valvivexSoapAction;
            ShowWaitForm = showWaitForm;
            IgnoreOfflineMod = ingnoreOffline;
        }

        /// <summary>
        /// Exports only the SOAP action, not the payload or URL.
        /// </summary>
        public void ToXml(string elementName, System.Xml.XmlWriter w)
        {
            w.WriteStartElement(elementName);

            w.WriteElementString("SoapAction", SoapAction);

            w.WriteEndElement();
        }

        public string GetUrl(ServerID serverId)
        {
            var uri = "";
            switch (serverId.ID)
            {
                case CsszServerType.OSTRE_ULOZISTE:
                    // produkční
                    uri = "https://ws.cssz.cz/B2B/";
                    break;
                case CsszServerType.TESTOVACI_ULOZISTE:
                    //testovaci produkcni
                    uri = "https://t-ws.cssz.cz/B2B/";
                    break;
                // Both CGM-server variants build the URL from the configured name and port; a
                // blank or whitespace value for either throws.
                case CsszServerType.TESTOVACI_VIA_CGMSERVER:
                case CsszServerType.OSTRE_VIA_CGMSERVER:
                    if (string.IsNullOrWhiteSpace(serverId.ServerName))
                        throw new ApplicationException(
                            "Spojení na cgmserver je špatně nakonfigurované. Není uveden ServerName.");
                    if (string.IsNullOrWhiteSpace(serverId.ServerPort))
                        throw new ApplicationException(
                            "Spojení na cgmserver je špatně nakonfigurované. Není uveden ServerPort.");

                    // Globals.BaseUri is used as a format string with ServerName as argument 0 and
                    // ServerPort as argument 1.
                    uri = string.Format(Globals.BaseUri, serverId.ServerName, serverId.ServerPort);
                    break;
                default:
                    // Any server type not listed above throws, so every new CsszServerType value
                    // needs a case here.
                    throw new ApplicationException("Neznámý typ datového úložiště.");
            }
            return uri;
        }
    }
}
