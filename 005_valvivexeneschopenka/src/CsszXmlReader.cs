/*
 * Loads a CSSZ SOAP response into an XmlDocument that shares the name table of the namespace
 * manager built for the same function ID. XPath queries can then use the soapenv, urn1 and urn2
 * prefixes.
 */
using System;
using System.Xml;
namespace valvivex.eNeschopenka
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CsszXmlReader : IDisposable
    {
        private XmlDocument xml;
        private XmlNamespaceManager ns;

        public CsszXmlReader(string csszXml, CsszFunctionID functionID)
        {
            var test = new CsszSoapFaktory(functionID);
            ns = new NamespaceManagerBuilder().Create(null, test);
            xml = new XmlDocument(ns.NameTable);
            xml.LoadXml(csszXml);

        }
        public XmlDocument XmlDocument { get { return xml; } }

        public void Dispose()
        {
            if (xml != null)
                xml.RemoveAll();
            if (ns != null)
                ns = null;
        }
        #region Detail Dpn

        public string SslCertificateHash()
        {

            string cert = null;
            XmlNode childNode = null;

            // The first node under the SOAP Body is the response root, and the certificate path is
            // searched from that node's own first child.
            var console = xml.SelectSingleNode("/soapenv:Envelope/soapenv:Body", ns).FirstChild;

            if (console != null)
            {
                childNode = console.FirstChild;
                try
                {
                    childNode = childNode?.SelectSingleNode("urn1:KlientInfo/urn2:OrganizaceInfo/urn2:CisloCertifikatu", ns);

                    if (childNode == null) return cert;
                    cert = childNode.InnerText;

                    CertStoreHelper certStoreHelper = new CertStoreHelper();
                    dto.CertificateInfo certificateInfo = new dto.CertificateInfo();
                    // The value is upper-cased only for the store lookup. The method returns the
                    // text as read, or null when the path is absent or the store has no matching
                    // certificate.
                    certificateInfo.HashString =  cert.ToUpper();
                    var test = certStoreHelper.GetCertificateFromStore(certificateInfo);

                    if (test == null) cert = null;

                } finally { childNode = null; }
            }
            return cert;
        }
        #endregion
    }
}
