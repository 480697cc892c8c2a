using System.Configuration;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.eRecept
{
    [ComVisible(false)]
    internal class Proxy
    {
        /// <summary>
        /// Bez proxy (null), když appSettings "proxy" chybí, je prázdné nebo "0"; jinak výchozí proxy systému.
        /// </summary>
        public static IWebProxy IsProxy(WebRequest request)
        {
            string proxy = ConfigurationManager.AppSettings["proxy"];
            if (string.IsNullOrWhiteSpace(proxy) || "0".Equals(proxy))
            {
                return null;
            }

            return WebRequest.DefaultWebProxy;
        }
    }
}
