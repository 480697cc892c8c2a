using System;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Wraps one blocking request to valvivex.Server and keeps the status code and message of the
    /// last response for the caller to read.
    /// </summary>
    [ComVisible(false)]
    public class WsConnectFaktory : IDisposable
    {
        /// <summary>
        /// Objekt třídy IAsyncResult
        /// </summary>
        private IAsyncResult asyncResult { get; set; }
        /// <summary>
        /// Callback
        /// </summary>
        private object callback { get; set; }
        /// <summary>
        /// Vrací stav odpovědi z WS valvivex.Server.
        /// </summary>
        public System.Net.HttpStatusCode StatusCode { get; private set; } = System.Net.HttpStatusCode.NoContent;
        /// <summary>
        /// Vrací zprávu stavu odpovědi z WS valvivex.Server.
        /// </summary>
        public string Message { get; private set; } = "";

        /// <summary>
        /// Uvolnění z paměti
        /// </summary>
        public void Dispose()
        {
            if (callback != null)
            {
                this.callback = null;
            }
            if (asyncResult != null)
            {
                this.asyncResult = null;
            }
        }

        /// <summary>
        /// Odeslání požadavku na web-service v valvivex.JustBIS pod jménem serviceName
        /// </summary>
        /// <param name="serviceName">Název web-service</param>
        /// <param name="jsonData">Json data požadavku.</param>
        /// <param name="serverCertificatePolicy">Instance obsahující handler pro validaci certifikátu</param>
        /// <param name="timeOut">Volitelně: Timeout requestu v ms. 60000 default.</param>
        /// <returns>Odpověď - JSON</returns>
        public JObject callWebServiceValvivexServer(string serviceName, JObject jsonData, ServerCertificatePolicy serverCertificatePolicy, int timeOut = 60000)
        {
            Logger.Method(MethodBase.GetCurrentMethod(), 
                new LoggerParams("serviceName", serviceName),
                new LoggerParams("jsonData", jsonData?.Root.ToString()),
                new LoggerParams("timeout", timeOut.ToString()), 
                new LoggerParams("uri", string.Format("{0}{1}", Globals.Core.ServerUrl, serviceName)));

            JObject result = null;
            // The server name must be set before anything else is checked, so 10303 takes
            // precedence over 10302.
            if (Globals.Core.ServerName != "")
            {
                int version;
                Globals.Core.initializeXml.TryGetEneschopenkaVersion(out version);

                // A version of zero or less means the module is not installed on the server, so no
                // request is built.
                if (version > 0)
                {
                    // connect
                    using (var request = new ValvivexServerRequest(new System.Threading.CancellationTokenSource(), serviceName))
                    {
                        // fill request
                        request.ServerUrl = Globals.Core.ServerUrl;
                        request.Timeout = timeOut;
                        if (jsonData != null)
                        {
                            // With no JSON data the request keeps its own default body.
                            request.RequestJsonData = jsonData;
                        }
                        if (serverCertificatePolicy != null)
                        {
                            request.CertificatePolicy = serverCertificatePolicy;
                        }

                        // send request asynchronně
                        SenderCallback sHandler = new SenderCallback(WsSender.Send);
                        // The delegate is stored in a field so that the type check below and
                        // Dispose work on the same instance.
                        callback = sHandler;
                        asyncResult = sHandler.BeginInvoke(request, null, null);

                        // Timeout.Infinite waits without limit, so this call blocks the thread
                        // until the send finishes. The request timeout above is what bounds the
                        // wait.
                        if (asyncResult.AsyncWaitHandle.WaitOne(System.Threading.Timeout.Infinite))
                        {
                            if (callback is SenderCallback cb)
                            {
                                // EndInvoke rethrows any exception raised inside the send, so a
                                // failed request surfaces here as an exception.
                                ValvivexServerResult wsResult = cb.EndInvoke(asyncResult);
                                this.StatusCode = wsResult.StatusCode;
                                this.Message = wsResult.Message;
                                result = wsResult.responseJson;
                            }
                            else
                            {
                                throw new InvalidOperationException("[valvivex.eneschopenka]|Neocekavany typ callbecku: " + callback.GetType().ToString());
                            }
                        }
                    }
                }
                else
                {
                    throw new CsszException(10302, "Modul eNeschopenka není na VALVIVEX serveru nainstalován.", (System.Reflection.MethodBase)null, null);
                }
            }
            else
            {
                throw new CsszException(10303, "Není nastavena konfigurace VALVIVEX Serveru.", (System.Reflection.MethodBase)null, null);
            }

            Logger.Result(MethodBase.GetCurrentMethod(), new LoggerParams("return", result));
            return result;
        }
        /// <summary>
        /// Delegát definující metodu pro asynchronní odeslání požadavku na valvivex.Server.
        /// </summary>
        /// <param name="request">Instance objektu ValvivexServerRequest představující HTTP požadavek na valvivex.Server.</param>
        /// <returns>Instance objektu ValvivexServerResult představující odpověď z valvivex.Server.</returns>
        private delegate ValvivexServerResult SenderCallback(ValvivexServerRequest request);
    }
}
