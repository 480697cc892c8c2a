/*
 * Sends a prepared SOAP envelope as one HTTP POST to a fixed server and port and returns the reply
 * body as text. The target URL is built from the stored server and port plus the given directory.
 * Credentials are attached only when a user name is given. HTTP error replies that carry a body
 * are read like normal replies, so the caller receives fault XML as text.
 */
#region " Using "

using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;

#endregion

namespace raldezo
{
    /// <summary>
    ///     Posila SOAP pozadavky primo HTTP POSTem na http://{server}:{port}{dir}
    /// </summary>
    public class HttpProxy : IHttpProxy
    {
        private static readonly BooleanSwitch ssIntf = new BooleanSwitch(
                                                           typeof(HttpProxy).Name.ToLowerInvariant(),
                                                           "Protokoluje rozhranni " + typeof(HttpProxy),
                                                           "1");

        private readonly string serverName;

        private readonly string serverPort;

        public HttpProxy(string serverName, string serverPort)
        {
            this.serverName = serverName;
            this.serverPort = serverPort;
        }

        #region IHttpProxy Members

        public void WebInvokeSoap(string dir, int timeout, out string outStream, string inStream, string soapAction, string username, string password)
        {
            string url = string.Format("http://{0}:{1}{2}", serverName, serverPort, dir);
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+HttpProxy.WebInvokeSoap|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("s"), url, soapAction));

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            // The value is in milliseconds and applies to both GetRequestStream and GetResponse.
            request.Timeout = timeout;
            request.ContentType = "text/xml; charset=utf-8";
            // SOAP 1.1 expects the action value in double quotes.
            request.Headers["SOAPAction"] = "\"" + soapAction + "\"";
            // The password is passed as given, even when null.
            if (username != null)
            {
                request.Credentials = new NetworkCredential(username, password);
            }

            // UTF-8 without a byte order mark, matching the declared charset.
            byte[] body = new UTF8Encoding(false).GetBytes(inStream);
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }

            WebResponse response;
            try
            {
                response = request.GetResponse();
            }
            catch (WebException ex)
            {
                // SOAP Fault prichazi s HTTP 500, jeho telo je odpoved
                if (ex.Response == null)
                {
                    // Failures with no response, such as a timeout or a refused connection, are
                    // rethrown with their original stack.
                    throw;
                }

                response = ex.Response;
            }

            // Both a normal response and one taken from the exception are disposed here.
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // The body is read as UTF-8 whatever charset the server declares.
                outStream = reader.ReadToEnd();
            }

            // Logs the length of the reply text, not its content.
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-HttpProxy.WebInvokeSoap|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), outStream.Length));
        }

        #endregion
    }
}
