using System.Xml;
using valvivex.eNeschopenka.dto;

namespace valvivex.eNeschopenka.xmlSender
{
    /// <summary>
    /// Parametry jednoho odeslání SOAP zprávy: zpráva, cíl, SOAP akce, klientský certifikát a vstup volání
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SenderParams
    {
        public CsszXmlWriter Message { get; private set; }
        public string Url { get; private set; }
        public string SoapAction { get; private set; }
        public CertificateInfo SslClientCertificate { get; private set; }
        public CsszServerType ServerType { get; private set; }
        public string ValvivexSoapAction { get; private set; }
        public IParams Input { get; private set; }
        public string Version { get { return Globals.XsdVersion; } }

        /// <summary>
        /// Přímá cesta na ČSSZ (bez VALVIVEX serveru)
        /// </summary>
        public bool IsDirect { get { return ServerType == CsszServerType.OSTRE_ULOZISTE || ServerType == CsszServerType.TESTOVACI_ULOZISTE; } }

        /// <summary>
        /// Adresa požadavku: přímo Url, přes server Url + akce serveru
        /// </summary>
        public string RequestUrl { get { return IsDirect ? Url : Url + ValvivexSoapAction; } }

        public SenderParams(CsszXmlWriter message, string url, string soapAction, CertificateInfo sslClientCertificate, CsszServerType serverType, string valvivexSoapAction, IParams input)
        {
            Message = message;
            Url = url;
            SoapAction = soapAction;
            SslClientCertificate = sslClientCertificate;
            ServerType = serverType;
            ValvivexSoapAction = valvivexSoapAction;
            Input = input;
        }

        public void ToXml(string elementName, XmlWriter w)
        {
            Input.ToXml(elementName, w);
        }
    }
}
