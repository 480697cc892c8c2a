/*
 * Base for the outgoing SUKL messages. It holds the built XML, the endpoint URL, SOAP action,
 * version and message ID, plus HTTP settings that PostData copies into the request parameters.
 * Subclasses supply the URL through GetUrl and may change the defaults, which are a POST of UTF-8
 * text/xml using the SSL client certificate.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eRecept
{
  [ComVisible(false)]
  public abstract class SuklMessage
  {
    protected XmlDocument xmlMessage = new XmlDocument() { XmlResolver = null };
    protected SuklSoapGroup suklSoapGroup;
    public readonly SuklMessageXml xmlSuklMessage;
    public readonly string Url1;
    public readonly string SoapAction;
    public readonly string Version;
    public readonly string ID_Zpravy;
    public string HttpMethod = "POST";
    public string ContentType = "text/xml; charset=utf-8";
    public string AcceptType = "text/xml; charset=utf-8";
    public bool UseSslCertificate = true;
    public string ResultElementName;
    public string JsonRootName { get; set; }
    public readonly SuklServerType ServerType;
    public readonly SuklSoapGroup soapGroup;

    protected SuklMessage(
      string soapAction,
      ServerID serverId,
      SuklSoapGroup soapGroup,
      SuklMessageXml message,
      string version,
      string iD_zpravy)
    {
      this.xmlSuklMessage = message;
      this.SoapAction = soapAction;
      this.soapGroup = soapGroup;
      // GetUrl is virtual and runs here, before a derived constructor's body, so an override can
      // rely only on its arguments and on field initializers.
      this.Url1 = this.GetUrl(serverId, soapGroup);
      this.Version = version;
      this.ID_Zpravy = iD_zpravy;
      this.ServerType = serverId.ID;
    }

    public abstract string GetUrl(ServerID serverId, SuklSoapGroup soapGroup);

    /// <summary>
    /// Writes
    /// &lt;elementName&gt;&lt;SoapAction&gt;…&lt;/SoapAction&gt;&lt;Xml&gt;&lt;Xml&gt;root&lt;/Xml&gt;&lt;/Xml&gt;&lt;/elementName&gt;.
    /// The doubled Xml comes from SuklMessageXml.ToXml adding its own inner Xml element.
    /// </summary>
    public void ToXml(string elementName, XmlWriter w)
    {
      w.WriteStartElement(elementName);
      w.WriteElementString("SoapAction", this.SoapAction);
      this.xmlSuklMessage.ToXml("Xml", w);
      w.WriteEndElement();
    }
  }
}
