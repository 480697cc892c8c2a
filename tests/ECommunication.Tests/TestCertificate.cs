using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace ECommunication.Tests
{
    /// <summary>Self-signed certificate made at test time with Mono.Security (no key is committed).</summary>
    internal static class TestCertificate
    {
        internal static X509Certificate2 Create(string cn, DateTime notBefore, DateTime notAfter)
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
                return new X509Certificate2(builder.Sign(rsa));
            }
        }
    }
}
