/*
 * Returns the system default web proxy, or null when the "proxy" app setting is missing, blank or
 * "0", which means no proxy.
 */
using System.Configuration;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.eNeschopenka
{
    [ComVisible(false)]
    internal class Proxy
    {
        public static IWebProxy IsProxy()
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
