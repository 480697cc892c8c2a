/*
 * Runs two GET calls against the server named in the request XML. G3Settings is built from the
 * same XML, and a Timeout element sets the timeout, defaulting to 5000. Send converts the JSON
 * response to XML under a Result root and keeps it for ToXml or ToIStream. Ping only compares the
 * HTTP status with 200. Both methods turn a WebException into 404 and any other exception into -1.
 */
using valvivex.interaction;
using valvivex.interaction.Tools;
using System;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.interaction
{
    internal class TestService : IDisposable
    {
        /// <summary>
        /// Stays null until Send gets a response. ToXml and ToIStream substitute an empty string.
        /// </summary>
        private string xmlOutput;
        private Xml xmlInput { get; set; }

        public TestService(IStream xmlInput)
        {
            this.xmlInput = new Xml(xmlInput);
        }

        public TestService(string xmlInput)
        {
            this.xmlInput = new Xml(xmlInput);
        }

        /// <summary>
        /// Disposable
        /// </summary>
        public void Dispose()
        {
            xmlInput?.Dispose();
        }

        /// <summary>
        /// odesilani XML do serveru
        /// </summary>
        /// <returns></returns>
        internal int Send()
        {
            int ret = 0;
            try
            {
                // The stacked usings dispose the sender and both settings objects even when
                // JsonSend throws.
                using (var sender = new G3Sender())
                using (var gSettings = new G3Settings(xmlInput))
                using (var requestSettings = new RequestSettings())
                {
                    requestSettings.RequestMethod = RequestMethod.GET;
                    requestSettings.ApiMethod = "di/api/core/status";
                    // For example, a Timeout of 10000 gives 10000, while a missing Timeout or the
                    // text "abc" falls back to 5000.
                    requestSettings.TimeOut = (xmlInput.SelectSingleValue("Timeout")).ToInt(5000);
                    requestSettings.DataIsJArray = false;
                    requestSettings.Json = null;
                    var senderResult = sender.JsonSend(gSettings, requestSettings);
                    // A null result leaves xmlOutput unset, so Send can return 0 with an empty
                    // output.
                    if (senderResult != null)
                        xmlOutput = valvivex.Tools.JsonTool.JsonToXmlStr(senderResult.json, "Result");
                }
            }
            catch (System.Net.WebException)
            {
                // This catch must come before the general Exception catch, or it could never be
                // reached.
                ret = 404;
            }
            catch (Exception)
            {
                ret = -1;
            }
            return ret;
        }

        /// <summary>
		/// odesilani XML do serveru
		/// </summary>
		/// <returns></returns>
		internal int Ping()
        {
            int ret = 0;
            try
            {
                using (var sender = new G3Sender())
                using (var gSettings = new G3Settings(xmlInput))
                using (var requestSettings = new RequestSettings())
                {
                    requestSettings.RequestMethod = RequestMethod.GET;
                    requestSettings.ApiMethod = "di/api/core/ping";
                    requestSettings.TimeOut = (xmlInput.SelectSingleValue("Timeout")).ToInt(5000);
                    requestSettings.DataIsJArray = false;
                    requestSettings.Json = null;
                    var senderResult = sender.JsonSend(gSettings, requestSettings);
                    // Success leaves ret at 0. Otherwise the actual status is returned, so a 503
                    // answer gives 503.
                    if (senderResult.HttpStatus != (int)System.Net.HttpStatusCode.OK)
                        ret = (int)senderResult.HttpStatus;
                }
            }
            catch (System.Net.WebException)
            {
                ret = 404;
            }
            catch (Exception)
            {
                ret = -1;
            }
            return ret;
        }

        internal string ToXml() => xmlOutput ?? string.Empty;

        internal void ToIStream(IStream xmlOutput) => StreamConventor.StringToIStream(xmlOutput, this.xmlOutput ?? string.Empty);
    }
}
