// Stand-in for an RFC 3161 time-stamp authority (012 EDokument's own TSA setting): POST tsa with an
// application/timestamp-query answers a time-stamp reply signed by a TSA certificate of the CaService CA.
// With a Basic login the user and password must be equal (a wrong login gets 401).
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;

namespace StubServer
{
    public class TsaService : IStubService
    {
        public string Prefix => "/tsa";

        private static readonly object gate = new object();
        private static AsymmetricCipherKeyPair key;
        private static X509Certificate cert;

        /// <summary>Answers a time-stamp query (raw bytes) with the TSA's reply bytes.</summary>
        internal static byte[] Stamp(HttpListenerContext context, byte[] query)
        {
            lock (gate)
            {
                if (cert == null)
                {
                    key = CaService.NewKey();
                    cert = CaService.Issue(key.Public, new X509Name("CN=StubServer TSA, O=StubServer, C=CZ"), CaService.BaseUrl(context),
                        new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.NonRepudiation), KeyPurposeID.id_kp_timeStamping);
                }
            }
            var request = new TimeStampRequest(query);
            var tokenGenerator = new TimeStampTokenGenerator(key.Private, cert, TspAlgorithms.Sha256, "1.3.6.1.4.1.99999.1");
            tokenGenerator.SetCertificates(CollectionUtilities.CreateStore(new List<X509Certificate> { cert, CaService.CaCert }));
            var responseGenerator = new TimeStampResponseGenerator(tokenGenerator, TspAlgorithms.Allowed);
            return responseGenerator.Generate(request, new BigInteger(64, CaService.Random), DateTime.UtcNow).GetEncoded();
        }

        public void Handle(HttpListenerContext context, string path, string body)
        {
            string authorization = context.Request.Headers["Authorization"];
            if (authorization != null && authorization.StartsWith("Basic "))
            {
                string[] login = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(new[] { ':' }, 2);
                if (login.Length != 2 || login[0] != login[1]) { Program.Reply(context, 401, "text/plain", "wrong login"); return; }
            }
            CaService.Binary(context, 200, "application/timestamp-reply", Stamp(context, Program.RequestBytes));
        }
    }
}
