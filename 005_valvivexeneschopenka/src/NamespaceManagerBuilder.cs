/*
 * Builds the namespace manager used to run XPath over SOAP messages. The "soapenv" prefix is
 * always registered. When SOAP settings are given, the default prefix and "urn" both get the same
 * formatted URI, and "urn1" and "urn2" get theirs. Dispose does nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eNeschopenka
{
    [ComVisible(false)]
    public class NamespaceManagerBuilder : IDisposable
    {
        public XmlNamespaceManager Create(XmlNameTable nameTable, CsszSoapFaktory soapInfo)
        {
            // A null name table is replaced with a new one, so callers may pass null.
            XmlNamespaceManager manager = new XmlNamespaceManager(nameTable ?? new NameTable());
            manager.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            if (soapInfo != null)
            {
                // urnNameSpace is a format string whose {0} placeholder receives namespaceName.
                manager.AddNamespace("", string.Format(soapInfo.urnNameSpace, soapInfo.namespaceName));
                manager.AddNamespace("urn", string.Format(soapInfo.urnNameSpace, soapInfo.namespaceName));
                manager.AddNamespace("urn1", soapInfo.urn1NameSpace);
                manager.AddNamespace("urn2", soapInfo.urn2NameSpace);
            }

            return manager;
        }

        public void Dispose()
        {
        }
    }
}
