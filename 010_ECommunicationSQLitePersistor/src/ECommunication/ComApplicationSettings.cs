/*
 * Forwards each IApplicationSettings member to a wrapped implementation held in the inner field.
 * Every forwarded call is bracketed by entry and exit trace lines. Any exception goes to
 * ExcResolver.Resolve with the stored owner window and is then rethrown unchanged. Only
 * IsDebugMode adds logic of its own, combining the wrapped value with the DeveloperMode
 * application setting. The two factory methods create a persistor and install it through this
 * class's own Persistor setter, so the assignment is traced and reaches the wrapped settings.
 * Which persistor CreatePersistorByName builds depends on whether an EDavkyCli instance was given
 * to the constructor; apart from that the wrapper caches nothing and every read goes to the
 * wrapped object at call time.
 */
namespace ECommunication
{
    using System;
    using System.Configuration;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using VALVIVEX.Tools;
    using VALVIVEX.Tools.Alcatraz;
    using ECommunication.eDavky;

    /// <summary>
    /// Zprostředkuje přístup k objektu vracenému metodou BookOfSubmissions.ApplicationSettings. Slouží k tomu, aby
    /// byl pro COM odkryt pouze definovaný interface typu <see cref="IApplicationSettings"/> pro typovou bibliotéku
    /// a byla tak například umožněna taktéž vzdálená interakce přes COM (ORPC). Třída realizuje všechny funkce
    /// třídy <see cref="ECommunication.ApplicationSettings"/>
    /// </summary> 
    [ComVisible(true)]
    public class ComApplicationSettings : IApplicationSettings
    {
        /// <summary>
        /// Controls the interface trace lines written by every accessor and method in this class.
        /// The default value "1" makes the switch enabled unless the application configuration sets
        /// a switch named comapplicationsettings to another value.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch("comapplicationsettings", "Protokoluje rozhranni " + typeof(ComApplicationSettings).ToString(), "1");
        private static BooleanSwitch ssIntfData = new BooleanSwitch("comapplicationsettingsData", "Protokoluje data pro rozhranni " + typeof(ComApplicationSettings).ToString(), "1");
        /// <summary>
        /// Window passed to ExcResolver.Resolve in every catch block of this class; it is stored
        /// exactly as given, without a null check.
        /// </summary>
        private readonly System.Windows.Forms.IWin32Window ownerWindow;
        /// <summary>
        /// Optional data-access object. When it is non-null, CreatePersistorByName builds the
        /// paged-grid persistor over it instead of an SQLite persistor from a connection string.
        /// </summary>
        private EDavkyCli edavkyCli;

        /// <summary>
        /// Konstruktor, který postavízprostředkující třídu nad existující instancí IApplicationsettings s konkrétní implementací.
        /// </summary>
        /// <param name="applicationSettings">Instance rozhraní IApplicationSettings, které alespoň funkčně implementuje typ <see cref="ECommunication.ApplicationSettings"/> </param>
        /// <param name="ownerWindow">vlastník okna, nad kterým se zobrazují případné výjimky</param>
        /// <param name="edavkyCli">Instance třídy pro přístup k vlastní aplikační databázi</param>
        public ComApplicationSettings(IApplicationSettings applicationSettings, System.Windows.Forms.IWin32Window ownerWindow, EDavkyCli edavkyCli)
        {
            // ownerWindow is assigned before the try block so that the catch below can already
            // pass it to ExcResolver.Resolve. A null edavkyCli is a valid value; it selects the
            // connection-string path in CreatePersistorByName.
            this.ownerWindow = ownerWindow;
            this.edavkyCli = edavkyCli;
            try
            {
                this.inner = applicationSettings;
            }
            catch (Exception exception)
            {
                ExcResolver.Resolve(this.ownerWindow, exception);
                throw;
            }
        }

        /// <summary>
        /// Wrapped implementation that receives every forwarded call; it is not null-checked. If it
        /// is null, each member that touches it fails with a NullReferenceException, which is
        /// resolved and rethrown. The exception is IsDebugMode's getter, which returns true without
        /// reading it when DeveloperMode is set.
        /// </summary>
        private IApplicationSettings inner;

        #region Implementation of IApplicationSettings

        /// <summary>
        /// Kritický resolver výjimek.
        /// </summary>
        /// <returns></returns>
        public ICriticalExceptionResolver CriticalExceptionResolver
        {
            // Every accessor here follows the same three steps: write an entry line marked '+',
            // call the wrapped member, then write an exit line marked '-', which for getters
            // carries the result. If the wrapped call throws, the exit line is never written, so a
            // '+' line with no matching '-' line marks the failing call.
            get
            {
                try
                {
                    // Trace layout is [switch display name]|local time in round-trip "o"
                    // format|+Member.get. The string.Format arguments, including DateTime.Now, are
                    // evaluated before WriteLineIf checks the switch, so the message is built on
                    // every call even when tracing is off.
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+CriticalExceptionResolver.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    var res = this.inner.CriticalExceptionResolver;
                    // The result is formatted through its ToString, so for an object without an
                    // override the trace shows its type name rather than its contents.
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-CriticalExceptionResolver.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    // A bare throw rethrows the same exception object with its original stack
                    // trace, so callers see the wrapped member's error and not one raised here.
                    // For COM clients, interop turns it into a failure HRESULT.
                    throw;
                }
            }

            set
            {
                try
                {
                    // Setter entry lines carry the incoming value as the third field; exit lines
                    // carry no value. A matched pair therefore shows both what was requested and
                    // that the assignment completed.
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+CriticalExceptionResolver.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    this.inner.CriticalExceptionResolver = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-CriticalExceptionResolver.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Přípona názvu složky pro export dávky 80.
        /// </summary>
        public string DefaultDavka80ExportFolderNamePostfix
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+DefaultDavka80ExportFolderNamePostfix.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    var res = this.inner.DefaultDavka80ExportFolderNamePostfix;
                    // string.Format prints a null argument as an empty string. An empty postfix
                    // and a null one both leave nothing after the final pipe, so the trace cannot
                    // tell them apart.
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-DefaultDavka80ExportFolderNamePostfix.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+DefaultDavka80ExportFolderNamePostfix.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    // No trimming or normalisation happens here: the value, including null or an
                    // empty string, reaches the wrapped object exactly as the caller passed it.
                    this.inner.DefaultDavka80ExportFolderNamePostfix = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-DefaultDavka80ExportFolderNamePostfix.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Adresa pro zobrazení nápovědy.
        /// </summary>
        public string DefaultHelpUrl
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+DefaultHelpUrl.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    var res = this.inner.DefaultHelpUrl;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-DefaultHelpUrl.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+DefaultHelpUrl.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    // The value is logged before it is stored, so the trace shows the requested
                    // address even when the wrapped setter throws and no exit line follows.
                    this.inner.DefaultHelpUrl = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-DefaultHelpUrl.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Povoluje nebo zakazuje vizuální styly.
        /// </summary>
        public bool EnableVisualStyles
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+EnableVisualStyles.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    var res = this.inner.EnableVisualStyles;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-EnableVisualStyles.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+EnableVisualStyles.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    // Only stores the flag on the wrapped object; nothing in this class applies
                    // visual styles itself.
                    this.inner.EnableVisualStyles = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-EnableVisualStyles.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Hodnota pro škálování dialogových oken.
        /// </summary>
        public int FormScalingFactor
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+FormScalingFactor.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    var res = this.inner.FormScalingFactor;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-FormScalingFactor.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+FormScalingFactor.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    // This wrapper applies no range check, so 0 or a negative factor reaches the
                    // wrapped object unchanged. Any limit comes only from the wrapped setter.
                    this.inner.FormScalingFactor = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-FormScalingFactor.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Pass-through property with the same tracing and exception handling as the rest; the name
        /// appears in trace output on both reads and writes.
        /// </summary>
        public string HcpPersonName
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+HcpPersonName.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    var res = this.inner.HcpPersonName;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-HcpPersonName.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+HcpPersonName.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    this.inner.HcpPersonName = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-HcpPersonName.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Ladicí režim; je zapnut také klíčem DeveloperMode v konfiguraci aplikace.
        /// </summary>
        public bool IsDebugMode
        {
            // Unlike the other getters, this one does not only forward. It returns true when the
            // DeveloperMode application setting has any non-empty value, and otherwise returns the
            // wrapped IsDebugMode.
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+IsDebugMode.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    // AppSettings returns null for a missing key, which IsNullOrEmpty treats like
                    // an empty one. DeveloperMode="1" with inner false gives true, and so does
                    // DeveloperMode="false", because only emptiness is tested. With the key
                    // absent, the result equals the wrapped value. The || short-circuits, so the
                    // wrapped getter is not called while the key is set.
                    var res = !String.IsNullOrEmpty(ConfigurationManager.AppSettings["DeveloperMode"]) || this.inner.IsDebugMode;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-IsDebugMode.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            // The setter only forwards. Setting false has no visible effect while DeveloperMode is
            // non-empty, because the getter still returns true.
            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+IsDebugMode.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    this.inner.IsDebugMode = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-IsDebugMode.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Read-only: there is no setter, so callers can read the permissions object but cannot
        /// replace it through this class.
        /// </summary>
        public IPermissions Permissions
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Permissions.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    // The object is handed out as the wrapped settings return it, not wrapped in
                    // another proxy. Calls made on it therefore bypass this class's tracing and
                    // exception resolution.
                    var res = this.inner.Permissions;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Permissions.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Vrací třídu pro získání dosávajících výsledků odeslání dávek.
        /// </summary>
        /// <returns></returns>
        public IPersistor Persistor
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Persistor.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    // As with Permissions, the persistor is returned directly. Its own methods are
                    // not traced or resolved by this class.
                    var res = this.inner.Persistor;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Persistor.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            // Both factory methods below assign through this setter rather than writing to inner
            // directly. Their results therefore appear as Persistor.set pairs nested inside the
            // factory's own trace lines.
            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Persistor.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    // The previous persistor is simply replaced on the wrapped object; nothing in
                    // this class closes or disposes it.
                    this.inner.Persistor = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Persistor.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Název produktu
        /// </summary>
        public string ProductName
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+ProductName.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    var res = this.inner.ProductName;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-ProductName.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+ProductName.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    this.inner.ProductName = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-ProductName.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Verze produktu.
        /// </summary>
        public string ProductVersion
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+ProductVersion.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    // Version text is returned exactly as the wrapped object stores it; no parsing
                    // or comparison happens here.
                    var res = this.inner.ProductVersion;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-ProductVersion.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+ProductVersion.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    this.inner.ProductVersion = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-ProductVersion.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        public bool UseCompatibleTextRendering
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+UseCompatibleTextRendering.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    // Read from the wrapped object on every call with nothing cached, so a change
                    // made through another reference to the same object is seen immediately.
                    var res = this.inner.UseCompatibleTextRendering;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-UseCompatibleTextRendering.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+UseCompatibleTextRendering.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    // Only stores the flag; any effect on text rendering depends on where the
                    // wrapped value is later read.
                    this.inner.UseCompatibleTextRendering = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-UseCompatibleTextRendering.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        public string UserEmail
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+UserEmail.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    var res = this.inner.UserEmail;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-UserEmail.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    // The address is written into the trace as the third field whenever the switch
                    // is enabled, which it is by default.
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+UserEmail.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    this.inner.UserEmail = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-UserEmail.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        public string UserHcpCode
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+UserHcpCode.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    // Forwarded unchanged; like the other string properties, the code appears in
                    // the exit trace line.
                    var res = this.inner.UserHcpCode;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-UserHcpCode.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+UserHcpCode.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    this.inner.UserHcpCode = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-UserHcpCode.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }


        /// <summary>
        /// Forwarded like the other strings, with no format check on the serial number.
        /// </summary>
        public string UserLicenceSerialNumber
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+UserLicenceSerialNumber.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    var res = this.inner.UserLicenceSerialNumber;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-UserLicenceSerialNumber.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    // The serial number appears in plain text in every set and get trace line
                    // while the interface switch is enabled, so trace output contains it as well.
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+UserLicenceSerialNumber.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    this.inner.UserLicenceSerialNumber = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-UserLicenceSerialNumber.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        public string UserName
        {
            get
            {

                try
                {

                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+UserName.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    var res = this.inner.UserName;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-UserName.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;

                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+UserName.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    // Any string, including null, is passed to the wrapped object without
                    // validation.
                    this.inner.UserName = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-UserName.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));

                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }

            }

        }

        #region OP4T

        /// <summary>
        /// Wrapper servicu pro Alcatraz
        /// </summary>
        public IAlcatrazService AlcatrazService
        {
            // Returns the service object held by the wrapped settings. The exit trace shows its
            // ToString output, and calls made on the returned object are not traced here.
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+AlcatrazService.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    var res = this.inner.AlcatrazService;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-AlcatrazService.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+AlcatrazService.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    this.inner.AlcatrazService = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-AlcatrazService.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Jméno firmy (poskytovatele software).
        /// </summary>
        public string ProductCompany
        {
            // Forwarded as is; this class neither supplies a default company name nor checks the
            // value.
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+ProductCompany.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    var res = this.inner.ProductCompany;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-ProductCompany.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+ProductCompany.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    this.inner.ProductCompany = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-ProductCompany.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Horká linka.
        /// </summary>
        public string ProductHelpline
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+ProductHelpline.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    // Returned without formatting: the helpline text is whatever the wrapped
                    // object holds, for example a value stored by an earlier set.
                    var res = this.inner.ProductHelpline;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-ProductHelpline.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+ProductHelpline.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    this.inner.ProductHelpline = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-ProductHelpline.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Url na stranku Certifikáty.
        /// </summary>
        public string CertificatesHelpUrl
        {
            get
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+CertificatesHelpUrl.get", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                    // Same pass-through as DefaultHelpUrl; the two addresses are held separately
                    // on the wrapped object.
                    var res = this.inner.CertificatesHelpUrl;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-CertificatesHelpUrl.get|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), res));
                    return res;
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }

            set
            {
                try
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+CertificatesHelpUrl.set|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), value));
                    this.inner.CertificatesHelpUrl = value;
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-CertificatesHelpUrl.set", ssIntf.DisplayName, DateTime.Now.ToString("o")));
                }
                catch (Exception exception)
                {
                    ExcResolver.Resolve(this.ownerWindow, exception);
                    throw;
                }
            }
        }

        #endregion OP4T

        /// <summary>
        /// Vytvoří SQLite persistor nad zadaným připojovacím řetězcem a nastaví jej do vlastnosti <see cref="Persistor"/>.
        /// </summary>
        /// <param name="qualifiedTypeName">Název typu; pouze se protokoluje.</param>
        /// <param name="connectionString">Řetězec pro připojení k databázi</param>
        [Obsolete()]
        public void CreateBookOfSubmissionsPersistorByName(string qualifiedTypeName, [DefaultParameterValue(null)] string connectionString)
        {
            // qualifiedTypeName is used only in the trace. Whatever type name is given, this
            // method builds the SQLite persistor from connectionString, and unlike
            // CreatePersistorByName it never consults edavkyCli.
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+CreateBookOfSubmissionsPersistorByName|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), qualifiedTypeName, connectionString));
                // A null or empty connectionString is passed to the persistor constructor
                // unchanged; this method does no checking of its own.
                IPersistor persistor = new ECommunicationSQLitePersistor.Persistor(connectionString);
                                               
                // Assigning through the traced property means a failing setter reaches
                // ExcResolver.Resolve first in the setter's catch and then again in this method's
                // catch before it propagates.
                this.Persistor = persistor;

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+CreateBookOfSubmissionsPersistorByName", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            }
            catch (Exception exception)
            {
                ExcResolver.Resolve(this.ownerWindow, exception);
                throw;
            }
        }


        /// <summary>
        /// Chooses the persistor by whether the constructor received an EDavkyCli instance.
        /// assemblyQualifiedName is only traced and plays no part in the choice.
        /// </summary>
        public void CreatePersistorByName(string assemblyQualifiedName, [DefaultParameterValue(null)] string connectionString)
        {
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+CreatePersistorByName|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), assemblyQualifiedName, connectionString));

                IPersistor persistor;
                // Example: constructed with edavkyCli null and called with a connection string,
                // this builds the SQLite persistor over that string. Constructed with an EDavkyCli
                // instance, the same call builds the paged-grid persistor and ignores
                // connectionString.
                if (edavkyCli == null)
                {
                    persistor = new ECommunicationSQLitePersistor.Persistor(connectionString);
                }
                else
                {
                    // Every persistor created here on one instance is built over the same shared
                    // EDavkyCli object that was passed to the constructor.
                    persistor = new ECommunicationSQLitePersistor.BookOfSubmissionsPersistorWithPagedGrid(edavkyCli);
                }

                // Each call creates a new persistor and installs it through the traced setter,
                // replacing the one the wrapped settings held before.
                this.Persistor = persistor;
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-CreatePersistorByName", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            }
            catch (Exception exception)
            {
                ExcResolver.Resolve(this.ownerWindow, exception);
                throw;
            }
        }

        /// <summary>
        /// Nastaví atributy pro demo.
        /// </summary>
        /// <param name="warningText">Nastaví text demo varování.</param>
        /// <param name="hyperlinkText">Nastaví text odkazu demo varování.</param>
        /// <param name="hyperlinkUrl">Nastaví Url adresu odkazu demo varování.</param>
        public void SetDemoAttributes(string warningText, string hyperlinkText, string hyperlinkUrl)
        {
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+SetDemoAttributes|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), warningText, hyperlinkText, hyperlinkUrl));
                // All three strings are forwarded in the given order with no null or empty checks;
                // they also appear in the entry trace line above.
                this.inner.SetDemoAttributes(warningText, hyperlinkText, hyperlinkUrl);
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-SetDemoAttributes", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            }
            catch (Exception exception)
            {
                ExcResolver.Resolve(this.ownerWindow, exception);
                throw;
            }
        }

        #endregion Implementation of IApplicationSettings
    }
}
