// Stand-in for the host's certificate selection conditions (valvivex.lib.Certificates.ICertificateSelector): without
// options a certificate with its private key, valid now; with options (child elements named after descriptor
// properties) each named property contains the given text, ignoring case.
using System;
using System.Linq;
using System.Xml;
using valvivex.lib.Certificates;

namespace HostServices
{
    public class CertificateSelector : ICertificateSelector
    {
        private readonly XmlElement options;

        public CertificateSelector(XmlElement options)
        {
            this.options = options;
        }

        public bool IsAdmitted(ICertificateDescriptor certificate)
        {
            if (options == null)
                return certificate.HasPrivateKey && certificate.NotBefore <= DateTime.Now && DateTime.Now <= certificate.NotAfter;
            return options.ChildNodes.OfType<XmlElement>().All(o =>
                Convert.ToString(typeof(ICertificateDescriptor).GetProperty(o.LocalName)?.GetValue(certificate), System.Globalization.CultureInfo.InvariantCulture)
                    ?.IndexOf(o.InnerText.Trim(), StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
