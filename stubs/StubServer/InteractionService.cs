// Stand-in for the drug-interaction REST service ({base}di/api/...) that 004 valvivex.interaction calls:
// POST di/api/highestInteraction?locale=..&allowLio=..[&invoke=..] with {"Code":[codes]} (a bare array is
// taken too), GET di/api/core/status and GET di/api/core/ping. Answers are JSON objects (004 turns them
// into <Result>); errors carry "message", which 004 shows. Any token or none is accepted: 004 has no
// path for a refused token. The dev path di-dev/api/ (server id -2) is served the same way.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public class InteractionService : IStubService
    {
        public virtual string Prefix => "/di/api/";

        private static readonly DateTime started = DateTime.UtcNow;
        private static int requests;

        /// <summary>Severity per level: Czech, Slovak, semaphore colour.</summary>
        private static readonly string[][] levels =
        {
            new[] { "žádná", "žiadna", "green" },
            new[] { "mírná", "mierna", "green" },
            new[] { "středně závažná", "stredne závažná", "yellow" },
            new[] { "závažná", "závažná", "red" },
            new[] { "kontraindikovaná kombinace", "kontraindikovaná kombinácia", "red" },
        };

        /// <summary>Interaction table: pair of drug codes (either order) -> level and description.</summary>
        private static readonly Dictionary<string, Tuple<int, string>> table = new Dictionary<string, Tuple<int, string>>
        {
            { Key("0000001", "0000002"), Tuple.Create(3, "warfarin + ibuprofen: zvýšené riziko krvácení") },
            { Key("0000001", "0000003"), Tuple.Create(2, "warfarin + omeprazol: zesílení účinku warfarinu") },
            { Key("0000004", "0000005"), Tuple.Create(4, "simvastatin + klarithromycin: riziko rhabdomyolýzy") },
            { Key("0000006", "0000007"), Tuple.Create(1, "metformin + furosemid: mírná změna glykémie") },
            { Key("0000002", "0000008"), Tuple.Create(2, "ibuprofen + enalapril: oslabení antihypertenzního účinku") },
        };

        private static string Key(string a, string b) => string.CompareOrdinal(a, b) < 0 ? a + "|" + b : b + "|" + a;

        public void Handle(HttpListenerContext context, string path, string body)
        {
            Interlocked.Increment(ref requests);
            string operation = path.Substring(Prefix.Length).TrimEnd('/');
            string method = context.Request.HttpMethod;
            if (operation.Equals("highestInteraction", StringComparison.OrdinalIgnoreCase))
            {
                if (method != "POST") { Answer(context, 405, Message("highestInteraction needs POST")); return; }
                HighestInteraction(context, body);
            }
            else if (operation.Equals("core/status", StringComparison.OrdinalIgnoreCase) && method == "GET")
                Answer(context, 200, new JObject
                {
                    ["status"] = "OK",
                    ["version"] = typeof(InteractionService).Assembly.GetName().Version.ToString(),
                    ["started"] = started.ToString("o"),
                    ["uptimeSeconds"] = (long)(DateTime.UtcNow - started).TotalSeconds,
                    ["requests"] = requests,
                });
            else if (operation.Equals("core/ping", StringComparison.OrdinalIgnoreCase) && method == "GET")
                Answer(context, 200, new JObject
                {
                    ["ping"] = "pong",
                    ["query"] = context.Request.Url.Query.TrimStart('?'),
                    ["time"] = DateTime.UtcNow.ToString("o"),
                });
            else
                Answer(context, 404, Message("unknown operation " + method + " " + operation));
        }

        private void HighestInteraction(HttpListenerContext context, string body)
        {
            JToken request;
            try { request = JToken.Parse(body); }
            catch (JsonException ex) { Answer(context, 400, Message("request body is not JSON: " + ex.Message)); return; }
            JToken codesToken = request is JObject o
                ? o.GetValue("Code", StringComparison.OrdinalIgnoreCase)
                : request;
            if (!(codesToken is JArray codesArray))
            {
                Answer(context, 400, Message("request needs a Code array"));
                return;
            }
            string[] codes = codesArray.Select(c => ((string)c ?? "").Trim()).Where(c => c.Length > 0).Distinct().ToArray();

            string locale = (context.Request.QueryString["locale"] ?? "cs").ToLowerInvariant();
            int language = locale.StartsWith("sk") ? 1 : 0;
            int found = 0, level = 0;
            string description = "", first = null, second = null;
            for (int i = 0; i < codes.Length; i++)
                for (int j = i + 1; j < codes.Length; j++)
                {
                    if (!table.TryGetValue(Key(codes[i], codes[j]), out Tuple<int, string> row))
                        continue;
                    found++;
                    if (row.Item1 > level)
                    {
                        level = row.Item1;
                        description = row.Item2;
                        first = codes[i];
                        second = codes[j];
                    }
                }

            var answer = new JObject
            {
                ["level"] = level,
                ["severity"] = levels[level][language],
                ["color"] = levels[level][2],
                ["description"] = description,
                ["interactionCount"] = found,
                ["drugCount"] = codes.Length,
                ["locale"] = locale,
                ["allowLio"] = context.Request.QueryString["allowLio"] ?? "false",
            };
            if (first != null)
                answer["drugs"] = new JArray(first, second);
            Answer(context, 200, answer);
        }

        private static JObject Message(string text) => new JObject { ["message"] = text };

        private static void Answer(HttpListenerContext context, int status, JObject json) =>
            Program.Reply(context, status, "application/json", json.ToString(Formatting.None));
    }

    /// <summary>The same service on the dev path that server id -2 selects.</summary>
    public class InteractionDevService : InteractionService
    {
        public override string Prefix => "/di-dev/api/";
    }
}
