// The stand-in server's HTTPS port (the SÚKL services are reached over TLS). At start it makes a test CA and a
// certificate named localhost signed by it (Mono.Security; a 127.0.0.1 name fails Mono's host name check),
// writes them where Mono's HttpListener takes a port's certificate (~/.config/.mono/httplistener/<port>.cer
// and .pvk), and trusts the CA in Mono's CurrentUser root stores (Mono's TLS does not see X509Store(Root).Add).
// The CA also signs the certificates that the SÚKL certificate API (SuklCertService.cs) issues.
// Start(port, true) gives the port a self-signed certificate instead, trusted by no store (a trust-failure test).
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using MX = Mono.Security.X509;

namespace StubServer
{
    public static class HttpsPort
    {
        private const string CaName = "CN=StubServer SUKL test CA";

        private static readonly string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");

        public static readonly RSA CaKey = File.Exists(Path.Combine(dir, "ca.pvk"))
            ? Mono.Security.Authenticode.PrivateKey.CreateFromFile(Path.Combine(dir, "ca.pvk")).RSA
            : StandInKey.New();

        public static readonly byte[] CaCertificate = File.Exists(Path.Combine(dir, "ca.cer"))
            ? File.ReadAllBytes(Path.Combine(dir, "ca.cer"))
            : Issue(CaName, CaKey, true, 5);

        /// <summary>Makes the port's certificate, trusts the CA and serves https://localhost:port/.</summary>
        public static HttpListener Start(int port, bool selfSigned = false)
        {
            var key = StandInKey.New();
            Directory.CreateDirectory(dir);
            if (!File.Exists(Path.Combine(dir, "ca.cer")))
            {
                new Mono.Security.Authenticode.PrivateKey { RSA = CaKey }.Save(Path.Combine(dir, "ca.pvk"));
                File.WriteAllBytes(Path.Combine(dir, "ca.cer"), CaCertificate);
            }
            File.WriteAllBytes(Path.Combine(dir, port + ".cer"), Issue("CN=localhost", key, false, 1, selfSigned ? key : null));
            new Mono.Security.Authenticode.PrivateKey { RSA = key }.Save(Path.Combine(dir, port + ".pvk"));
            var ca = new MX.X509Certificate(CaCertificate);
            MX.X509StoreManager.NewCurrentUser.TrustedRoot.Import(ca);
            MX.X509StoreManager.CurrentUser.TrustedRoot.Import(ca);
            return Program.Start(string.Format("https://localhost:{0}/", port));
        }

        /// <summary>A certificate for the key, signed by the CA or, given a signer, by it under the subject's name (DER).</summary>
        public static byte[] Issue(string subject, RSA key, bool ca, int years, RSA signer = null)
        {
            var builder = new MX.X509CertificateBuilder(3)
            {
                SerialNumber = StandInKey.Serial(),
                IssuerName = signer == null ? CaName : subject,
                SubjectName = subject,
                NotBefore = DateTime.UtcNow.AddDays(-1),
                NotAfter = DateTime.UtcNow.AddYears(years),
                SubjectPublicKey = key,
                Hash = "SHA256",
            };
            if (ca)
                builder.Extensions.Add(new MX.Extensions.BasicConstraintsExtension { CertificateAuthority = true });
            return builder.Sign(signer ?? CaKey);
        }

        /// <summary>PKCS#12 of a certificate and its key under the password.</summary>
        public static byte[] Pkcs12(byte[] certificate, RSA key, string password)
        {
            var pkcs12 = new MX.PKCS12 { Password = password };
            pkcs12.AddCertificate(new MX.X509Certificate(certificate));
            pkcs12.AddPkcs8ShroudedKeyBag(key);
            return pkcs12.GetBytes();
        }
    }
}
