/*
 * Sends a JSON request through a cgmserver invoker to the fixed "/servercore/G2/" context and
 * parses the reply as XML. When the call fails with a WebException, the body of the error response
 * is parsed as the result instead. Any failure inside the try becomes an XML error document from
 * XmlExceptionOutputBuilder rather than an exception for the caller.
 */
using valvivex.lib;
using valvivex.lib.cgmserver;

using Newtonsoft.Json.Linq;

using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace valvivex.eneschopenka.etransaction
{
    /// <summary>
    /// Obálka nad jednotlivými voláními
    /// </summary>
    public class PgUpgradeServiceInvoker
    {
        ICgmserverInvokerFactory cgmserverInvokerFactory;
        ICgmserverInvokerCore2 core;

        /// <summary>
        /// The factory is resolved from the container once; core is handed to every invoker created
        /// later.
        /// </summary>
        public PgUpgradeServiceInvoker(IValvivexContainer container, ICgmserverInvokerCore2 core)
        {
            this.core = core;
            cgmserverInvokerFactory = container.Resolve<ICgmserverInvokerFactory>();
        }

        /// <summary>
        /// Volání cgmserveru s konkrétním vstupem a výstupem 
        /// </summary>
        public XmlDocument Invoke(int hwnd, string function, JObject input)
        {
            string context = "/servercore/G2/";
            // Created outside the try, so a failure here reaches the caller instead of becoming an
            // error document.
            var invoker = cgmserverInvokerFactory.CreateCgmserverInvoker(hwnd, core);

            try
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+Invoke|{1}|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), hwnd, context, function, input.ToString()));
                try
                {
                    string result = invoker.Invoke(hwnd, context, function, input.ToString());
                    // With XmlResolver set to null, loading fetches no external resources such as
                    // DTDs.
                    XmlDocument doc = new XmlDocument { XmlResolver = null };
                    doc.LoadXml(result);
                    System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Invoke|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), doc.ToString()));
                    return doc;
                }
                catch (WebException ex)
                {
                    try
                    {
                        // A WebException without a response, or a stream that cannot seek, throws
                        // here and falls to the catch below.
                        Stream responseStream = ex.Response.GetResponseStream();
                        responseStream.Seek(0, SeekOrigin.Begin);
                        string body = new StreamReader(responseStream, Encoding.UTF8).ReadToEnd();
                        XmlDocument doc = new XmlDocument { XmlResolver = null };
                        doc.LoadXml(body);
                        System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Invoke|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), doc.ToString()));
                        return doc;
                    }
                    catch (Exception ex2)
                    {
                        System.Diagnostics.Trace.WriteLine(ex2.ToString());
                        // Built from the original WebException, not from the failure that occurred
                        // while reading its body.
                        XmlDocument doc = new XmlExceptionOutputBuilder { Exception = ex }.BuildXml();
                        System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Invoke|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), doc.ToString()));
                        return doc;
                    }
                }
            }
            catch (Exception ex)
            {
                return new XmlExceptionOutputBuilder { Exception = ex }.BuildXml();
            }
        }

        /// <summary>
        /// Keyed to the lowercase name of IntegrationServiceInvoker, so one switch setting turns
        /// tracing on or off for both classes.
        /// </summary>
        static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(IntegrationServiceInvoker).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(IntegrationServiceInvoker).ToString(), "1");
    }
}
