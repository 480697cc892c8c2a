/*
 * Runs a set of WCF SOAP endpoints on the IPv4 loopback address, either as a Windows service or as
 * a desktop program when started with a debug switch, and then warms one of those endpoints up.
 * OnStart calls Initialize, which sets up a trace listener and hands the building, configuring and
 * opening of the ServiceHost to a long-running task, so service start does not wait for the host.
 * OnStop cancels the shared token source, aborts and closes the host, and ends the warmup
 * subscription. After the host opens, a reactive timer posts a SOAP Warmup request to the streamed
 * endpoint until one succeeds, and a shared flag records that success. Two IDbidResolver classes
 * supply a database Guid: one always returns a fixed value, the other reads it from HTTP headers
 * of the current WCF call.
 */
using System;
using System.Linq;
using System.Text;
using System.ServiceProcess;

using System.Threading;
using System.ServiceModel;
using System.Configuration;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using ECommunicationServer;
using ECommunicationServerNpgsqlPersistor;
using ECommunicationServer.Portal.Hosts;
using System.Xml;
using System.IO;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using valvivex.tools;
using VALVIVEX.Tools.Wcf;
using System.Threading.Tasks;
using System.Runtime.Caching;
using valvivex.lib;

namespace ECommunicationServerService {
    [System.ComponentModel.DesignerCategory("")] // prevents the designer from being shown 
    public class Service : ServiceBase
    {
        public const string SERVICE_NAME = "valvivex.ecommunication-1";
        /// <summary>
        /// Applied in Initialize as MaxConcurrentCalls, whether a throttling behavior already
        /// exists on the host or has to be added.
        /// </summary>
        private const int MAX_CONCURRENT_CALLS = 100;

        private PgfgenWarmup pgfgenWarmup;
        /// <summary>
        /// The task that opens the host. OnStop disposes it only when it has completed, because
        /// disposing a task that is still running throws InvalidOperationException.
        /// </summary>
        private Task startTask;
        /// <summary>
        /// Keeps the warmup timer alive. OnStop disposes it so that no further warmup requests are
        /// sent.
        /// </summary>
        private IDisposable warmupSubjectSubscription;
        /// <summary>
        /// Set to true by the response callback on an I/O thread and read by the Where filter on
        /// the timer thread. Once it is true, the remaining ticks send nothing.
        /// </summary>
        private bool warmupSuccessful;
        private ServiceHost _serviceHost;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Shared by Initialize and OnStop. Initialize passes its token both as the task's
        /// cancellation token and as the task state, and OnStop cancels it.
        /// </summary>
        private CancellationTokenSource cts = new CancellationTokenSource();

        #region ssIntf
        /// <summary>
        /// The switch name is the lowercased type name, so for this class it is "service". The
        /// default value "1" turns this tracing on unless the configuration sets the switch
        /// otherwise.
        /// </summary>
        static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(Service).Name.ToLowerInvariant(), $"Protokoluje {typeof(Service).Name}", "1");
        #endregion

        /// <summary>
        /// public constructor required by installutil.exe
        /// </summary>
        public Service() {
            InitializeComponent();
            // This must come after InitializeComponent, which sets ServiceName to "Service1".
            // Assigning it afterwards makes SERVICE_NAME the name the service reports.
            this.ServiceName = SERVICE_NAME;
        }

        internal void Initialize() { 
           

            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|setting log|{DateTime.Now:o}");

            // When the MsqlLog app setting holds a path, tracing goes to that file.
            // FileMode.Create truncates the file on every start, and FileShare.ReadWrite lets
            // other processes read it while it is being written. Without the setting, Tracer.init
            // writes under the "logs" folder of the server root and uses the executable's file
            // name without its extension.
            var config = ConfigurationManager.AppSettings;
            var logMsql = config["MsqlLog"];
            TraceListener traceListener = null;
            try {
                if (logMsql != null) {
                    // Create a text writer and open the file.
                    traceListener = new TextWriterTraceListener(new StreamWriter(new FileStream(logMsql, FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true }, "msql");
                } else {
                    var serverConfig = new ValvivexContainer().Resolve<IValvivexServerConfig>();
                    traceListener = Tracer.init(Path.Combine(serverConfig.ResolveValvivexServerRootDir(), "logs"), Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName));
                }
            } catch {

            }
            // An exception while creating the listener is swallowed by the empty catch above.
            // traceListener then stays null, nothing is added, and startup goes on without a file
            // log.
            if (traceListener != null) {
                // Whichever branch created the listener, it is registered under the same name,
                // "msql".
                traceListener.Name = "msql";
                Trace.Listeners.Add(traceListener);
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|setting log - done|{DateTime.Now:o}|{Assembly.GetExecutingAssembly().FullName}");
            }

            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|starting task|{DateTime.Now:o}|{Assembly.GetExecutingAssembly().FullName}");

            // The token is also the task state, so the body can check it between steps. If OnStop
            // cancels before the task starts, the task never runs. LongRunning gives the body its
            // own thread, because Open may block for up to the 10-minute open timeout.
            startTask = Task.Factory.StartNew((state) => {

                try {

                    var ct = (CancellationToken)state;

                    // This is assigned before any endpoint is opened, so the static persistor is
                    // already set when the host starts serving calls.
                    ECommunicationServer.ClientContext.LocalPersistor = new ECommunicationServerNpgsqlPersistor.ECommunicationServerNpgsqlPersistor(new WcfPlusLocalStorageDbidResolver());

                    // Cancellation is checked between the expensive steps so that an OnStop during
                    // startup stops further setup. What has already been built is left for
                    // Uninitialize to abort and close.
                    if (ct.IsCancellationRequested) return;
                    
                    Uri msqlUri = new Uri(string.Format("http://{0}:12399/ecommunication/ecommunication-1", System.Net.IPAddress.Loopback.ToString()));
                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|url|{DateTime.Now:o}|{msqlUri}");

                    _serviceHost = new ServiceHost(typeof(ValvivexServerHostService), msqlUri);

                    // One buffered binding is shared by every endpoint except the msql one.
                    // MaxReceivedMessageSize is 1024^3 = 1,073,741,824 bytes, and all four
                    // timeouts are 10 minutes. Reader quotas keep their defaults here, unlike in
                    // createMsqlEndpoint.
                    var binding = new BasicHttpBinding() {
                        UseDefaultWebProxy = false,
                        HostNameComparisonMode = HostNameComparisonMode.Exact,

                        MaxReceivedMessageSize = 1024 * 1024 * 1024,

                        OpenTimeout = new TimeSpan(0, 10, 0),
                        CloseTimeout = new TimeSpan(0, 10, 0),
                        SendTimeout = new TimeSpan(0, 10, 0),
                        ReceiveTimeout = new TimeSpan(0, 10, 0)
                    };

                    // No transport or message security is set on this binding. The endpoints are
                    // bound only to the loopback address.
                    binding.Security.Mode = BasicHttpSecurityMode.None;

                    // ---   MSQL   ---
                    Uri ep1Uri = new Uri(string.Format("http://{0}:12399/ecommunication/ecommunication-1/msql.svc", System.Net.IPAddress.Loopback.ToString()));
                    // The msql endpoint gets its own streamed binding from createMsqlEndpoint.
                    // ep1Uri is also the address that StartWarmupTimer targets.
                    var ep1 = createMsqlEndpoint(ep1Uri);
                    _serviceHost.Description.Endpoints.Add(ep1);
                    var epMain = new EndpointAddress(msqlUri);
                    // IValvivexServerHost is served on the base address itself, not on a .svc
                    // path.
                    var endpointMain = new ServiceEndpoint(ContractDescription.GetContract(typeof(IValvivexServerHost)),
                        binding,
                        epMain);
                    _serviceHost.Description.Endpoints.Add(endpointMain);




                    // ---   OSTATNI   ---
                    var ep3 = new EndpointAddress(new Uri(string.Format("http://{0}:12399/ecommunication/ecommunication-1/WcfHost.svc", System.Net.IPAddress.Loopback)));
                    // The remaining endpoints differ only in their contract and their .svc path;
                    // they all reuse the shared buffered binding.
                    var endpoint3 = new ServiceEndpoint(ContractDescription.GetContract(typeof(IWcfHost)),
                        binding,
                        ep3);
                    _serviceHost.Description.Endpoints.Add(endpoint3);

                    var ep4 = new EndpointAddress(new Uri(string.Format("http://{0}:12399/ecommunication/ecommunication-1/EKontrolAsyncService.svc", System.Net.IPAddress.Loopback)));
                    var endpoint4 = new ServiceEndpoint(ContractDescription.GetContract(typeof(IEKontrolAsyncService)),
                        binding,
                        ep4);
                    _serviceHost.Description.Endpoints.Add(endpoint4);

                    // EMessages
                    var epEmessage = new EndpointAddress(new Uri(string.Format("http://{0}:12399/ecommunication/ecommunication-1/EmessageService.svc", System.Net.IPAddress.Loopback)));
                    var endpointEmessage = new ServiceEndpoint(ContractDescription.GetContract(typeof(IEmessageService)),
                        binding,
                        epEmessage);
                    _serviceHost.Description.Endpoints.Add(endpointEmessage);

                    var epEdavky = new EndpointAddress(new Uri(string.Format("http://{0}:12399/ecommunication/ecommunication-1/ECommunicationService.svc", System.Net.IPAddress.Loopback)));
                    var endpointEdavky = new ServiceEndpoint(ContractDescription.GetContract(typeof(IEDavkyService)),
                        binding,
                        epEdavky);
                    _serviceHost.Description.Endpoints.Add(endpointEdavky);



                    // Whether the behavior is found or newly added, IncludeExceptionDetailInFaults
                    // ends up true, so faults sent to clients carry exception details.
                    ServiceDebugBehavior stp = _serviceHost.Description.Behaviors.Find<ServiceDebugBehavior>();
                    if (stp == null) {
                        Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|ServiceDebugBehavior not found|{DateTime.Now:o}");
                        // Add in a new one.
                        stp = new ServiceDebugBehavior();
                        stp.IncludeExceptionDetailInFaults = true;
                        _serviceHost.Description.Behaviors.Add(stp);
                    } else {
                        Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|ServiceDebugBehavior found|{DateTime.Now:o}");
                        // Make sure the setting is turned on.
                        stp.IncludeExceptionDetailInFaults = true;
                    }
                    // The find-or-add pattern makes sure the concurrent-call cap is
                    // MAX_CONCURRENT_CALLS, even if a behavior loaded from configuration already
                    // set another value.
                    ServiceThrottlingBehavior throtBehavior = _serviceHost.Description.Behaviors.Find<ServiceThrottlingBehavior>();
                    if (throtBehavior == null) {
                        Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|ServiceThrottlingBehavior not found|{DateTime.Now:o}");
                        // Add in a new one.
                        throtBehavior = new ServiceThrottlingBehavior();
                        throtBehavior.MaxConcurrentCalls = MAX_CONCURRENT_CALLS;
                        _serviceHost.Description.Behaviors.Add(throtBehavior);
                    } else
                    {
                        Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|ServiceThrottlingBehavior found|{DateTime.Now:o}");
                        // Make sure the setting is turned on.
                        throtBehavior.MaxConcurrentCalls = MAX_CONCURRENT_CALLS;
                    }


                    if (ct.IsCancellationRequested) return;

                    // With HttpGetEnabled, service metadata can be fetched with an HTTP GET on the
                    // base address.
                    ServiceMetadataBehavior metaBehavior = _serviceHost.Description.Behaviors.Find<ServiceMetadataBehavior>();
                    if (metaBehavior == null) {
                        Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|ServiceMetadataBehavior not found|{DateTime.Now:o}");
                        // Add in a new one.
                        metaBehavior = new ServiceMetadataBehavior();
                        metaBehavior.HttpGetEnabled = true;
                        _serviceHost.Description.Behaviors.Add(metaBehavior);
                    } else {
                        Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|ServiceMetadataBehavior found|{DateTime.Now:o}");
                        // Make sure the setting is turned on.
                        metaBehavior.HttpGetEnabled = true;
                    }
                    // These two behaviors are added without first checking whether they are
                    // already present.
                    _serviceHost.Description.Behaviors.Add(new ExceptionLoggingServiceBehavior());
                    _serviceHost.Description.Behaviors.Add(new NetDoKnownTypesAttribute());

                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|_serviceHost.BeginOpen|{DateTime.Now:o}");
                    if (ct.IsCancellationRequested) return;
                    Trace.WriteLine("Opening service host");
                    // Open blocks until every endpoint is listening. A failure here, such as the
                    // port already being in use, goes to the catch block, which stops the service.
                    _serviceHost.Open();
                    if (ct.IsCancellationRequested) {
                        return;
                    }
                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|EndOpen succesful|{DateTime.Now:o}");

                    // The warmup starts only after Open has succeeded, because its request needs a
                    // listening msql endpoint.
                    StartWarmupTimer(ep1Uri);
                    //pripravit subscription na dalsi service - Warmup (preblikne windowsovska)
                    pgfgenWarmup = new PgfgenWarmup();
                    pgfgenWarmup.StartWarmupTimer();

                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|init done|{DateTime.Now:o}");
                    Trace.WriteLine("Opened service host");

                    if (ct.IsCancellationRequested) return;

                    // Logs the ListenUri of every endpoint in the description, including the
                    // endpoints added above.
                    foreach (ServiceEndpoint ep in _serviceHost.Description.Endpoints) {
                        Trace.WriteLine("Listening on URI: " + ep.ListenUri.ToString());
                    }
                } catch (Exception ee) {
                    // Any exception in the startup body ends up here. It is logged, and then Stop
                    // is called, which runs OnStop and so cancels the token and tears the host
                    // down.
                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|EndOpen FAILED|{DateTime.Now:o}");
                    Trace.WriteLine(ee.ToString());
                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|stopping service|{DateTime.Now:o}");
                    Stop();
                }
            }, cts.Token, cts.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current)
                .ContinueWith((t) => {
                    // The continuation runs whatever the outcome. Because the body catches all
                    // exceptions, the logged status is RanToCompletion, or Canceled if the token
                    // fired before the task started.
                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|startTask.Finished|{DateTime.Now:o}|{t.Status}");
                });
        }

        /// <summary>
        /// Can run while the startup task is still going. _serviceHost is null if startup was
        /// cancelled or failed before the host was created, which is why it is checked twice.
        /// </summary>
        internal void Uninitialize()
        {
            Trace.WriteLine("Aborting service host");
            // The static cancellation source of EKontrolAsyncService is signalled before the host
            // is torn down.
            EKontrolAsyncService.CancellationSource.Cancel();
            if (_serviceHost == null)
            {
                Trace.WriteLine("Service host is null");
            }
            else
            {
                // Abort comes first and drops open channels at once instead of waiting for them to
                // finish. Close follows it.
                _serviceHost.Abort();
                Trace.WriteLine("Aborted service host");
            }
            
            Trace.WriteLine("Closing service host");
            if (_serviceHost == null)
            {
                Trace.WriteLine("Service host is null");
            }
            else
            {
                _serviceHost.Close();
                Trace.WriteLine("Closed service host");
            }
        }

        /// <summary>
        /// Returns as soon as Initialize has scheduled the startup task, so the service reports
        /// itself as started before the host is open. Only exceptions thrown by Initialize itself
        /// are logged and rethrown, which fails the start.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            Trace.WriteLine("+OnStart");
            try
            {
                Initialize();
                Trace.WriteLine("Initialize() done");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                throw;
            }
            finally
            {
                Trace.WriteLine("-OnStart");
            }
        }

        protected override void OnStop()
        {
            Trace.WriteLine("+OnStop");
            try
            {

                // Cancelling first makes the startup task stop at its next checkpoint. The task is
                // disposed only when it is complete, since Dispose on a running task throws.
                cts.Cancel();
                if (startTask != null && startTask.IsCompleted)
                {
                    startTask.Dispose();
                }
                Uninitialize();

                // The warmup subscription is disposed after the host is gone, and the field is
                // cleared so that a later stop finds nothing to dispose.
                if (warmupSubjectSubscription != null)
                {
                    warmupSubjectSubscription.Dispose();
                    warmupSubjectSubscription = null;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                throw;
            }
            finally
            {
                Trace.WriteLine("-OnStop");
            }
        }

        #region helpers
        /// <summary>
        /// Builds the msql endpoint. Streamed transfer means large message bodies are not held in
        /// memory whole. Every reader quota is Int32.MaxValue (2,147,483,647), which lifts the XML
        /// reader limits, while the size cap and timeouts match the shared binding.
        /// </summary>
        static ServiceEndpoint createMsqlEndpoint(Uri httpUri)
        {
            var binding = new BasicHttpBinding() {
                TransferMode = TransferMode.Streamed,
                UseDefaultWebProxy = false,
                HostNameComparisonMode = HostNameComparisonMode.Exact,
                MaxReceivedMessageSize = 1024 * 1024 * 1024,
                OpenTimeout = new TimeSpan(0, 10, 0),
                CloseTimeout = new TimeSpan(0, 10, 0),
                SendTimeout = new TimeSpan(0, 10, 0),
                ReceiveTimeout = new TimeSpan(0, 10, 0),
                ReaderQuotas = new XmlDictionaryReaderQuotas() {
                    MaxStringContentLength = Int32.MaxValue,
                    MaxArrayLength = Int32.MaxValue,
                    MaxBytesPerRead = Int32.MaxValue,
                    MaxDepth = Int32.MaxValue,
                    MaxNameTableCharCount = Int32.MaxValue
                }
            };
            binding.Security.Mode = BasicHttpSecurityMode.None;
            
            var endpoint = new ServiceEndpoint(ContractDescription.GetContract(typeof(EbookingContract.IMSQLWcfInterface)),
                binding, new EndpointAddress(httpUri));
            return endpoint;
        }

        /// <summary>
        /// Writes a SOAP 1.1 envelope whose body holds an empty Warmup element. Flush pushes the
        /// bytes into the stream but leaves it open; the caller's using block closes it.
        /// </summary>
        static void createWarmupRequest(Stream memStream)
        {
            XmlTextWriter textWriter = new XmlTextWriter(memStream, Encoding.UTF8);
            textWriter.WriteStartDocument();
            textWriter.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
            textWriter.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
            textWriter.WriteStartElement("", "Warmup", "http://cz.valvivex.com/");
            textWriter.WriteEndElement();
            textWriter.WriteEndElement();
            textWriter.WriteEndElement();
            textWriter.WriteEndDocument();
            textWriter.Flush();
        }

        /// <summary>
        /// The first tick comes after 1 second, then one every minute. Take(60) allows at most 60
        /// ticks, numbered 0 to 59, so the last one comes about 59 minutes and 1 second after the
        /// start. The requests run asynchronously, so a tick does not wait for the previous
        /// request's answer. The background thread does not keep the process alive.
        /// </summary>
        void StartWarmupTimer(Uri msqlUri)
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+StartWarmupTimer|{DateTime.Now:o}");

            warmupSubjectSubscription = Observable.Timer(TimeSpan.FromSeconds(1), TimeSpan.FromMinutes(1))
                .ObserveOn(new NewThreadScheduler(start => new Thread(start) { IsBackground = true })) // Rx v1: NewThread threads were background
                .Take(60)
                .Where(dummy => !warmupSuccessful)
                .Do((tick) => {
                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|warmup retry|{DateTime.Now:o}|{tick}");
                    // localhost se rozkecne na ::1 a 127.0.0.1
                    // coz ovsem neni bloknuto u prvniho
                    // tohle nastineni proto resi jen prislusny editor
                    var loopbackUri = new Uri(new Uri("http://127.0.0.1:12399"), msqlUri.PathAndQuery);

                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|starting async coldStart rq|{DateTime.Now:o}|{loopbackUri}");
                    // Setting Proxy to null sends the request straight to loopback. The SOAPAction
                    // header and the body namespace together select the Warmup operation of the
                    // msql contract.
                    var req = (HttpWebRequest)WebRequest.Create(loopbackUri);
                    req.Proxy = null;
                    req.Method = "POST";
                    req.ContentType = "text/xml; charset=utf-8";
                    req.Headers.Add("SOAPAction: \"http://cz.valvivex.com/IMSQLWcfInterface/Warmup\"");
                    // Works in two asynchronous stages: get the request stream, write the envelope
                    // and close it, then ask for the response. Only a response without an
                    // exception sets warmupSuccessful. A failure aborts the request and leaves the
                    // flag false, so the next tick tries again.
                    req.BeginGetRequestStream((getRequestStreamAsyncResult) => {
                        try
                        {
                            using (var reqStream = req.EndGetRequestStream(getRequestStreamAsyncResult))
                            {
                                createWarmupRequest(reqStream);
                            }

                            req.BeginGetResponse((getResponseAsyncResult) =>
                            {
                                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|coldStart rq async|{DateTime.Now:o}");
                                try
                                {
                                    var rs = req.EndGetResponse(getResponseAsyncResult);
                                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|coldStart rq success|{DateTime.Now:o}");
                                    rs.Close();
                                    warmupSuccessful = true;
                                }
                                catch (Exception ex)
                                {
                                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|coldStart rq FAILED|{DateTime.Now:o}");
                                    Trace.WriteLine(ex.ToString());
                                    req.Abort();
                                }
                            }, null);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|coldStart (writing stream) rq FAILED|{DateTime.Now:o}");
                            Trace.WriteLine(ex.ToString());
                        }

                    }, null);
                }).Catch(Observable.Return(-1L))// bez Return se to za timeoutu ukonci s OnCompleted a da se natvrdo Stop (v podstate nefunguje)
                .Subscribe((tick) => {
                 // Logs every tick that passed the filter and reached the subscriber, including
                 // the -1 produced by Catch.
                 Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+warmupSubjectSubscription.Subscribe|{DateTime.Now:o}|{tick}");

                }, (ex) => {
                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+warmupSubjectSubscription.ex|{DateTime.Now:o}|{ex}");
                });
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-StartWarmupTimer|{DateTime.Now:o}");
        }
        #endregion

        protected override void Dispose(bool disposing) {
            // components is disposed only on an explicit Dispose call, not during finalization.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }
    }
    static class Program {

        /// <summary>
        /// Joins the message of the exception and of each inner exception with " ---&gt; ". For
        /// example, an outer "A" wrapping an inner "B" gives "A ---&gt; B", and a null argument
        /// gives an empty string.
        /// </summary>
        static string GetExceptionMessage(Exception ex) {
            StringBuilder sb = new StringBuilder();

            while (ex != null) {
                if (sb.Length > 0)
                    sb.Append(" ---> ");

                sb.Append(ex.Message);
                ex = ex.InnerException;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Vstupní bod aplikace.
        /// </summary>
        static void Main(params string[] args)
        {
            // Zkontroluje, zda proces běží interaktivně jako windows program
            if (System.Environment.UserInteractive)
            {
                try
                {
                    // Set when no switch matches, or when args is null, and leads to the usage
                    // box. With params, running with no arguments gives an empty array, which
                    // matches nothing and so also shows the usage.
                    bool bShowUsageTrafficMsg = false;

                    if (args != null)
                    {
                        // Each pattern is case-insensitive, accepts "-" or "/", and allows
                        // surrounding whitespace. For example, "/D", "-debug" and " -d " all
                        // match. The switches are checked in the order debug, install, uninstall,
                        // so when both -d and -i are given, only debug runs.
                        if (Array.Exists(args, X => Regex.IsMatch(X, @"(?i)^\s*[/-]d(ebug)?\s*$")))
                        {
                            // Runs the service in this process. The message box blocks the main
                            // thread while the host opens on its task, and pressing OK calls
                            // Uninitialize to abort and close the host.
                            Service service1 = new Service();
                            service1.Initialize();
                            MessageBox.Show("ECommunication service is running. Click OK to stop the service.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            service1.Uninitialize();
                        }
                        else if (Array.Exists(args, X => Regex.IsMatch(X, @"(?i)^\s*[/-]i(nstall?)?\s*$")))
                        {
                            Installer.InstallService();
                            MessageBox.Show("Service was successfuly installed.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (Array.Exists(args, X => Regex.IsMatch(X, @"(?i)^\s*[/-]u(ninstall?)?\s*$")))
                        {
                            Installer.UninstallService();
                            MessageBox.Show("Service was successfuly uninstalled.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            bShowUsageTrafficMsg = true;
                        }
                    }
                    else
                    {
                        bShowUsageTrafficMsg = true;
                    }

                    if (bShowUsageTrafficMsg)
                    {
                        MessageBox.Show("Usage:\r\n" +
                                        "\t-d[ebug]\r\n" +
                                        "\t     Runs as a windows program\r\n\r\n" +
                                        "\t-i[nstal]\r\n" +
                                        "\t     Installs the service\r\n\r\n" +
                                        "\t-u[ninstal]\r\n" +
                                        "\t     Uninstalls the service\r\n\r\n",
                                        "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    // The error box shows the whole chain of inner exception messages, not only
                    // the outermost one.
                    MessageBox.Show(GetExceptionMessage(ex), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // When not interactive, the process is started by the service control manager, so
                // control is handed to ServiceBase.Run.
                ServiceBase.Run(new ServiceBase[]{new Service()});
            }
        }
    }

    /// <summary>
    /// Returns the Guid given to the constructor on every call, whatever the current request is.
    /// </summary>
    public class PreselectedDdidResolver : ECommunicationServerNpgsqlPersistor.IDbidResolver
    {

        private Guid preselectedDbid;
        public PreselectedDdidResolver(Guid preselectedDbid)
        {
            this.preselectedDbid = preselectedDbid;
        }
        public Guid extractDBID()
        {
            return preselectedDbid;
        }
    }

    public class WcfDbidResolver : ECommunicationServerNpgsqlPersistor.IDbidResolver {

        private IAisDbIdLookupService lookupAisId;

        public WcfDbidResolver()
        {
            // Each resolver gets its own MyCache, but every MyCache uses MemoryCache.Default. A
            // catalog cached by one resolver is therefore seen by all of them in the process.
            lookupAisId = new DatabaseAisInfoCatalog(new MyCache());
        }

        public Guid extractDBID()
        {
            return ExtractDBID(lookupAisId);
        }

        /// <summary>
        /// Returns Guid.Empty when there is no current WCF operation context, or when the message
        /// has no HTTP request property. Otherwise it first tries the AIS type and URL headers,
        /// then falls back to the X-VALVIVEX-URI header.
        /// </summary>
        static Guid ExtractDBID(IAisDbIdLookupService lookupAisId)
        {
            Guid retId = Guid.Empty;
            object objHttpRequestMessage;
            if (OperationContext.Current != null && OperationContext.Current.IncomingMessageProperties.TryGetValue("httpRequest", out objHttpRequestMessage))
            {

                HttpRequestMessageProperty httpRequestMessage = (HttpRequestMessageProperty)objHttpRequestMessage;
                string dbid = httpRequestMessage.Headers["X-VALVIVEX-DBID"];
                dbid = null;
                if(!string.IsNullOrWhiteSpace(dbid) && Guid.TryParse(dbid, out retId) && !Guid.Empty.Equals(retId))
                {
                    return retId;
                }

                // Both headers must be non-blank before a lookup is made. If unescaping the URL
                // throws, the error is logged and the raw value is normalized and looked up
                // instead.
                var aisType = httpRequestMessage.Headers["X-VALVIVEX-AISTYPE"];
                var aisUrl = httpRequestMessage.Headers["X-VALVIVEX-AISURL"];
                if (!string.IsNullOrWhiteSpace(aisUrl))
                {
                    try
                    {
                        aisUrl = Uri.UnescapeDataString(aisUrl);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.ToString());
                    }
                }
                Guid? aisId = null;
                if (!string.IsNullOrWhiteSpace(aisType) && !string.IsNullOrWhiteSpace(aisUrl))
                {
                    aisUrl = valvivex.servercore.AisUrlNormalizer.NormalizeAisUrl(aisType, aisUrl);
                    aisId = lookupAisId.LookupAisId(aisType, aisUrl);
                }

                // A value returned by the lookup wins. The URI header is read only when the lookup
                // found nothing or was skipped.
                if (aisId.HasValue)
                {
                    retId = aisId.Value;
                }
                else
                {
                    // 31.1.2018 osetreni RPC requestu, ktery neumi poslat AIS headery, pouze dbuid
                    // tady proto archaicky extrakt dbidu z URI 
                    string uri = httpRequestMessage.Headers["X-VALVIVEX-URI"];
                    if (!string.IsNullOrWhiteSpace(uri))
                    {
                        // For example, "/a/<guid>/x" splits into "", "a", "<guid>" and "x", so
                        // parts[1] must be "a" and parts[2] is parsed as the Guid. Any other shape
                        // leaves retId as Guid.Empty.
                        var parts = uri.Split('/');
                        if (parts.Length > 2)
                        {
                            if ("a".Equals(parts[1]))
                            {

                                dbid = parts[2];

                                // A URI that has the expected "a" segment but no parsable Guid
                                // after it fails the whole call with an exception, instead of
                                // returning Guid.Empty.
                                if (!Guid.TryParse(dbid, out retId))
                                {
                                    throw new ArgumentException("X-VALVIVEX-URI má neočekávaný formát");
                                }
                            }
                        }
                    }

                }
            }
            return retId;
        }

        /// <summary>
        /// Keeps a single catalog under one fixed key in the process-wide MemoryCache.Default.
        /// </summary>
        class MyCache : IDatabaseAisInfoCache
        {
            #region ssIntf
            /// <summary>
            /// The switch name is "mycache", and the default value "0" keeps this tracing off
            /// unless the configuration turns it on.
            /// </summary>
            static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(MyCache).Name.ToLowerInvariant(), $"Protokoluje rozhranni {typeof(MyCache).ToString()}", "0");
            #endregion

            const string DATABASEAISINFOSKEY = "DatabaseAisInfos";
            MemoryCache cache;
            public MyCache()
            {
                cache = MemoryCache.Default;
            }

            public DatabaseAisInfosCatalog GetDatabaseAisInfos()
            {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+GetDatabaseAisInfos|{$"{DateTime.Now:o}|R{Thread.CurrentThread.ManagedThreadId}"}");
                // The "as" cast gives null when the entry is missing, has expired, or holds
                // another type.
                var ret = cache.Get(DATABASEAISINFOSKEY) as DatabaseAisInfosCatalog;
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-GetDatabaseAisInfos|{$"{DateTime.Now:o}|R{Thread.CurrentThread.ManagedThreadId}"}|{ret}");
                return ret;
            }

            public void SetDatabaseAisInfos(DatabaseAisInfosCatalog x)
            {
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+SetDatabaseAisInfos|{$"{DateTime.Now:o}|R{Thread.CurrentThread.ManagedThreadId}"}");
                // The expiration is absolute, one hour after each Set, and reads do not extend it.
                // For example, a catalog set at 10:00 UTC expires at 11:00 UTC. A second Set
                // replaces the entry and restarts the hour.
                var cp = new CacheItemPolicy();
                cp.AbsoluteExpiration = DateTimeOffset.UtcNow.AddHours(1);
                cache.Set(DATABASEAISINFOSKEY, x, cp);
                Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-SetDatabaseAisInfos|{$"{DateTime.Now:o}|R{Thread.CurrentThread.ManagedThreadId}"}");
            }
        }
    }
}
