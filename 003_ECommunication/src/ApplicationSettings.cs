/*
 * Holds module-wide settings in one instance that is created lazily under a lock, together with
 * its lazily loaded Defaults and UserPreferences. The host fills the product, user and service
 * properties and installs a persistor by type name. The book-of-submissions and mailbox persistors
 * are read through that persistor and stay null until one is installed. The static helpers reach
 * Defaults through Instance, so they work even before the host has touched the instance. When
 * GetSpecificDefaults returns nothing for an insurer code, the per-insurer helpers return null or
 * false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VALVIVEX.Tools;
using VALVIVEX.Tools.Alcatraz;
using ECommunication.BookOfSubmissions;
using ECommunication.Configuration;
using ECommunication.Mailboxes;

namespace ECommunication
{
    /// <summary>
    /// Nastaveni modulu pro celou aplikaci (jedina instance): vychozi hodnoty z Defaults.xml,
    /// persistory knihy podani a schranek, sluzba Alcatraz, uzivatel a produkt hostitele.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ApplicationSettings : IApplicationSettings
    {
        /// <summary>
        /// One lock serializes creation of the instance, Defaults and UserPreferences, so
        /// concurrent first callers all receive the same object.
        /// </summary>
        private static readonly object _lock = new object();
        private static ApplicationSettings _instance;

        private Defaults _defaults;
        private UserPreferences _userPreferences;
        private readonly Permissions _permissions = new Permissions();

        /// <summary>
        /// Private, so Instance is the only way to get settings; starts at 100 % window scale with
        /// visual styles enabled.
        /// </summary>
        private ApplicationSettings()
        {
            FormScalingFactor = 100;
            EnableVisualStyles = true;
        }

        public static ApplicationSettings Instance
        {
            get
            {
                // The ?? assigns a new instance only while the field is still null, so every later
                // call returns the first one.
                lock (_lock)
                    return _instance ?? (_instance = new ApplicationSettings());
            }
        }

        internal Defaults Defaults
        {
            get
            {
                lock (_lock)
                    return _defaults ?? (_defaults = new Defaults());
            }
        }

        internal UserPreferences UserPreferences
        {
            get
            {
                lock (_lock)
                    return _userPreferences ?? (_userPreferences = new UserPreferences());
            }
        }

        public ICriticalExceptionResolver CriticalExceptionResolver { get; set; }
        public string DefaultDavka80ExportFolderNamePostfix { get; set; }
        public string DefaultHelpUrl { get; set; }
        public bool EnableVisualStyles { get; set; }
        /// <summary>Meritko oken v procentech.</summary>
        public int FormScalingFactor { get; set; }
        public string HcpPersonName { get; set; }
        public bool IsDebugMode { get; set; }
        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public string ProductCompany { get; set; }
        public string ProductHelpline { get; set; }
        public string CertificatesHelpUrl { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        public string UserEmail { get; set; }
        public string UserHcpCode { get; set; }
        public string UserLicenceSerialNumber { get; set; }
        public string UserName { get; set; }
        public IAlcatrazService AlcatrazService { get; set; }
        /// <summary>
        /// Whatever is assigned here, directly or by CreatePersistorByName, is what
        /// BookOfSubmissionsPersistor and MailboxMessagePersistor read.
        /// </summary>
        public IPersistor Persistor { get; set; }

        public IPermissions Permissions
        {
            get { return _permissions; }
        }

        internal string ComponentName
        {
            // Taken from this assembly's metadata, independent of the host-supplied ProductName
            // and ProductVersion.
            get { return typeof(ApplicationSettings).Assembly.GetName().Name; }
        }

        internal string ComponentVersion
        {
            get { return typeof(ApplicationSettings).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// Set only together, through SetDemoAttributes.
        /// </summary>
        internal string DemoWarningText { get; private set; }
        internal string DemoHyperlinkText { get; private set; }
        internal string DemoHyperlinkUrl { get; private set; }

        internal IBookOfSubmissionsPersistor BookOfSubmissionsPersistor
        {
            // Null while no persistor is installed, instead of a NullReferenceException.
            get { return Persistor == null ? null : Persistor.BookOfSubmissionsPersistor; }
        }

        internal IMailboxMessagePersistor MailboxMessagePersistor
        {
            get { return Persistor == null ? null : Persistor.MailboxMessagePersistor; }
        }

        public void SetDemoAttributes(string warningText, string hyperlinkText, string hyperlinkUrl)
        {
            DemoWarningText = warningText;
            DemoHyperlinkText = hyperlinkText;
            DemoHyperlinkUrl = hyperlinkUrl;
        }

        /// <summary>
        /// Vytvori persistor podle jmena typu (assembly-qualified), inicializuje jej spojenim
        /// a nainstaluje jej.
        /// </summary>
        public void CreatePersistorByName(string assemblyQualifiedName, [Optional, DefaultParameterValue(null)] string connectionString)
        {
            // Whitespace-only names are rejected too, with ArgumentNullException.
            if (string.IsNullOrWhiteSpace(assemblyQualifiedName))
                throw new ArgumentNullException("assemblyQualifiedName");
            // The name is trimmed, and throwOnError true makes an unresolvable type throw instead
            // of returning null.
            Type type = Type.GetType(assemblyQualifiedName.Trim(), true);
            // nonPublic true also accepts a non-public parameterless constructor; the cast throws
            // InvalidCastException if the type does not implement IPersistor.
            var persistor = (IPersistor)Activator.CreateInstance(type, true);
            // Initialize runs before the assignment, so if it throws, the previously installed
            // Persistor stays in place.
            persistor.Initialize(connectionString);
            Persistor = persistor;
        }

        [Obsolete()]
        public void CreateBookOfSubmissionsPersistorByName(string qualifiedTypeName, [Optional, DefaultParameterValue(null)] string connectionString)
        {
            // Forwards unchanged to CreatePersistorByName.
            CreatePersistorByName(qualifiedTypeName, connectionString);
        }

        /// <summary>
        /// Kolik dni pred koncem platnosti se upozornuje na certifikat (Defaults.xml).
        /// </summary>
        internal static int CertificatesExpirationWarningDaysBefore
        {
            // Static shortcut through Instance; 30 days when Defaults.xml leaves the attribute
            // out.
            get { return Instance.Defaults.Common.Certificates.ExpirationWarningDays; }
        }

        /// <summary>
        /// Kody pojistoven z Defaults.xml, v jejich poradi.
        /// </summary>
        public string[] GetSupportedHicCodes()
        {
            // Codes come in the enumeration order of SpecificSettings, with no filtering or
            // deduplication.
            var codes = new List<string>();
            foreach (CommonSpecificDefaults d in Defaults.Common.SpecificSettings)
                codes.Add(d.Code);
            return codes.ToArray();
        }

        /// <summary>
        /// Nazev pojistovny z Defaults.xml; null pro neznamy kod.
        /// </summary>
        public static string GetDefaultNameForHic(string hicCode)
        {
            CommonSpecificDefaults d = Instance.Defaults.Common.GetSpecificDefaults(hicCode);
            return d == null ? null : d.Name;
        }

        private static string NullIfEmpty(string s)
        {
            // Whitespace-only becomes null and anything else is trimmed, e.g. " 01 " gives "01".
            return string.IsNullOrWhiteSpace(s) ? null : s.Trim();
        }

        internal static bool GetHcpAccountNumberPadLeft0(string hicCode)
        {
            CommonSpecificDefaults d = Instance.Defaults.Common.GetSpecificDefaults(hicCode);
            // False both for an unknown code and when the flag is not set.
            return d != null && d.HcpAccountNumberPadLeft0;
        }

        internal static bool GetHcpAccountPrefixPadLeft0(string hicCode)
        {
            CommonSpecificDefaults d = Instance.Defaults.Common.GetSpecificDefaults(hicCode);
            return d != null && d.HcpAccountPrefixPadLeft0;
        }

        internal static string GetEmptyHcpAccountPrefix(string hicCode)
        {
            CommonSpecificDefaults d = Instance.Defaults.Common.GetSpecificDefaults(hicCode);
            return d == null ? null : NullIfEmpty(d.EmptyHcpAccountPrefix);
        }

        /// <summary>
        /// ZUHR pojistovny z Defaults.xml, jen u podani s kapitaci; jinak null (hodnota se nemeni).
        /// </summary>
        internal static string GetZUHR(string hicCode, decimal? finKapitace)
        {
            // A null or empty code skips the lookup; without capitation (finKapitace null) the
            // result is null even for a known insurer that has ZUHR configured.
            CommonSpecificDefaults d = string.IsNullOrEmpty(hicCode) ? null : Instance.Defaults.Common.GetSpecificDefaults(hicCode);
            return d == null || finKapitace == null ? null : NullIfEmpty(d.ZUHR);
        }

        /// <summary>
        /// Druh FDAVKA: bez faktury zadna; jinak podle pravidla pojistovny (FDavkaTypeRules), bez
        /// pravidla zadost o vyuctovani (FVD).
        /// </summary>
        internal static FDavkaType GetFDavkaType(string hicCode, InvoiceType invoiceType, int? ddpp, bool hasD99)
        {
            // Without an invoice there is no FDAVKA, whatever the insurer rules say.
            if (invoiceType == InvoiceType.None)
                return FDavkaType.NO_FDAVKA;
            // The first rule whose Code equals hicCode (ordinal, case-sensitive) decides; ddpp and
            // hasD99 do not influence the result.
            foreach (FDavkaTypeRuleElement rule in Instance.Defaults.Common.FDavkaTypeRules)
                if (rule.Code == hicCode)
                    return rule.Type;
            // An insurer with no rule falls back to FDAVKA_FVD, unlike a rule without Type, which
            // yields FDAVKA_FZ.
            return FDavkaType.FDAVKA_FVD;
        }

        /// <summary>
        /// Vychozi portal pojistovny z Defaults.xml; null pro neznamy kod nebo pojistovnu bez portalu.
        /// </summary>
        public static PortalType? GetDefaultPortalTypeForHic(string hicCode)
        {
            CommonSpecificDefaults d = Instance.Defaults.Common.GetSpecificDefaults(hicCode);
            // A whitespace-only DefaultPortal counts as no portal.
            if (d == null || string.IsNullOrWhiteSpace(d.DefaultPortal))
                return null;
            // Parsed case-insensitively from the trimmed text; a name that is no PortalType member
            // makes Enum.Parse throw ArgumentException.
            return (PortalType)Enum.Parse(typeof(PortalType), d.DefaultPortal.Trim(), true);
        }
    }
}
