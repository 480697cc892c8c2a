/*
 * Sets up eRecept tests. It switches off EReceptSender's exception display, starts the stub HTTPS
 * server on the fixed port, and puts two self-signed certificates with private keys into the
 * current user's personal store, exposing their thumbprints. Dispose removes both certificates and
 * closes the server. Load builds and gates the "erecept" starter the way the host does, and Remove
 * and FreePort serve individual tests.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using HostServices;
using raldezo;
using MX = Mono.Security.X509;

namespace valvivex.eRecept.Tests
{
    /// <summary>
    /// StubServer's HTTPS port (18549, as App.config's SuklCertUrl) and two personal certificates with their keys in
    /// Mono's CurrentUser\My (made by Mono.Security: X509Store.Add drops the key under Mono); removed afterwards.
    /// </summary>
    public sealed class SuklFixture : IDisposable
    {
        public const int Port = 18549;

        private readonly HttpListener server;
        private readonly MX.X509Certificate[] made;

        public readonly string Lekar;
        public readonly string Ssl2;

        public SuklFixture()
        {
            EReceptSender.AutoShowExceptions = false;
            server = StubServer.HttpsPort.Start(Port);
            made = new[] { Make("MUDr. Eva Testová"), Make("SSL eRecept test") };
            Lekar = Thumbprint(made[0]);
            Ssl2 = Thumbprint(made[1]);
        }

        private static MX.X509Certificate Make(string cn)
        {
            var rsa = StubServer.StandInKey.New();
            // Issuer equals subject and the key signs its own certificate, so the certificate is
            // self-signed. Starting a day back makes it valid as soon as it is made.
            var builder = new MX.X509CertificateBuilder(3)
            {
                SerialNumber = StubServer.StandInKey.Serial(),
                IssuerName = "CN=" + cn,
                SubjectName = "CN=" + cn,
                NotBefore = DateTime.UtcNow.AddDays(-1),
                NotAfter = DateTime.UtcNow.AddYears(1),
                SubjectPublicKey = rsa,
                Hash = "SHA256",
            };
            // The RSA key is attached before Import so that the store keeps the private key with
            // the certificate.
            var cert = new MX.X509Certificate(builder.Sign(rsa)) { RSA = rsa };
            MX.X509StoreManager.CurrentUser.Personal.Import(cert);
            return cert;
        }

        /// <summary>
        /// Hashes the DER bytes with the framework's X509Certificate2, the same thumbprint that
        /// Remove searches for through X509Store.
        /// </summary>
        private static string Thumbprint(MX.X509Certificate cert) => new X509Certificate2(cert.RawData).Thumbprint;

        /// <summary>Removes a certificate of the user's store (one that a test stored).</summary>
        public static void Remove(string thumbprint)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            // validOnly false matches certificates whether or not they chain to a trusted root,
            // which these self-signed ones do not.
            foreach (X509Certificate2 cert in store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false))
                store.Remove(cert);
            store.Close();
        }

        public void Dispose()
        {
            foreach (MX.X509Certificate cert in made)
                MX.X509StoreManager.CurrentUser.Personal.Remove(cert);
            server.Close();
        }

        public static int FreePort()
        {
            // Port 0 lets the OS choose. Stop releases the port for the caller, though another
            // process may take it first.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The module "erecept" as the AIS host loads it: raldezo's map, InitializeDoc, version gates, services.</summary>
        public static EReceptSender Load(int port, string user = "7")
        {
            var initializer = new ModuleInitializer("erecept");
            var starter = (EReceptSender)Activator.CreateInstance(Assembly.Load(ModuleInitializer.GetAssemblyName("erecept")).GetType(ModuleInitializer.GetTypeName("erecept"), true));
            Version version = starter.GetType().Assembly.GetName().Version;
            var manifest = new XmlDocument();
            manifest.LoadXml("<aisDb><aisType>PCDOKTOR</aisType><aisUrl>cache://127.0.0.1/PCDOKTOR</aisUrl></aisDb>");
            // Initialize and Login run only when their gates allow. InicializeModule is always
            // called, because it applies its own version check, as ModuleInitializerTests shows.
            if (initializer.IsInitPossible(version))
                starter.Initialize(initializer.GenerateInitializeElement(Guid.NewGuid().ToString(), manifest.DocumentElement, "PCDOKTOR", "cache://127.0.0.1/PCDOKTOR", "localhost", port.ToString(), false, null, null, null));
            if (initializer.IsLoginPossible(version))
                starter.Login(user);
            initializer.InicializeModule(starter, new AlcatrazService(), new TokenService());
            return starter;
        }
    }
}
