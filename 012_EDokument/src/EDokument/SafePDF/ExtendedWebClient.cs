/*
 * Makes every request this WebClient issues use the Timeout property in milliseconds, which
 * defaults to 100000 (100 seconds), so set it before starting a transfer.
 */
using System;
using System.Net;

namespace EDokument.SafePDF
{
    /// <summary>
    /// WebClient s časovým limitem požadavku (ms).
    /// </summary>
    internal class ExtendedWebClient : WebClient
    {
        internal int Timeout { get; set; } = 100000;

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            request.Timeout = Timeout;
            return request;
        }
    }
}
