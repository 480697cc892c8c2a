// Stand-in for the vendor's QTS time-stamp service (cgmtscom/activate, deactivate, qtscheck, qts) used by 012
// EDokument: activation of a doctor's serial number and stamps, allowed only with a valid licence. The licence
// is judged by LicenseService, which always refuses, so activation answers "1;..." and a stamp request is
// refused: 403 with a licence key and SapID, 401 with the host's token (no token is entitled) or nothing.
using System.Net;

namespace StubServer
{
    public class QtsService : IStubService
    {
        public string Prefix => "/cgmtscom/";

        public void Handle(HttpListenerContext context, string path, string body)
        {
            string operation = path.Substring(Prefix.Length).TrimEnd('/').ToLowerInvariant();
            bool token = (context.Request.Headers["Authorization"] ?? "").StartsWith("Bearer ");
            if (operation == "qts")
            {
                bool key = !token && !string.IsNullOrEmpty(context.Request.Headers["X-License-Key"]) && !string.IsNullOrEmpty(context.Request.Headers["X-SapID"]);
                Program.Reply(context, key ? 403 : 401, "text/plain", key ? "licence refused" : "not entitled");
                return;
            }
            if (operation != "activate" && operation != "deactivate" && operation != "qtscheck")
            {
                Program.Reply(context, 404, "text/plain", "unknown QTS operation " + operation);
                return;
            }
            var form = System.Web.HttpUtility.ParseQueryString(body);
            if (string.IsNullOrEmpty(form["sn"]))
                Program.Reply(context, 200, "text/plain", "2;Chybí sériové číslo lékaře.");
            else
                Program.Reply(context, 200, "text/plain", "1;Licence na VALVIVEX QTS není platná (" + operation + " " + form["sn"] + ").");
        }
    }
}
