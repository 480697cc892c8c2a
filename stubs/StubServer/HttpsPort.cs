// Stand-in for the TLS side of the outside servers (the VALVIVEX server's https://ServerName:ServerPort/...):
// adds an https://localhost:<port>/ prefix to the StubServer's listener. Its certificate (CN=localhost, an IP
// name fails Mono's host check) is made at start with Mono.Security, written where Mono's HttpListener looks
// for it (~/.config/.mono/httplistener/<port>.cer and .pvk) and put into the current user's trusted roots (Mono's new-certs),
// so that clients on this machine accept it; its thumbprint is printed and written to <port>.thumbprint there.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace StubServer
{
    public static class HttpsPort
    {
        public static X509Certificate2 Add(HttpListener listener, int port)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
            Directory.CreateDirectory(dir);
            var rsa = new RSACryptoServiceProvider(2048);
            var builder = new Mono.Security.X509.X509CertificateBuilder(3);
            builder.SerialNumber = Guid.NewGuid().ToByteArray();
            builder.IssuerName = builder.SubjectName = "CN=localhost";
            builder.NotBefore = DateTime.UtcNow.AddDays(-1);
            builder.NotAfter = DateTime.UtcNow.AddYears(1);
            builder.SubjectPublicKey = rsa;
            builder.Hash = "SHA256";
            byte[] raw = builder.Sign(rsa);
            File.WriteAllBytes(Path.Combine(dir, port + ".cer"), raw);
            new Mono.Security.Authenticode.PrivateKey { RSA = rsa }.Save(Path.Combine(dir, port + ".pvk"));
            var certificate = new X509Certificate2(raw);
            // Mono's TLS checks the chain against the "new" stores (OpenSSL layout)
            Mono.Security.X509.X509StoreManager.NewCurrentUser.TrustedRoot.Import(new Mono.Security.X509.X509Certificate(raw));
            File.WriteAllText(Path.Combine(dir, port + ".thumbprint"), certificate.Thumbprint);
            listener.Prefixes.Add(string.Format("https://localhost:{0}/", port));
            Console.WriteLine("StubServer listening on https://localhost:{0}/ (certificate {1})", port, certificate.Thumbprint);
            return certificate;
        }
    }
}
