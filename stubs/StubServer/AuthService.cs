// Stand-in for the vendor's servercore Auth SOAP service (path /servercore/Auth, contract IAuth, namespace
// http://cz.valvivex.com/, SOAP 1.1) that raldezo's LoginClient calls: GetCert, LdapLogin, AisGetInfoByUrl,
// LdapList, LdapLookup, chosen by the SOAPAction header. Its encryption certificate is made at start in memory
// (Mono.Security; no key is kept). The user directory and the AIS database server come from the appSettings
// of StubServer.exe.config: Auth.ServerName, Auth.ServerPort and one Auth.User.<login> =
// "password|first name|last name|e-mail|guid" per user.
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;

namespace StubServer
{
    public class AuthService : IStubService
    {
        private static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace V = "http://cz.valvivex.com/";

        private readonly X509Certificate2 certificate = MakeCertificate();
        private readonly KeyValueConfigurationCollection settings =
            ConfigurationManager.OpenExeConfiguration(typeof(AuthService).Assembly.Location).AppSettings.Settings;

        public string Prefix { get { return "/servercore/Auth"; } }

        public void Handle(HttpListenerContext context, string path, string body)
        {
            string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
            string op = action.Substring(action.LastIndexOf('/') + 1);
            try
            {
                XElement request = XDocument.Parse(body).Root.Element(S + "Body")?.Element(V + op);
                if (request == null || action != "http://cz.valvivex.com/IAuth/" + op)
                    throw new ArgumentException("unknown SOAPAction '" + action + "' or body");
                object result = Answer(op, request, context.Request.LocalEndPoint.Port);
                Reply(context, 200, new XElement(V + (op + "Response"), new XElement(V + (op + "Result"), result)));
            }
            catch (Exception ex)
            {
                Reply(context, 500, new XElement(S + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", ex.Message)));
            }
        }

        private object Answer(string op, XElement request, int port)
        {
            Func<string, string> arg = name => (string)request.Element(V + name) ?? "";
            switch (op)
            {
                case "GetCert":
                    return new[] { Field("Certificate", Convert.ToBase64String(certificate.RawData)), Field("ServerPort", port) };
                case "LdapLogin":
                    var cms = new EnvelopedCms();
                    cms.Decode(Convert.FromBase64String(arg("password")));
                    cms.Decrypt(new X509Certificate2Collection(certificate));
                    byte[] content = cms.ContentInfo.Content;   // 16 bytes of random token, then the UTF-8 password
                    if (content.Length < 16)
                        throw new ArgumentException("password content too short");
                    string password = Encoding.UTF8.GetString(content, 16, content.Length - 16);
                    string[] user = Users().FirstOrDefault(u => string.Equals(u[0], arg("userName"), StringComparison.OrdinalIgnoreCase) && u[1] == password);
                    if (user == null)
                        return Field("IsValid", false);
                    return new object[] { UserFields(user), Field("SessionId", Guid.NewGuid()), Field("IsValid", true) };
                case "AisGetInfoByUrl":
                    if (arg("aisType") == "" || arg("aisUrl") == "")
                        throw new ArgumentException("aisType and aisUrl are required");
                    byte[] hash;
                    using (var md5 = MD5.Create())
                        hash = md5.ComputeHash(Encoding.UTF8.GetBytes(arg("aisType") + "|" + arg("aisUrl").ToLowerInvariant()));
                    return new[] { Field("AisDbId", new Guid(hash)), Field("ServerName", Setting("Auth.ServerName")), Field("ServerPort", Setting("Auth.ServerPort")) };
                case "LdapList":
                    int count = int.Parse(arg("count"));
                    return Users()
                        .Where(u => new[] { u[0], u[2], u[3], u[4] }.Any(f => f.IndexOf(arg("filter"), StringComparison.OrdinalIgnoreCase) >= 0))
                        .Take(count > 0 ? count : int.MaxValue)
                        .Select(u => new XElement(V + "Auth", UserFields(u)));
                case "LdapLookup":
                    string[] found = Users().FirstOrDefault(u => Guid.Parse(u[5]) == Guid.Parse(arg("objectGuid")));
                    return found == null ? null : UserFields(found);
                default:
                    throw new ArgumentException("operation " + op + " is not served");
            }
        }

        /// <summary>Users as login, password, first name, last name, e-mail, guid.</summary>
        private string[][] Users()
        {
            return settings.AllKeys.Where(k => k.StartsWith("Auth.User.", StringComparison.Ordinal))
                .Select(k => new[] { k.Substring("Auth.User.".Length) }.Concat(settings[k].Value.Split('|')).ToArray())
                .ToArray();
        }

        private static XElement[] UserFields(string[] u)
        {
            return new[] { Field("FirstName", u[2]), Field("LastName", u[3]), Field("FullName", u[2] + " " + u[3]), Field("Email", u[4]), Field("Guid", u[5]) };
        }

        private string Setting(string key)
        {
            return settings[key] != null ? settings[key].Value : null;
        }

        private static XElement Field(string name, object value)
        {
            return new XElement(V + name, value is bool ? value.ToString().ToLowerInvariant() : value);
        }

        private static void Reply(HttpListenerContext context, int status, XElement bodyContent)
        {
            var envelope = new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S), new XElement(S + "Body", bodyContent));
            Program.Reply(context, status, "text/xml", envelope.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>Self-signed RSA certificate with its private key, made in memory (Mono has no CertificateRequest).</summary>
        private static X509Certificate2 MakeCertificate()
        {
            var rsa = StandInKey.New();
            var builder = new Mono.Security.X509.X509CertificateBuilder(3);
            builder.SerialNumber = StandInKey.Serial();
            builder.IssuerName = builder.SubjectName = "CN=servercore Auth stand-in";
            builder.NotBefore = DateTime.UtcNow.AddDays(-1);
            builder.NotAfter = DateTime.UtcNow.AddYears(1);
            builder.SubjectPublicKey = rsa;
            builder.Hash = "SHA256";
            var pkcs12 = new Mono.Security.X509.PKCS12 { Password = "stand-in" };
            pkcs12.AddCertificate(new Mono.Security.X509.X509Certificate(builder.Sign(rsa)));
            pkcs12.AddPkcs8ShroudedKeyBag(rsa);
            return new X509Certificate2(pkcs12.GetBytes(), "stand-in", X509KeyStorageFlags.Exportable);
        }
    }
}
