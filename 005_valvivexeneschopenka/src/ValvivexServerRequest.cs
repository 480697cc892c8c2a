/*
 * Holds the settings for one call to a local service: a cancellation source, service name, URL,
 * HTTP method, timeout in milliseconds, JSON body and certificate policy.
 */
using System;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace valvivex.eNeschopenka
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ValvivexServerRequest : IDisposable
    {
        public CancellationTokenSource TokenSource { get; private set; }
        public string ServiceName { get; private set; }
        public string ServerUrl { get; set; } = "\\127.0.0.1:12343"; //pro WDSBL musí být "\127.0.0.1:12343" kvůli https - https spojení je posílané http na localhost, aby tam nevadil proxy
        public string Method { get; set; } = "POST";
        public int Timeout { get; set; } = 20000;
        public JObject RequestJsonData { get; set; }
        public ServerCertificatePolicy CertificatePolicy { get; set; }

        public ValvivexServerRequest(CancellationTokenSource tokenSource, string serviceName)
        {
            TokenSource = tokenSource;
            ServiceName = serviceName;
        }

        /// <summary>
        /// Drops references and empties the JSON body; the token source is released here, not
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            TokenSource = null;
            if(CertificatePolicy != null)
                CertificatePolicy = null;
            if(RequestJsonData != null)
            {
                RequestJsonData.RemoveAll();
                RequestJsonData = null;
            }
        }
    }
}
