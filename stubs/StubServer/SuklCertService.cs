// Stand-in for SÚKL's certificate API used by 011's SuklCertCom, at /sukl/cert-api/<SSL thumbprint>: GET lists the
// certificates (platneCertifikaty, konciciCertifikaty = ending within 30 days, vydavaneCertifikaty = issued, not yet
// fetched; lzePrevydat when the SSL certificate ends within 30 days), PUT {"validityTo"} moves its end (test), POST
// {"heslo"} issues a new certificate from the test CA (HttpsPort.cs) when lzePrevydat, GET .../<id> gives it as PKCS#12
// under that password. A thumbprint is known when the certificate is in this user's store (CurrentUser\My);
// errors carry "popisChyby".
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public class SuklCertService : IStubService
    {
        private class Stav
        {
            public DateTime PlatnostDo;
            public readonly Dictionary<string, Tuple<byte[], DateTime>> Vydane = new Dictionary<string, Tuple<byte[], DateTime>>();
        }

        private static readonly ConcurrentDictionary<string, Stav> certifikaty = new ConcurrentDictionary<string, Stav>(StringComparer.OrdinalIgnoreCase);

        public string Prefix => "/sukl/cert-api/";

        public void Handle(HttpListenerContext context, string path, string body)
        {
            string[] parts = path.Substring(Prefix.Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            Stav stav = null;
            if (parts.Length > 0 && !certifikaty.TryGetValue(parts[0], out stav) && (stav = Najdi(parts[0])) != null)
                stav = certifikaty.GetOrAdd(parts[0], stav);
            if (stav == null)
            {
                Chyba(context, 404, "Certifikát " + parts.FirstOrDefault() + " není u SÚKL registrován.");
                return;
            }
            lock (stav)
            {
                bool lzePrevydat = stav.PlatnostDo <= DateTime.Now.AddDays(30);
                string method = context.Request.HttpMethod;
                if (method == "GET" && parts.Length == 2)
                {
                    if (!stav.Vydane.TryGetValue(parts[1], out var vydany)) { Chyba(context, 404, "Certifikát " + parts[1] + " nebyl vydán."); return; }
                    stav.Vydane.Remove(parts[1]);
                    context.Response.ContentType = "application/x-pkcs12";
                    context.Response.ContentLength64 = vydany.Item1.Length;
                    context.Response.OutputStream.Write(vydany.Item1, 0, vydany.Item1.Length);
                    context.Response.OutputStream.Close();
                }
                else if (method == "GET")
                {
                    var platny = new JObject { ["certifikatID"] = parts[0], ["typCertifikatu"] = 1, ["platnostDo"] = stav.PlatnostDo };
                    Program.Reply(context, 200, "application/json", new JObject
                    {
                        ["agendaID"] = 1,
                        ["lzePrevydat"] = lzePrevydat,
                        ["platneCertifikaty"] = new JArray(platny),
                        ["konciciCertifikaty"] = lzePrevydat ? new JArray(platny) : new JArray(),
                        ["vydavaneCertifikaty"] = new JArray(stav.Vydane.Select(v => new JObject { ["certifikatID"] = v.Key, ["typCertifikatu"] = 1, ["platnostDo"] = v.Value.Item2 })),
                    }.ToString());
                }
                else if (method == "PUT")
                {
                    stav.PlatnostDo = (DateTime)JObject.Parse(body)["validityTo"];
                    Program.Reply(context, 200, "application/json", new JObject { ["certifikatID"] = parts[0], ["platnostDo"] = stav.PlatnostDo }.ToString());
                }
                else if (method == "POST")
                {
                    if (!lzePrevydat) { Chyba(context, 400, "Certifikát platí do " + stav.PlatnostDo.ToString("d.M.yyyy") + ", zatím jej nelze převydat."); return; }
                    string heslo = (string)JObject.Parse(body)["heslo"];
                    var key = StandInKey.New();
                    byte[] der = HttpsPort.Issue("CN=SUKL SSL " + parts[0], key, false, 1);
                    var novy = new X509Certificate2(der);
                    stav.Vydane[novy.Thumbprint] = Tuple.Create(HttpsPort.Pkcs12(der, key, heslo), novy.NotAfter);
                    Program.Reply(context, 200, "application/json", new JObject { ["certifikatID"] = novy.Thumbprint }.ToString());
                }
                else
                    Chyba(context, 405, "Nepodporovaná metoda " + method);
            }
        }

        /// <summary>The certificate of this thumbprint in the user's store, with its end of validity.</summary>
        private static Stav Najdi(string thumbprint)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                var cert = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false).Cast<X509Certificate2>().FirstOrDefault();
                return cert == null ? null : new Stav { PlatnostDo = cert.NotAfter };
            }
            finally
            {
                store.Close();
            }
        }

        private static void Chyba(HttpListenerContext context, int status, string popis) =>
            Program.Reply(context, status, "application/json", new JObject { ["popisChyby"] = popis }.ToString());
    }
}
