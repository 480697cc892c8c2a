/*
 * Builds self-signed RSA certificates hashed with SHA256 at test time using Mono.Security. The key
 * and serial number come from StubServer.StandInKey, and issuer and subject are the same CN.
 * Create returns either the public certificate alone or one carrying its private key.
 * CreateInStore also imports the key and certificate into Mono's CurrentUser personal store.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace ECommunication.Tests
{
    /// <summary>Self-signed certificate made at test time with Mono.Security (no key is committed).</summary>
    internal static class TestCertificate
    {
        /// <summary>
        /// The given dates are converted to UTC before they become the validity period.
        /// </summary>
        internal static X509Certificate2 Create(string cn, DateTime notBefore, DateTime notAfter, bool withPrivateKey = false)
        {
            using (var rsa = StubServer.StandInKey.New())
            {
                var builder = new Mono.Security.X509.X509CertificateBuilder(3);
                builder.SerialNumber = StubServer.StandInKey.Serial();
                builder.IssuerName = builder.SubjectName = "CN=" + cn;
                builder.NotBefore = notBefore.ToUniversalTime();
                builder.NotAfter = notAfter.ToUniversalTime();
                builder.SubjectPublicKey = rsa;
                builder.Hash = "SHA256";
                byte[] der = builder.Sign(rsa);
                // Without the private key, only the signed DER bytes are wrapped.
                if (!withPrivateKey)
                    return new X509Certificate2(der);
                // An in-memory PKCS#12 holds the certificate and its key. It is opened with the
                // same password it was given, and the Exportable flag keeps the key exportable.
                var p12 = new Mono.Security.X509.PKCS12 { Password = "test" };
                p12.AddCertificate(new Mono.Security.X509.X509Certificate(der));
                p12.AddPkcs8ShroudedKeyBag(rsa);
                return new X509Certificate2(p12.GetBytes(), "test", X509KeyStorageFlags.Exportable);
            }
        }

        /// <summary>A certificate with its key imported into Mono's CurrentUser My store (where the pickers find it).</summary>
        internal static X509Certificate2 CreateInStore(string cn)
        {
            // Unlike in Create, the key is not disposed here, because it is attached to the
            // certificate that is imported into the store.
            var rsa = StubServer.StandInKey.New();
            {
                var builder = new Mono.Security.X509.X509CertificateBuilder(3);
                builder.SerialNumber = StubServer.StandInKey.Serial();
                builder.IssuerName = builder.SubjectName = "CN=" + cn;
                // The period runs from a day before now to thirty days after, so the certificate
                // is valid whenever the test runs.
                builder.NotBefore = DateTime.UtcNow.AddDays(-1);
                builder.NotAfter = DateTime.UtcNow.AddDays(30);
                builder.SubjectPublicKey = rsa;
                builder.Hash = "SHA256";
                // Setting RSA on the certificate makes Import store the private key together with
                // it.
                var cert = new Mono.Security.X509.X509Certificate(builder.Sign(rsa)) { RSA = rsa };
                Mono.Security.X509.X509StoreManager.CurrentUser.Personal.Import(cert);
                // The returned object is built from RawData alone. The tests read only its Issuer
                // and SerialNumber.
                return new X509Certificate2(cert.RawData);
            }
        }
    }
}
