/*
 * Carries a service call result, defaulting to status Created, an empty message and an empty JSON
 * object.
 */
using System.Net;
using Newtonsoft.Json.Linq;

namespace valvivex.eNeschopenka
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ValvivexServerResult
    {
        public HttpStatusCode StatusCode = HttpStatusCode.Created;
        public string Message = string.Empty;
        public JObject responseJson = new JObject();
    }
}
