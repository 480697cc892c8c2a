// Stand-in for SÚKL's REST overviews (prehledy) as 011 reaches them through the server:
// GET /sukl/prehledy-[test]invoke/<thumbprint>/vakciny/sarze/<SÚKL code> gives that vaccine's batches as a JSON array
// ({"sarze","expirace"}); the batches come from StubServer.exe.config, Sukl.Sarze.<code> = batch|expiry;batch|expiry.
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public class SuklPrehledyService : IStubService
    {
        public string Prefix => "/sukl/prehledy-";

        public void Handle(HttpListenerContext context, string path, string body)
        {
            int at = path.IndexOf("/vakciny/sarze/", StringComparison.OrdinalIgnoreCase);
            if (at < 0 || context.Request.HttpMethod != "GET")
            {
                Program.Reply(context, 404, "application/json", new JObject { ["popisChyby"] = "Neznámý přehled " + path }.ToString());
                return;
            }
            string kod = path.Substring(at + "/vakciny/sarze/".Length).Trim('/');
            string sarze = ConfigurationManager.OpenExeConfiguration(typeof(Program).Assembly.Location).AppSettings.Settings["Sukl.Sarze." + kod]?.Value ?? "";
            var list = new JArray(sarze.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Split('|'))
                .Select(s => new JObject { ["suklKod"] = kod, ["sarze"] = s[0], ["expirace"] = s.Length > 1 ? s[1] : null }));
            Program.Reply(context, 200, "application/json", list.ToString());
        }
    }
}
