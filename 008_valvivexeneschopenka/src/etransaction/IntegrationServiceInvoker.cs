using valvivex.etransaction.Integration;
using valvivex.lib;
using valvivex.lib.cgmserver;

using Newtonsoft.Json.Linq;

using System;
using System.IO;
using System.Net;
using System.Text;

namespace valvivex.eneschopenka.etransaction
{
    /// <summary>
    /// Obálka nad jednotlivými voláními
    /// </summary>
    public class IntegrationServiceInvoker
    {
        ICgmserverInvokerFactory cgmserverInvokerFactory;
        ICgmserverInvokerCore2 core;

        public IntegrationServiceInvoker(IValvivexContainer container, ICgmserverInvokerCore2 core)
        {
            this.core = core;

            cgmserverInvokerFactory = container.Resolve<ICgmserverInvokerFactory>();
        }

        /// <summary>
        /// Volání workflow endpointu s konkrétním vstupem a výstupem 
        /// </summary>
        public JObject Invoke(int hwnd, string integration, string function, JObject input)
        {
            // This runs before the request is logged and serialized, so both the trace and the
            // sent body carry the value as overridden.
            InterceptCorporateAccountSapId(core, input);

            // Resolving the integration code happens outside the try blocks, so an unknown
            // integration throws to the caller instead of becoming an error object.
            string context = BuildContext(integration);
            var invoker = cgmserverInvokerFactory.CreateCgmserverInvoker(hwnd, core);
            try
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+Invoke|{1}|{2}|{3}|{4}|{5}", ssIntf.DisplayName, DateTime.Now.ToString("o"), hwnd, context, function, input.ToString()));
                try
                {
                    string result = invoker.Invoke(hwnd, context, function, input.ToString());
                    JObject json = JObject.Parse(result);
                    System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Invoke|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), json.ToString()));
                    return json;
                }
                catch (WebException ex)
                {
                    // Any failure while reading the error body, including a missing response, a
                    // non-seekable stream or invalid JSON, falls through to an error object built
                    // from the original web exception.
                    try
                    {
                        // WebException se natrefí v případě chyby 4xx.
                        // V takovémto případě ale je potřeba vrátit tělo odpovědi 
                        // protože to nese užitečnou informaci
                        Stream responseStream = ex.Response.GetResponseStream();
                        responseStream.Seek(0, SeekOrigin.Begin);
                        string body = new StreamReader(responseStream, Encoding.UTF8).ReadToEnd();
                        JObject json = JObject.Parse(body);
                        System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Invoke|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), json.ToString()));
                        return json;
                    }
                    catch (Exception ex2)
                    {
                        System.Diagnostics.Trace.WriteLine(ex2.ToString());
                        JObject json = new ExceptionOutputBuilder { Exception = ex }.BuildJson();
                        System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Invoke|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), json.ToString()));
                        return json;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception during the call, such as invalid JSON in a success reply,
                // comes back as an error object and is not thrown.
                return new ExceptionOutputBuilder { Exception = ex }.BuildJson();
            }
        }

        /// <summary>
        /// Overriduje hodnotu corporateAccountSapId v requestu hodnotou z konfigu aplikace
        /// pokud je v config Tool nastavená.
        /// Pokud jsou všechny podmínky splněné, hodnota se vždy přepíše;
        /// pokud jedna z podmínek neplatí, metoda neudělá nic.
        /// </summary>
        static void InterceptCorporateAccountSapId(ICgmserverInvokerCore2 core, JObject input)
        {
            try
            {
                // Without input or a core that supplies the value, the request is sent unchanged.
                if (input == null || !(core is ICorporateAccountSapIdSupplier))
                {
                    return;
                }

                // na úvod vezmu CorporateAccountSapId z konkrétního pg-systému, který právě volá
                string corporateAccountSapId = ((ICorporateAccountSapIdSupplier)core).CorporateAccountSapId;

                // a pokud je zadaná globální hodnota v Tool, přepíšu z ní
                string toolCorporateAccountSapId = System.Configuration.ConfigurationManager.AppSettings["NevilMeddiLicenceCorporateAccountSapId"];
                // Blank or whitespace-only settings are ignored, so the supplier's value stays in
                // force.
                if (!String.IsNullOrWhiteSpace(toolCorporateAccountSapId))
                {
                    corporateAccountSapId = toolCorporateAccountSapId.Trim();
                }

                // pokud corporateAccountSapId se naplnila, tak ji vložím do requestu
                if (!String.IsNullOrWhiteSpace(corporateAccountSapId))
                {
                    // Overwrites any value the caller already placed in the request. A blank
                    // result leaves the caller's value as it was.
                    input["corporateAccountSapId"] = corporateAccountSapId;
                }
            }
            catch (Exception ex)
            {
                // selhání override mi nesmí zabránit pokračovat ve volání workflow endpointu
                System.Diagnostics.Trace.WriteLine(String.Format("Selhalo získání CorporateAccountSapId: {0}", ex));
            }
        }

        /// <summary>
        /// Konstrukce URI pro volání PG
        /// </summary>
        string BuildContext(string integration)
        {
            // jméno systému před převodem
            string integrationSystemCode1 = IntegrationSystemInfo.Resolve(integration).IntegrationSystemCode;
            // Example: an integration whose code resolves to "ABC" gives
            // "/integration-server/ABC/".
            return String.Format("/integration-server/{0}/", integrationSystemCode1);
        }

        static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(IntegrationServiceInvoker).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(IntegrationServiceInvoker).ToString(), "1");
    }
}
