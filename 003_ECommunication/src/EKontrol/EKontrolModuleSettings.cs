/*
 * Keeps one process-wide set of module settings in a singleton created by a static field
 * initializer, defaulting to 100 percent form scaling with visual styles enabled. Startup code
 * fills the properties, and CreateClientContext then copies the user, employee, test-URL flag and
 * server details into every new ClientContext. LocalPersistor keeps no value of its own but reads
 * and writes a static member of ClientContext. ApplyVisualSettings turns the two visual flags into
 * Application calls.
 */
using System.Windows.Forms;
using ECommunicationServer;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using VALVIVEX.Tools;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.EKontrol
{
    /// <summary>
    /// Nastavení modulu eKontrola společné všem starterům procesu (uživatel, produkt, vzhled oken, úložiště cache).
    /// </summary>
    public class EKontrolModuleSettings
    {
        /// <summary>
        /// The constructor is private, so this field holds the only instance and Instance always
        /// returns it.
        /// </summary>
        private static readonly EKontrolModuleSettings _instance = new EKontrolModuleSettings();

        public static EKontrolModuleSettings Instance
        {
            get { return _instance; }
        }

        private EKontrolModuleSettings()
        {
            FormScalingFactor = 100;
            EnableVisualStyles = true;
        }

        public string Employee { get; set; }
        public string User { get; set; }
        public string UserEmail { get; set; }
        public string UserHcpCode { get; set; }
        public string UserLicenceSerialNumber { get; set; }
        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public string DefaultHelpUrl { get; set; }
        public string DifferenceComparisonHelpUrl { get; set; }
        /// <summary>Procenta.</summary>
        public int FormScalingFactor { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        public bool EnableVisualStyles { get; set; }
        public TrialVersionDescriptor TrialVersion { get; set; }
        public ValvivexServerDescriptor ValvivexServer { get; set; }
        public bool LocalServerUsesTestUrls { get; set; }
        public ICriticalExceptionResolver CriticalExceptionResolver { get; set; }
        public IUserPreferencesPersistor UserPreferences { get; set; }

        /// <summary>Úložiště cache odpovědí B2B (sdílí je každý ClientContext procesu).</summary>
        public IEKontrolPersistor LocalPersistor
        {
            get { return ClientContext.LocalPersistor; }
            set { ClientContext.LocalPersistor = value; }
        }

        public ClientContext CreateClientContext(ClientCommunicationSettings communicationSettings)
        {
            // When no server descriptor is set, the null-conditional reads leave server name, AIS
            // type and AIS URL null instead of throwing.
            return new ClientContext(communicationSettings) { UsesTestUrls = LocalServerUsesTestUrls, Employee = Employee, User = User,
                ValvivexServerName = ValvivexServer?.ServerName, AisType = ValvivexServer?.AisType, AisUrl = ValvivexServer?.AisUrl };
        }

        /// <summary>Vzhled oken podle nastavení AIS (před otevřením prvního okna).</summary>
        public void ApplyVisualSettings()
        {
            if (EnableVisualStyles)
            {
                // A false flag only skips this call; nothing here switches visual styles off if
                // they were already enabled.
                Application.EnableVisualStyles();
            }
            try
            {
                // Catching the exception lets a late call finish quietly, leaving whatever
                // rendering default was already in force.
                Application.SetCompatibleTextRenderingDefault(UseCompatibleTextRendering);
            }
            catch (System.InvalidOperationException)
            {
                // Po vytvoření prvního okna už nejde změnit.
            }
        }
    }
}
