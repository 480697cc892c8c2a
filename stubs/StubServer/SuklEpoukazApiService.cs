// Stand-in for SÚKL's e-voucher REST API (api.sukl.cz/epoukaz/v1) as 011 reaches it through the server:
// GET /sukl/epoukaz-api-[test]invoke/<thumbprint>/osoby gives the persons as a JSON array; they come from
// StubServer.exe.config, Sukl.Osoba.<id> = first name|last name|role.
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public class SuklEpoukazApiService : IStubService
    {
        public string Prefix => "/sukl/epoukaz-api-";

        public void Handle(HttpListenerContext context, string path, string body)
        {
            if (!path.TrimEnd('/').EndsWith("/osoby", StringComparison.OrdinalIgnoreCase) || context.Request.HttpMethod != "GET")
            {
                Program.Reply(context, 404, "application/json", new JObject { ["popisChyby"] = "Neznámá operace " + path }.ToString());
                return;
            }
            var settings = ConfigurationManager.OpenExeConfiguration(typeof(Program).Assembly.Location).AppSettings.Settings;
            var osoby = new JArray(settings.AllKeys.Where(k => k.StartsWith("Sukl.Osoba.")).Select(k =>
            {
                string[] v = settings[k].Value.Split('|');
                return new JObject { ["id"] = k.Substring("Sukl.Osoba.".Length), ["jmeno"] = v[0], ["prijmeni"] = v.ElementAtOrDefault(1), ["role"] = v.ElementAtOrDefault(2) };
            }));
            Program.Reply(context, 200, "application/json", osoby.ToString());
        }
    }
}
