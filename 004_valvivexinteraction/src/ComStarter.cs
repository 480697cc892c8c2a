/*
 * Exposes a COM-visible entry object through which a host runs drug-interaction calls and gets
 * results back as XML, either through COM IStream objects or through strings. The constructor
 * creates the ModulCore held in the static core property, and Initialize then passes the host's
 * initialization XML to it and copies the host product, server name and port into Globals. Each
 * interaction method builds a service object from the input XML, calls it, and returns a status
 * code, link or build result. The HighestInteraction, OneToMany and Link methods catch exceptions
 * themselves: the first two write an ExceptionBuilder document to the output, and the Link methods
 * only log. The async pair needs MonitorSemaphoreStarted to run first, because they store
 * successful output in ObservableMonitor, and the PickUpSemafor methods read it from there.
 */
using valvivex.interaction.Tools;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using valvivex.interaction.logger;
using valvivex.lib.Token;
using System.Threading.Tasks;
using System;
using System.ComponentModel;

namespace valvivex.interaction
{
    /// <summary>
    /// The fixed Guid keeps the COM class identity stable for registration. AutoDual generates a
    /// class interface from the public members, and the ComVisible(false) attributes below keep the
    /// marked members out of it.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("D2A747EC-4AB9-4E9E-B75E-9B3B046996CA")]
    [Description("Startovací třída pro COM rozhraní")]
    public class ComStarter : IDisposable
    {
        /// <summary>
        /// Instance ModulCore
        /// </summary>
        [ComVisible(false)]
        public static ModulCore core { get; private set; }
        /// <summary>
        /// Služba převzetí tokenu
        /// </summary>
        [ComVisible(false)]
        public static ITokenService TokenService { get; set; }
        /// <summary>
        /// Token od NewCreateceptu
        /// </summary>
        [ComVisible(false)]
        public static string NccToken { get; set; }

        /// <summary>
        /// Stays null until MonitorSemaphoreStarted runs. Each call to that method replaces it, and
        /// the async methods test it before they start any work.
        /// </summary>
        [ComVisible(true)]
        public ObservableMonitorSemaphoreFaktory ObservableMonitor { get; private set; }

        /// <summary>
        /// Aplikační databáze
        /// </summary>
        [ComVisible(false)]
        public static string TenantID { get; set; }

        [ComVisible(true)]
        public void Login(string userId)
        {
        }

        [ComVisible(true)]
        public void SetAlcatrazService(object alcatrazService)
        {
        }

        /// <summary>
        /// Takes object because COM passes the service untyped. The argument replaces the static
        /// TokenService only when it implements ITokenService, so a null or unrelated object leaves
        /// the earlier service in place for all instances.
        /// </summary>
        [ComVisible(true)]
        public void SetTokenService(object tokenService)
        {
            Logger.Method(new LoggerParams("tokenService", tokenService));
            // The as cast yields null instead of throwing when the object does not implement the
            // interface.
            var oTokenService = tokenService as ITokenService;
            if (oTokenService != null)
            {
                TokenService = oTokenService;
            }
        }

        /// <summary>
        /// Needs the constructor to have created core first. Globals are updated only after
        /// core.Initialize succeeds, so a failing document leaves the earlier server settings
        /// unchanged.
        /// </summary>
        [ComVisible(false)]
        public void Initialize(System.Xml.XmlElement initializeDoc)
        {
            TraceHelper.Loguj(this, "+", "Initialize");
            try
            {
                core.Initialize(initializeDoc);
                Globals.HostProduct = core.AisType;
                Globals.VALVIVEXServer = core.ServerName;
                Globals.VALVIVEXPort = core.ServerPort;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                // Rethrows after logging so the COM caller still sees the failure, and the
                // original stack trace is kept.
                throw;
            }
            TraceHelper.Loguj(this, "-", "Initialize");
        }

        /// <summary>
        /// core is static, so each new ComStarter replaces the ModulCore that every other instance
        /// also uses.
        /// </summary>
        public ComStarter()
        {
            Logger.Method();
            core = new ModulCore(Globals.GetVersion());
            Logger.Result();
        }

        [ComVisible(true)]
        public void Dispose()
        {
            Logger.ResultAndTrace();
        }

        /// <summary>
        /// Returns the value from Send. On any exception it returns -1 and writes the
        /// ExceptionBuilder XML to xmlOutput instead, so the caller finds a document in the output
        /// stream on both paths.
        /// </summary>
        [ComVisible(true)]
        public int HighestInteractionXml(System.Runtime.InteropServices.ComTypes.IStream xmlInput, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int ret = 0;
            try
            {
                using (HighestInteractionService s = new HighestInteractionService(xmlInput))
                {
                    ret = s.Send();
                    // The response is written inside the using block, so it is copied out before
                    // the service is disposed.
                    s.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex)
            {
                ret = -1;
                using (var oException = new ExceptionBuilder(ex))
                {
                    oException.Build();
                    oException.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace();
            return ret;
        }

        [ComVisible(true)]
        public int HighestInteractionStr(string xmlInput, out string xmlOutput)
        {
            Logger.MethodAndTrace();
            int ret = 0;
            // Set first so the out parameter is definitely assigned, even on a path that never
            // reaches the later assignments.
            xmlOutput = null;
            try
            {
                using (HighestInteractionService s = new HighestInteractionService(xmlInput))
                {
                    ret = s.Send();
                    xmlOutput = s.ToString();
                }
            }
            catch (Exception ex)
            {
                ret = -1;
                using (var oException = new ExceptionBuilder(ex))
                {
                    oException.Build();
                    xmlOutput = oException.ToString();
                }
            }
            // Logs the output XML together with the return code, so the log shows each string
            // result next to its status.
            Logger.ResultAndTrace(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", ret.ToString()));
            return ret;
        }

        /// <summary>
        /// Writes the service's local storage into the second stream and returns the link. On an
        /// exception the error is only logged, the return value stays empty, and no error document
        /// is written to the stream.
        /// </summary>
        [ComVisible(true)]
        public string LinkInteractionXml(System.Runtime.InteropServices.ComTypes.IStream xmlInput, System.Runtime.InteropServices.ComTypes.IStream xmlLocalStorage)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlInput", xmlInput));
            string ret = string.Empty;
            try
            {
                using (LinkInteractionService s = new LinkInteractionService(new Xml(xmlInput)))
                {
                    s.LocalStorageToIStream(xmlLocalStorage);
                    ret = s.Link;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
            }
            Logger.ResultAndTrace(new LoggerParams("return", ret));
            // The link is XML-escaped because the host embeds it in XML. For example, "a&b"
            // becomes "a&amp;b".
            return System.Security.SecurityElement.Escape(ret);
        }

        /// <summary>
        /// On failure the link is empty and xmlLocalStorage is an empty string.
        /// </summary>
        [ComVisible(true)]
        public string LinkInteractionStr(string xmlInput, out string xmlLocalStorage)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlInput", xmlInput));
            string ret = string.Empty;
            try
            {
                using (LinkInteractionService s = new LinkInteractionService(new Xml(xmlInput)))
                {
                    // Local storage is read before Link, inside the same using block, while the
                    // service is still alive.
                    xmlLocalStorage = s.LocalStorageToString();
                    ret = s.Link;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
                xmlLocalStorage = string.Empty;
            }
            Logger.ResultAndTrace(new LoggerParams("xmlLocalStorage", xmlLocalStorage), new LoggerParams("return", ret));
            return System.Security.SecurityElement.Escape(ret);
        }

        /// <summary>
        /// Same as LinkInteractionXml, except that the local storage goes into the stream as Base64
        /// through LocalStorageBase64ToIStream.
        /// </summary>
        [ComVisible(true)]
        public string LinkInteractionBase64Xml(System.Runtime.InteropServices.ComTypes.IStream xmlInput, System.Runtime.InteropServices.ComTypes.IStream xmlLocalStorage)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlInput", xmlInput));
            string ret = string.Empty;
            try
            {
                using (LinkInteractionService s = new LinkInteractionService(new Xml(xmlInput)))
                {
                    s.LocalStorageBase64ToIStream(xmlLocalStorage);
                    ret = s.Link;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
            }
            Logger.ResultAndTrace(new LoggerParams("return", ret));
            return System.Security.SecurityElement.Escape(ret);
        }

        /// <summary>
        /// On failure xmlLocalStorage becomes an empty localStorage element, not the empty string
        /// that LinkInteractionStr returns. Callers of the Base64 variant therefore always receive
        /// parseable XML.
        /// </summary>
        [ComVisible(true)]
        public string LinkInteractionBase64Str(string xmlInput, out string xmlLocalStorage)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlInput", xmlInput));
            string ret = string.Empty;
            try
            {
                using (LinkInteractionService s = new LinkInteractionService(new Xml(xmlInput)))
                {
                    xmlLocalStorage = s.LocalStorageBase64ToString();
                    ret = s.Link;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
                xmlLocalStorage = "<localStorage />";
            }
            Logger.ResultAndTrace(new LoggerParams("xmlLocalStorage", xmlLocalStorage), new LoggerParams("return", ret));
            return System.Security.SecurityElement.Escape(ret);
        }

        /// <summary>
        /// Returns the string from Build and writes LocalStorage to xmlOutput. On an exception it
        /// returns an empty string, with the ExceptionBuilder XML in xmlOutput. Unlike the other
        /// methods, it does no method logging.
        /// </summary>
        [ComVisible(true)]
        public string OneToManyXml(System.Runtime.InteropServices.ComTypes.IStream xmlInput, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            var ret = string.Empty;
            try
            {
                OneToManyServices o = new OneToManyServices(new Xml(xmlInput));
                ret = o.Build();
                o.LocalStorage.ToIStream(xmlOutput);
            }
            catch (Exception ex)
            {
                using (var oException = new ExceptionBuilder(ex))
                {
                    oException.Build();
                    oException.ToIStream(xmlOutput);
                }
            }
            return ret;
        }

        [ComVisible(true)]
        public string OneToManyStr(string xmlInput, out string xmlOutput)
        {
            var ret = string.Empty;
            try
            {
                OneToManyServices o = new OneToManyServices(new Xml(xmlInput));
                ret = o.Build();
                // The null-conditional yields a null output when the service has no LocalStorage.
                xmlOutput = o.LocalStorage?.ToString();
            }
            catch (Exception ex)
            {
                using (var oException = new ExceptionBuilder(ex))
                {
                    oException.Build();
                    xmlOutput = oException.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Differs from OneToManyXml only in calling BuildBase64 for the return value.
        /// </summary>
        [ComVisible(true)]
        public string OneToManyBase64Xml(System.Runtime.InteropServices.ComTypes.IStream xmlInput, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            var ret = string.Empty;
            try
            {
                OneToManyServices o = new OneToManyServices(new Xml(xmlInput));
                ret = o.BuildBase64();
                o.LocalStorage.ToIStream(xmlOutput);
            }
            catch (Exception ex)
            {
                using (var oException = new ExceptionBuilder(ex))
                {
                    oException.Build();
                    oException.ToIStream(xmlOutput);
                }
            }
            return ret;
        }

        [ComVisible(true)]
        public string OneToManyBase64Str(string xmlInput, out string xmlOutput)
        {
            var ret = string.Empty;
            try
            {
                OneToManyServices o = new OneToManyServices(new Xml(xmlInput));
                ret = o.BuildBase64();
                xmlOutput = o.LocalStorage?.ToString();
            }
            catch (Exception ex)
            {
                using (var oException = new ExceptionBuilder(ex))
                {
                    oException.Build();
                    xmlOutput = oException.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Has no try/catch, because TestService.Send maps its own failures to 404 or -1. Only
        /// exceptions from the constructor or from writing the output reach the COM caller.
        /// </summary>
        [ComVisible(true)]
        public int TestServiceXml(System.Runtime.InteropServices.ComTypes.IStream xmlInput, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            int ret = 0;
            using (TestService s = new TestService(xmlInput))
            {
                ret = s.Send();
                s.ToIStream(xmlOutput);
            }
            Logger.ResultAndTrace(new LoggerParams("res", ret));
            return ret;
        }

        [ComVisible(true)]
        public int TestServiceStr(string xmlInput, out string xmlOutput)
        {
            Logger.MethodAndTrace();
            int ret = 0;
            using (TestService s = new TestService(xmlInput))
            {
                ret = s.Send();
                xmlOutput = s.ToXml();
            }
            Logger.ResultAndTrace(new LoggerParams("res", ret));
            return ret;
        }

        /// <summary>
        /// Returns 0 when the ping answers HTTP 200. Otherwise it returns the HTTP status, or 404
        /// or -1 from TestService.Ping's handlers.
        /// </summary>
        [ComVisible(true)]
        public int PingServiceXml(System.Runtime.InteropServices.ComTypes.IStream xmlInput)
        {
            Logger.MethodAndTrace();
            int ret = 0;
            using (TestService s = new TestService(xmlInput))
            {
                ret = s.Ping();
            }
            Logger.ResultAndTrace(new LoggerParams("res", ret));
            return ret;
        }

        [ComVisible(true)]
        public int PingServiceStr(string xmlInput)
        {
            Logger.MethodAndTrace();
            int ret = 0;
            using (TestService s = new TestService(xmlInput))
            {
                ret = s.Ping();
            }
            Logger.ResultAndTrace(new LoggerParams("res", ret));
            return ret;
        }

        //========== Async =================

        [ComVisible(true)]
        public object MonitorSemaphoreStarted()
        {
            // A new monitor replaces any earlier one. Async results from calls made after this go
            // into the new instance.
            ObservableMonitor = new ObservableMonitorSemaphoreFaktory();
            return ObservableMonitor.Start();
        }

        [ComVisible(true)]
        public System.Runtime.InteropServices.ComTypes.IStream PickUpSemaforXml()
        {
            // Returns the result that the async methods stored, through the monitor's ConfirmXml.
            return ObservableMonitor.ConfirmXml();
        }

        [ComVisible(true)]
        public string PickUpSemaforStr()
        {
            return ObservableMonitor.Confirm();
        }

        [ComVisible(true)]
        public void HighestInteractionAsyncXml(System.Runtime.InteropServices.ComTypes.IStream xmlInput)
        {
            // Without a started monitor, an error dialog is shown and no request is made.
            if (ObservableMonitor == null)
            {
                MessageBox.Show("Pro využití asynchronní služby nejprve proveďte její inicializaci.", "Lékové interakce online", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Runs as fire-and-forget on a thread-pool task, so this method returns at once and
            // the host collects the result later through PickUpSemafor.
            Task.Factory.StartNew(() =>
            {
                // Creates the output stream that HighestInteractionXml fills, so the result can be
                // read back as Xml.
                var xmlOutput = StreamConventor.FromString(null);
                var ret = HighestInteractionXml(xmlInput, xmlOutput);

                var outPut = new Xml(xmlOutput);
                // Only 200 counts as success. Any other value, including -1 from the exception
                // path, shows a dialog with the reason that FailedAsync takes from the output, and
                // SemaphoreLastXml is left unchanged.
                if (ret != 200)
                {
                    var sReason = HighestInteractionService.FailedAsync(outPut);
                    MessageBox.Show($"Zjištění nejvyšší lékové interakce se nezdařilo\nDůvod: {sReason}", "Lékové interakce online", MessageBoxButtons.OK);
                    return;
                }
                // Stores the output as a string, which the PickUpSemafor methods then read back
                // through the monitor.
                ObservableMonitor.SemaphoreLastXml = outPut.ToString();
            });
        }

        [ComVisible(true)]
        public void HighestInteractionAsyncStr(string xmlInput)
        {
            if (ObservableMonitor == null)
            {
                MessageBox.Show("Pro využití asynchronní služby nejprve proveďte její inicializaci.", "Lékové interakce online", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Task.Factory.StartNew(() =>
            {
                // Uses the string variant, so a failure reason comes from the ExceptionBuilder
                // text in xmlOutput.
                int ret = HighestInteractionStr(xmlInput, out string xmlOutput);
                if (ret != 200)
                {
                    var sReason = HighestInteractionService.FailedAsync(new Xml(xmlOutput));
                    MessageBox.Show($"Zjištění nejvyšší lékové interakce se nezdařilo\nDůvod: {sReason}", "Lékové interakce online", MessageBoxButtons.OK);
                    return;
                }
                ObservableMonitor.SemaphoreLastXml = xmlOutput;
            });
        }
    }
}
