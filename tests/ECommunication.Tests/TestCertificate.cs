using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace ECommunication.Tests
{
    /// <summary>Self-signed certificate made at test time with Mono.Security (no key is committed).</summary>
    internal static class TestCertificate
    {
        internal static X509Certificate2 Create(string cn, DateTime notBefore, DateTime notAfter, bool withPrivateKey = false)
        {
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                var builder = new Mono.Security.X509.X509CertificateBuilder(3);
                builder.SerialNumber = Guid.NewGuid().ToByteArray();
                builder.IssuerName = builder.SubjectName = "CN=" + cn;
                builder.NotBefore = notBefore.ToUniversalTime();
                builder.NotAfter = notAfter.ToUniversalTime();
                builder.SubjectPublicKey = rsa;
                builder.Hash = "SHA256";
                byte[] der = builder.Sign(rsa);
                if (!withPrivateKey)
                    return new X509Certificate2(der);
                var p12 = new Mono.Security.X509.PKCS12 { Password = "test" };
                p12.AddCertificate(new Mono.Security.X509.X509Certificate(der));
                p12.AddPkcs8ShroudedKeyBag(rsa);
                return new X509Certificate2(p12.GetBytes(), "test", X509KeyStorageFlags.Exportable);
            }
        }
    }
}
