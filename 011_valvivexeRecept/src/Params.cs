/*
 * Holds everything needed to send one message to the server: the message, the endpoint URL, the
 * SOAP action, the client certificate, the authorization and token values, the version and the
 * server type. It also carries HTTP settings that have defaults. ToXml records only part of this:
 * the message, URL, action, certificate identifiers and version.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.eRecept
{
    /// <summary>
    /// Parametry pro odeslani zpravy na SUKL.
    /// </summary>
    /// <domainName>Params</domainName>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Params : IParams, ISendingParams
    {
        public readonly SuklMessageXml SuklMessage;
        public readonly string Url;
        public readonly string SoapAction;
        public readonly ICertificateInfo SslClientCertificate;
        public readonly string Authorization;
        public readonly string SuklToken;
        public readonly string Version;
        public readonly SuklServerType ServerType;
        /// <summary>
        /// The constructor overwrites this initializer with its httpMethod argument, so passing
        /// null leaves HttpMethod null rather than POST.
        /// </summary>
        public string HttpMethod = "POST";

        public string ContentType = @"text/xml; charset=utf-8";
        public string AcceptType = @"text/xml; charset=utf-8";
        /// <summary>
        /// HttpTimeout, ContentType, AcceptType and UseSslCertificate are not constructor
        /// arguments; they keep these defaults unless changed after construction.
        /// </summary>
        public int HttpTimeout = 30000;
        public bool UseSslCertificate = true;
        
        public Params(
            SuklMessageXml suklMessage, 
            string url, 
            string soapAction, 
            ICertificateInfo sslClientCertificate, 
            string authorization, 
            string version, 
            SuklServerType serverType,
            string httpMethod = "POST",
            string suklToken = null)
        {
            this.SuklMessage = suklMessage;
            this.Url = url;
            this.SoapAction = soapAction;
            this.SslClientCertificate = sslClientCertificate;
            this.Authorization = authorization;
            Version = version;
            this.ServerType = serverType;
            this.HttpMethod = httpMethod;
            SuklToken = suklToken;
        }

        public string ResultElementName { get; set; }

        public string JsonRootName { get; set; }

        public void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);
            SuklMessage.ToXml("SuklMessage", w);

            w.WriteElementString("Url", this.Url);
            w.WriteElementString("SOAPAction", SoapAction);
            // All three certificate elements are written in both branches, empty when no
            // certificate is set, so the output always has the same shape.
            if (!Equals(SslClientCertificate, null))
            {
                w.WriteElementString("SSLCertifikatHash", SslClientCertificate.HashString);
                w.WriteElementString("SSLCertifikatIssuer", SslClientCertificate.Issuer);
                w.WriteElementString("SSLCertifikatSN", SslClientCertificate.SerialNumber);
            }
            else
            {
                w.WriteElementString("SSLCertifikatHash", "");
                w.WriteElementString("SSLCertifikatIssuer", "");
                w.WriteElementString("SSLCertifikatSN", "");
            }
            // Authorization, SuklToken, ServerType and the HTTP settings are not written.
            w.WriteElementString("Version", Version);
            w.WriteEndElement();
        }
    }
}
