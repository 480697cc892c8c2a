using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using valvivex.eRecept;

namespace valvivex.logger
{
    /// <summary>
    /// Protokol požadavků a odpovědí HTTP.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Zapíše požadavek (bez hlavičky Authorization) a vrátí čas odeslání.
        /// </summary>
        public static DateTime HttpRequest(WebRequest request, byte[] data)
        {
            TraceHelper.WriteLine(null, ">", "HttpRequest", request.Method + " " + request.RequestUri + "|" + request.ContentType + "|" + (data?.Length ?? 0));
            return DateTime.Now;
        }

        /// <summary>
        /// Načte celé tělo odpovědi (rozbalené, je-li gzip a unzip) a zapíše jeho délku a dobu odezvy.
        /// </summary>
        public static MemoryStream HttpResponseBinary(WebResponse response, bool unzip, DateTime timeStart)
        {
            var result = new MemoryStream();
            using (Stream stream = response.GetResponseStream())
            {
                bool gzip = unzip && string.Equals(response.Headers?["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase);
                using (Stream source = gzip ? new GZipStream(stream, CompressionMode.Decompress) : stream)
                    source.CopyTo(result);
            }
            TraceHelper.WriteLine(null, "<", "HttpResponse", response.ContentType + "|" + result.Length + "|" + (DateTime.Now - timeStart).TotalMilliseconds + " ms");
            result.Position = 0;
            return result;
        }
    }
}
