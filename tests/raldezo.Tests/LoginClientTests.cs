/*
 * Calls raldezo's LoginClient against AuthStubFixture's server: server info, password login, AIS
 * lookup by URL, directory listing and lookup. Each test takes a fresh client from stub.Client().
 * One test puts a Recorder in front of the HTTP proxy to capture the SOAP request and inspect the
 * encrypted password. The last test resolves IClientDirect from the container, then calls Init and
 * InitAis before AisGetInfoByUrl.
 */
using System;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace raldezo.Tests
{
    public class LoginClientTests : IClassFixture<AuthStubFixture>
    {
        private readonly AuthStubFixture stub;

        public LoginClientTests(AuthStubFixture stub)
        {
            this.stub = stub;
        }

        [Fact] // J002-01
        public void GetServerInfo_GivesCertificateAndPort()
        {
            IGetCertResponse info = stub.Client().GetServerInfo();

            Assert.Equal(stub.Port, info.ServerPort);
            // The certificate comes back as base64 DER and is decoded to compare its subject.
            Assert.Equal("CN=servercore Auth stand-in", new X509Certificate2(Convert.FromBase64String(info.Certificate)).Subject);
        }

        [Fact] // J002-02
        public void Autenticate_EncryptsPasswordForServer_AndWrongPasswordIsRefused()
        {
            LoginClient client = stub.Client();
            string cert = client.GetServerInfo().Certificate;

            ILoginResponse ok = client.Autenticate("NOVAK", "Heslo123", cert);
            // "novak" with "Heslo123" succeeds in the AES test below, so this refusal comes from
            // the lower-case password: names match regardless of case, passwords do not.
            ILoginResponse bad = client.Autenticate("novak", "heslo123", cert);

            Assert.True(ok.IsValid);
            Assert.Equal("Jan Novák", ok.FullName);
            Assert.Equal(new Guid("6f1c2a3e-0b7d-4c1e-9a51-3d2f8e4b7c10"), ok.Guid);
            Assert.False(string.IsNullOrEmpty(ok.SessionId));
            Assert.False(bad.IsValid);
            // A refused login carries no session id.
            Assert.Null(bad.SessionId);
        }

        [Fact] // J002-02: the password envelope is sealed with AES-256, not RC2
        public void Autenticate_SealsPasswordWithAes256()
        {
            // The recorder sits between the client and the real proxy, so the call still reaches
            // the server and the client sees the normal reply.
            var recorder = new Recorder(new HttpProxy("127.0.0.1", stub.Port));
            var client = new LoginClient(recorder);

            Assert.True(client.Autenticate("novak", "Heslo123", client.GetServerInfo().Certificate).IsValid);
            var cms = new EnvelopedCms();
            // Finds the "password" element by local name, ignoring its namespace, and
            // base64-decodes it. Decode only parses the envelope, so no private key is needed.
            cms.Decode(Convert.FromBase64String(XDocument.Parse(recorder.Last).Descendants().Single(e => e.Name.LocalName == "password").Value));
            // Checks the content-encryption algorithm OID of the envelope.
            Assert.Equal("2.16.840.1.101.3.4.1.42", cms.ContentEncryptionAlgorithm.Oid.Value);
        }

        private class Recorder : IHttpProxy
        {
            private readonly IHttpProxy inner;
            public string Last;

            public Recorder(IHttpProxy inner) { this.inner = inner; }

            /// <summary>
            /// Keeps the last request body before forwarding it; the reply is passed straight back
            /// through the out parameter.
            /// </summary>
            public void WebInvokeSoap(string dir, int timeout, out string outStream, string inStream, string soapAction, string username, string password)
            {
                Last = inStream;
                inner.WebInvokeSoap(dir, timeout, out outStream, inStream, soapAction, username, password);
            }
        }

        [Fact] // J002-03
        public void AisGetInfoByUrl_GivesDatabaseAndServer_AndFaultThrows()
        {
            IAisGetInfoByUrlResponse info = stub.Client().AisGetInfoByUrl("PCDOKTOR", "cache://ordinace:1972/USER");

            Assert.NotEqual(Guid.Empty, info.AisDbId);
            // Host and path in a different case give the same dbid.
            Assert.Equal(info.AisDbId, stub.Client().AisGetInfoByUrl("PCDOKTOR", "cache://ORDINACE:1972/user").AisDbId);
            Assert.Equal("127.0.0.1", info.ServerName);
            Assert.Equal("18080", info.ServerPort);
            // An empty aisUrl is turned into an ApplicationException whose message names the
            // parameter.
            Assert.Contains("aisUrl", Assert.Throws<ApplicationException>(() => stub.Client().AisGetInfoByUrl("PCDOKTOR", "")).Message);
        }

        [Fact] // J002-04
        public void ListAndLookup_FindDirectoryUsers()
        {
            IAuthInfo petra = stub.Client().List("dvo", 10, 0).Auths.Single();
            ILookupResponse found = stub.Client().Lookup(petra.Guid);

            Assert.Equal("Dvořáková", petra.LastName);
            // With a limit of 0 all entries come back, two in this directory; a limit of 1 cuts
            // the list to one.
            Assert.Equal(2, stub.Client().List("", 0, 0).Auths.Length);
            Assert.Single(stub.Client().List("", 1, 0).Auths);
            Assert.True(found.IsSuccesful);
            Assert.Equal("petra.dvorakova@ordinace.example", found.Email);
            // An unknown GUID gives an unsuccessful lookup rather than an exception.
            Assert.False(stub.Client().Lookup(Guid.NewGuid()).IsSuccesful);
        }

        [Fact] // IClientDirect as 008's EpnSqlClient takes it from the container
        public void ClientDirect_FromContainer_GivesDbid()
        {
            IClientDirect direct = new valvivex.lib.ValvivexContainer().Resolve<IClientDirect>();
            // Init and InitAis must come before AisGetInfoByUrl, which uses the server and AIS
            // they set.
            direct.Init("127.0.0.1", stub.Port);
            direct.InitAis("PCDOKTOR", "cache://ordinace:1972/USER");

            XmlElement aisInfo;
            string ipsUrl, ipsType;
            Guid dbid;
            Assert.True(direct.AisGetInfoByUrl(out aisInfo, out ipsUrl, out ipsType, out dbid));
            Assert.Equal(stub.Client().AisGetInfoByUrl("PCDOKTOR", "cache://ordinace:1972/USER").AisDbId, dbid);
            Assert.Equal("127.0.0.1:18080", ipsUrl);
            Assert.Equal(dbid.ToString(), aisInfo["AisDbId", "http://cz.valvivex.com/"].InnerText);
        }
    }
}
