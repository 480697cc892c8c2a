// Stand-in for the host's certificate descriptor (valvivex.lib.Certificates.ICertificateDescriptor2) over an X509Certificate2.
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using valvivex.lib.Certificates;

namespace HostServices
{
    public class CertificateDescriptor : ICertificateDescriptor2
    {
        public CertificateDescriptor(X509Certificate2 certificate)
        {
            Certificate = certificate;
        }

        public X509Certificate2 Certificate { get; }

        public string EnhancedKeyUsage => string.Join(", ", Certificate.Extensions.OfType<X509EnhancedKeyUsageExtension>()
            .SelectMany(e => e.EnhancedKeyUsages.Cast<System.Security.Cryptography.Oid>()).Select(o => o.FriendlyName ?? o.Value));

        public string FriendlyName => Certificate.FriendlyName;

        public bool HasPrivateKey => Certificate.HasPrivateKey;

        public string Issuer => Certificate.Issuer;

        public string KeyUsage => Certificate.Extensions.OfType<X509KeyUsageExtension>().FirstOrDefault()?.KeyUsages.ToString() ?? "";

        public DateTime NotAfter => Certificate.NotAfter;

        public DateTime NotBefore => Certificate.NotBefore;

        public string SerialNumber => Certificate.SerialNumber;

        public string Subject => Certificate.Subject;

        public string Thumbprint => Certificate.Thumbprint;
    }
}
