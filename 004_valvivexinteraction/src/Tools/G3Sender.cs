/*
 * Sends a JSON request to the VALVIVEX server and returns the HTTP status with the parsed JSON
 * body. JsonSend picks the bearer token and may call Send a second time. Send builds the address
 * from the settings' URL format and the API method, adds headers, writes the body and reads the
 * reply. Send also reads the shared Globals.HostProduct.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using valvivex.interaction.logger;

namespace valvivex.interaction.Tools
{
    /// <summary>
    /// Odesílá JSON požadavky na VALVIVEX server.
    /// </summary>
    [ComVisible(false)]
    public class G3Sender : IDisposable
    {
        /// <summary>
        /// Sends the request with the input's Token, or else the token of the host's token
        /// service, as "Authorization: Bearer". HTTP error statuses and failures without an
        /// answer throw WebException; a 401 with the service's token is sent once more with a
        /// newly requested token.
        /// </summary>
        public SenderResult JsonSend(G3Settings settings, RequestSettings requestSettings)
        {
            // Positive TestServerID values count as production, and this flag picks which token
            // the service hands out; ServerID -2 gives a test token.
            bool productionServer = ServerIdHelper.IsProduction(settings.TestServerID);
            string token = settings.Token;
            using (TokenManipulator tokenManipulator = ComStarter.TokenService == null ? null : new TokenManipulator(ComStarter.TokenService))
            {
                // Only a token obtained here can be renewed, so the 401 retry below applies just
                // to service tokens.
                bool tokenFromService = token.IsNullOrEmpty() && tokenManipulator != null;
                if (tokenFromService)
                    token = tokenManipulator.DejToken(productionServer);

                try
                {
                    return Send(settings, requestSettings, token);
                }
                catch (WebException ex) when (tokenFromService && (ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // The retry is not caught, so a second 401 or any other failure leaves as
                    // WebException.
                    return Send(settings, requestSettings, tokenManipulator.VyzadejToken(productionServer));
                }
            }
        }

        private SenderResult Send(G3Settings settings, RequestSettings requestSettings, string token)
        {
            string url = string.Format(settings.Url, requestSettings.ApiMethod);
            Logger.Method(new LoggerParams("url", url), new LoggerParams("method", requestSettings.RequestMethod));

            var request = (HttpWebRequest)WebRequest.Create(url);
            // The enum name is the verb text, so POST becomes "POST".
            request.Method = requestSettings.RequestMethod.ToString();
            request.Timeout = requestSettings.TimeOut;
            request.ReadWriteTimeout = requestSettings.TimeOut;
            request.Accept = "application/json";
            request.KeepAlive = false;
            if (!token.IsNullOrEmpty())
                request.Headers.Add("Authorization", "Bearer " + token);
            if (!Globals.HostProduct.IsNullOrEmpty())
                request.Headers.Add("X-VALVIVEX-AISTYPE", Globals.HostProduct);

            if (requestSettings.Json != null)
            {
                // UTF8Encoding(false) writes no byte order mark, and ContentLength counts bytes,
                // so "é" adds two.
                byte[] data = new UTF8Encoding(false).GetBytes(requestSettings.Json.ToString(Formatting.None));
                request.ContentType = requestSettings.ContentType;
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }

            // GetResponse throws for error statuses, so a status it treats as an error never
            // reaches the result.
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // An empty body gives json null; a body that is not a JSON object throws.
                string text = reader.ReadToEnd();
                var result = new SenderResult { HttpStatus = (int)response.StatusCode, json = string.IsNullOrWhiteSpace(text) ? null : JObject.Parse(text) };
                Logger.Result(new LoggerParams("status", result.HttpStatus), new LoggerParams("json", result.json));
                return result;
            }
        }

        /// <summary>
        /// Nothing is held, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
