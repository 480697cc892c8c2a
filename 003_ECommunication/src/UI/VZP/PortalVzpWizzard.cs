using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECommunication.Mailboxes;
using ECommunication.UI.VZP.AlternativePortal;
using ECommunication.VZP;

namespace ECommunication.UI.VZP
{
    /// <summary>
    /// Helper class for easy use of PortalVzp from other applications
    /// </summary>
    internal class PortalVzpWizzard
    {
        private PortalVzpSettings _settings = new PortalVzpSettings();
        private string _userCreator;
        private string _healthCareProviderCode;
        private string _hicCode;
        private string _hicName;
        private IMailboxMessagePersistor _persistor;

        #region Properties

        /// <summary>
        /// IČZ zdraovtnické pojišťovny, kam se budou podání odesílat. Nesmí být null a nesmí být prázdný.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">value</exception>
        public string HealthInsuranceCompanyCode
        {
            get { return _hicCode; }
            set 
            {
                // Whitespace-only codes are rejected like null, and the stored code is trimmed.
                if (value == null || (value = value.Trim()) == string.Empty)
                    throw new ArgumentNullException("value");
                if (value != HealthInsuranceCompanyCode)
                    _hicCode = value;
            }
        }

        public string HealthInsuranceCompanyName
        {
            get { return _hicName; }
            set 
            {
                // Null is allowed for the name; any other value is stored trimmed.
                if (value != null)
                    value = value.Trim();
                if (value != HealthInsuranceCompanyName)
                    _hicName = value;
            }
        }

        public string HealthCareProviderCode
        {
            get { return _healthCareProviderCode; }
            set 
            {
                _healthCareProviderCode = value;
            }
        }

        /// <summary>
        /// Gets or sets an user name, who have been created the submission 
        /// </summary>
        /// <value>User name.</value>
        public string UserCreator
        {
            get { return _userCreator; }
            set
            {
                _userCreator = value;
            }
        }

        /// <summary>
        /// Nastavení webových portálů VZP a metod k odesílání pošty VZP včetně certifikátů a parametrů SSL spojení.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">value</exception>
        public PortalVzpSettings Settings
        {
            get { return _settings; }
            set 
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                _settings = value;
            }
        }

        public IMailboxMessagePersistor Persistor
        {
            get { return _persistor; }
            set { _persistor = value; }
        }

        public ApplicationSettings ApplicationSettings
        {
            // Always returns the shared ApplicationSettings.Instance, with no per-wizard copy.
            get { return ApplicationSettings.Instance; }
        }

        /// <summary>
        /// Odpověď vzdáleného PortalVzp serveru, pokud již proběhlo nějaké odeslání,
        /// jinak null. Při každém spuštění se vynuluje, proto je nutné si s ní přeuložit
        /// do vlastní objektu.
        /// </summary>
        public IServerResponse Response { get; private set; }

        /// <summary>
        /// Gets or sets request for B2B business tranzaction
        /// </summary>
        /// <value>The request.</value>
        public SubmissionRequest Request { get; set; }
        #endregion

        public PortalVzpWizzard(string hicCode, string hicName)
        {
            Initialize(hicCode, hicName);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortalVzpWizzard"/> class.
        /// </summary>
        /// <param name="hicCode">Kod zdravotni pojistovny - cislo zhruba typu 510200, 111000 atp.</param>
        /// <exception cref="System.ArgumentNullException">hicCode</exception>
        public PortalVzpWizzard(string hicCode)
        {
            Initialize(hicCode, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortalVzpWizzard"/> class.
        /// </summary>
        public PortalVzpWizzard()
        {
        }

        /// <summary>
        /// The code is trimmed and must not be blank, while the name is stored exactly as given.
        /// </summary>
        public void Initialize(string hicCode, string hicName)
        {
            if (hicCode == null || (hicCode = hicCode.Trim()) == string.Empty)
                throw new ArgumentNullException("hicCode");
            _hicCode = hicCode;
            _hicName = hicName;
        }

        /// <summary>
        /// Zjistí zda pro daný kód HIC existuje kompletní konfigurace pro odesílání a zda by mělo být
        /// možné prostřednictví wizzardu provést odeslání.
        /// </summary>
        /// <param name="hicCode"></param>
        /// <returns></returns>
        public bool SupportsHic(string hicCode)
        {
            // The code is not trimmed here, and only PortalURL decides support;
            // AlternativePortalURL is not checked.
            if (string.IsNullOrEmpty(hicCode)) 
                throw new ArgumentNullException("hicCode");
            var info = Settings.GetOrCreateSpecificPortalSettings(hicCode);
            return !string.IsNullOrEmpty(info.PortalURL);
        }

        /// <summary>
        /// Spustí odesílací wizzard, kterýzobrazí uživatelské rozhraní
        /// a umožní uživateli editaci a odeslání příslušeného podání. 
        /// Podle konfigurace je v pozadí použitý buďto webový portál 
        /// VZP a nebo generické odesílání podání prostřednictvím relevatnních metod.
        /// </summary>
        /// <param name="dlgOwnerHandle">Okno, které bude nadřízené dialogu odesílání.</param>
        /// <returns>
        /// Úspěsnost odesílací akce. Posunutí odesílání na později, protože server 
        /// je zaneprázdněn, není považováno za úspěšné odeslání.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">Není specifikována žádost (Request)</exception>
        public IServerResponse Run(IntPtr dlgOwnerHandle)
        {
            if (Request == null)
            {
                throw new InvalidOperationException("No request specified");
            }
            UIHelper.ApplyVisualSettings();
            IWin32Window dlgOwnerWnd = UIHelper.WindowFromHandle(dlgOwnerHandle);
            var spSettings = Settings.GetOrCreateSpecificPortalSettings(HealthInsuranceCompanyCode);
            bool useAlternativePortal = spSettings.UseAlternativePortal;
            // With Kdavka21SendingAlwaisByB2B set, a Kdavka whose third and fourth characters are
            // "21" goes through WizzardForm even when the alternative portal is configured. Kdavka
            // must have at least 4 characters here, or Substring throws.
            if (useAlternativePortal && spSettings.Kdavka21SendingAlwaisByB2B && Request.Kdavka != null && Request.Kdavka.Substring(2, 2) == "21")
                useAlternativePortal = false;
            if (useAlternativePortal)
            {
                // Each path checks its own URL and throws before any dialog is shown, so Response
                // keeps its previous value.
                if (string.IsNullOrEmpty(spSettings.AlternativePortalURL)) 
                    throw new MissingPortalUrlException(
                        string.Format(Properties.Resources.MISSING_PORTAL_URL_FOR_HIC_0,
                    HealthInsuranceCompanyCode));
                using (var wizzardForm = new AltWizzardForm())
                {
                    wizzardForm.Request = Request;
                    wizzardForm.Settings = Settings;
                    wizzardForm.ShowDialog(dlgOwnerWnd);
                    // Read after the dialog closes whatever its DialogResult, replacing the
                    // response from any earlier run.
                    Response = wizzardForm.Response;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(spSettings.PortalURL)) 
                    throw new MissingPortalUrlException(string.Format(
                       Properties.Resources.MISSING_PORTAL_URL_FOR_HIC_0,
                       HealthInsuranceCompanyCode));
                using (var wizzardForm = new WizzardForm())
                {
                    wizzardForm.SetRequest(Request);
                    wizzardForm.Settings = Settings;
                    wizzardForm.Persistor = Persistor;
                    wizzardForm.UserCreator = UserCreator;
                    wizzardForm.ShowDialog(dlgOwnerWnd);
                    Response = wizzardForm.Response;
                }
            }
            return Response;
        }

        public DialogResult ModifySettings(string hicCode, [Optional] IntPtr dlgOwnerHandle)
        {
            if (hicCode == null || (hicCode = hicCode.Trim()) == string.Empty)
                throw new ArgumentNullException("hicCode");
            UIHelper.ApplyVisualSettings();
            IWin32Window dlgOwnerWnd = UIHelper.WindowFromHandle(dlgOwnerHandle);
            var spSettings = Settings.GetOrCreateSpecificPortalSettings(hicCode);
            // The old B2B flag is set when either the download version or the sending version
            // equals 1.
            bool oldB2BUsed = ((spSettings.B2BMessageDownloadVersion == 1) || (spSettings.B2BSubmissionSendingVersion == 1));
            return ConfigurationFrm.ShowDialog(dlgOwnerWnd, Settings, hicCode, oldB2BUsed);
        }
    }
}
