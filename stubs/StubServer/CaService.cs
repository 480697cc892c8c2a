// Stand-in for a certification authority and its CRL and OCSP servers (used by 012 EDokument when it signs):
// a CA made at start (BouncyCastle). GET ca/cert gives the CA certificate (DER); GET ca/issue?cn=..&sn=..
// [&password=..] issues a signing certificate (SERIALNUMBER sn, key usage digital signature + non-repudiation,
// CRL and OCSP addresses of this server) as a PFX with its key and the CA; POST ca/revoke?serial=<hex>
// revokes one; GET ca/crl gives the current CRL (DER); POST ca/ocsp answers an OCSP request.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace StubServer
{
    public class CaService : IStubService
    {
        public string Prefix => "/ca/";

        internal static readonly SecureRandom Random = new SecureRandom();
        internal static readonly AsymmetricCipherKeyPair CaKey = NewKey();
        internal static readonly X509Certificate CaCert = MakeCaCert();
        private static readonly ConcurrentDictionary<BigInteger, DateTime> revoked = new ConcurrentDictionary<BigInteger, DateTime>();

        internal static AsymmetricCipherKeyPair NewKey()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(Random, 2048));
            // Mono keeps a key whose D, DP, DQ or InverseQ is shorter than the modulus (or its half) in its key
            // store but cannot load it back (the certificate then has no private key): such keys are drawn again
            while (true)
            {
                AsymmetricCipherKeyPair pair = generator.GenerateKeyPair();
                var key = (Org.BouncyCastle.Crypto.Parameters.RsaPrivateCrtKeyParameters)pair.Private;
                int half = key.Modulus.BitLength / 2;
                if (key.Exponent.BitLength > key.Modulus.BitLength - 8 && key.DP.BitLength > half - 8 && key.DQ.BitLength > half - 8 && key.QInv.BitLength > half - 8)
                    return pair;
            }
        }

        private static X509Certificate MakeCaCert()
        {
            var name = new X509Name("CN=StubServer Test CA " + DateTime.UtcNow.ToString("yyyyMMddHHmmss") + ", O=StubServer, C=CZ");
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.One);
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(5));
            generator.SetPublicKey(CaKey.Public);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.KeyCertSign | KeyUsage.CrlSign | KeyUsage.DigitalSignature));
            return generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", CaKey.Private, Random));
        }

        /// <summary>Issues a certificate signed by the CA; base is this server's address for the CRL and OCSP.</summary>
        internal static X509Certificate Issue(AsymmetricKeyParameter publicKey, X509Name subject, string baseUrl, KeyUsage keyUsage, KeyPurposeID purpose)
        {
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(new BigInteger(64, Random).Add(BigInteger.Two));
            generator.SetIssuerDN(CaCert.SubjectDN);
            generator.SetSubjectDN(subject);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(publicKey);
            generator.AddExtension(X509Extensions.KeyUsage, true, keyUsage);
            if (purpose != null)
                generator.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(purpose));
            generator.AddExtension(X509Extensions.CrlDistributionPoints, false, new CrlDistPoint(new[] { new DistributionPoint(
                new DistributionPointName(new GeneralNames(new GeneralName(GeneralName.UniformResourceIdentifier, baseUrl + "ca/crl"))), null, null) }));
            generator.AddExtension(X509Extensions.AuthorityInfoAccess, false, new AuthorityInformationAccess(
                X509ObjectIdentifiers.OcspAccessMethod, new GeneralName(GeneralName.UniformResourceIdentifier, baseUrl + "ca/ocsp")));
            return generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", CaKey.Private, Random));
        }

        internal static string BaseUrl(HttpListenerContext context) => "http://" + context.Request.Url.Authority + "/";

        public void Handle(HttpListenerContext context, string path, string body)
        {
            string operation = path.Substring(Prefix.Length).TrimEnd('/').ToLowerInvariant();
            var query = context.Request.QueryString;
            switch (operation)
            {
                case "cert":
                    Binary(context, 200, "application/pkix-cert", CaCert.GetEncoded());
                    break;
                case "issue":
                {
                    string cn = query["cn"], sn = query["sn"];
                    if (string.IsNullOrEmpty(cn) || string.IsNullOrEmpty(sn)) { Program.Reply(context, 400, "text/plain", "cn and sn are required"); return; }
                    AsymmetricCipherKeyPair key = NewKey();
                    var subject = new X509Name(new[] { X509Name.CN, X509Name.SerialNumber, X509Name.C }.ToList(), new[] { cn, sn, "CZ" }.ToList());
                    X509Certificate cert = Issue(key.Public, subject, BaseUrl(context), new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.NonRepudiation), null);
                    Pkcs12Store store = new Pkcs12StoreBuilder().SetUseDerEncoding(true).Build();
                    store.SetKeyEntry(cn, new AsymmetricKeyEntry(key.Private), new[] { new X509CertificateEntry(cert), new X509CertificateEntry(CaCert) });
                    var pfx = new MemoryStream();
                    store.Save(pfx, (query["password"] ?? "").ToCharArray(), Random);
                    Binary(context, 200, "application/x-pkcs12", pfx.ToArray());
                    break;
                }
                case "revoke":
                {
                    BigInteger serial;
                    try { serial = new BigInteger(query["serial"] ?? "", 16); }
                    catch (Exception) { Program.Reply(context, 400, "text/plain", "serial (hex) is required"); return; }
                    revoked[serial] = DateTime.UtcNow.AddSeconds(-1);
                    Program.Reply(context, 200, "text/plain", "revoked " + serial.ToString(16));
                    break;
                }
                case "crl":
                {
                    // The CRL is built afresh on each request and carries no CRL number extension,
                    // unlike the CRLs of a conforming CA, which number each CRL they issue.
                    var generator = new X509V2CrlGenerator();
                    generator.SetIssuerDN(CaCert.SubjectDN);
                    generator.SetThisUpdate(DateTime.UtcNow.AddMinutes(-1));
                    generator.SetNextUpdate(DateTime.UtcNow.AddDays(1));
                    foreach (var entry in revoked)
                        generator.AddCrlEntry(entry.Key, entry.Value, CrlReason.KeyCompromise);
                    Binary(context, 200, "application/pkix-crl", generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", CaKey.Private, Random)).GetEncoded());
                    break;
                }
                case "ocsp":
                {
                    var request = new OcspReq(Program.RequestBytes);
                    var generator = new BasicOcspRespGenerator(new RespID(CaCert.SubjectDN));
                    foreach (Req one in request.GetRequestList())
                    {
                        // The issuer hashes of the CertificateID are never compared with this CA.
                        // A certificate of any issuer whose serial is not in the revoked list is
                        // therefore answered good. A standard OCSP responder instead answers
                        // unknown, or refuses, for certificates it is not authoritative for.
                        CertificateID id = one.GetCertID();
                        DateTime when;
                        generator.AddResponse(id, revoked.TryGetValue(id.SerialNumber, out when) ? new RevokedStatus(when, CrlReason.KeyCompromise) : CertificateStatus.Good);
                    }
                    BasicOcspResp basic = generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", CaKey.Private, Random), new[] { CaCert }, DateTime.UtcNow);
                    Binary(context, 200, "application/ocsp-response", new OCSPRespGenerator().Generate(OCSPRespGenerator.Successful, basic).GetEncoded());
                    break;
                }
                default:
                    Program.Reply(context, 404, "text/plain", "unknown CA operation " + operation);
                    break;
            }
        }

        internal static void Binary(HttpListenerContext context, int status, string contentType, byte[] bytes)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.OutputStream.Close();
        }
    }
}
