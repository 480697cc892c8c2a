/*
 * Runs a three-step modal wizard that builds a signed activation request for the VZP portal, sends
 * it and shows the portal's answer. RunWizzard validates its arguments, creates the form, sets
 * Settings and HicCode, and reads Response after the dialog closes. AfterLoad shows the first page
 * and fills the authentication control from the settings stored for HicCode; its Next handler
 * signs the request and hands it to the sending control. The sending control's Next or Error event
 * then moves the wizard to the response page. Closing is blocked while the sending control reports
 * asynchronous work.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.Exceptions;
using ECommunication.VZP;
using System.ComponentModel;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI.VZP.Update
{
    #region WizzardForm
    /// <summary>
    /// Wizard pro aktivaci protokolu ze strany VZP
    /// </summary>
    internal partial class ActivationWizzardForm : WizzardBaseForm2
    {
        #region fieds

        /// <summary>
        /// Portal URL copied from the HIC-specific settings by RefreshFromSettings and passed into
        /// the request built by SignDocument, so it reflects the settings at the last refresh.
        /// </summary>
        private string _urlAdress;

        /// <summary>
        /// Nastaveni aplikace
        /// </summary>
        private PortalVzpSettings _settings = new PortalVzpSettings();

        #endregion
        /// <summary>
        /// Konstrument kde se ustanovuji vychozi hodnoty atributu
        /// </summary>
        private ActivationWizzardForm()
        {
            // Designer layout must exist before the tab pages below can be recoloured.
            InitializeComponent();

            // Pokud se nenastavi barva u taboveho panelu, pak zustava na operacni system defaultni.
            foreach (TabPage tpPage in tcContent.TabPages)
            {
                tpPage.BackColor = BackColor;
            }
        }

        /// <summary>
        /// Akce která se provádý na závěr načítání formuláře
        /// </summary>
        protected override void AfterLoad()
        {
            // HicCode and Settings are set by RunWizzard after construction, so they are checked
            // here rather than in the constructor.
            if (string.IsNullOrEmpty(HicCode))
            {
                throw new InvalidOperationException("HicCode is required");
            }

            if (Settings == null)
            {
                throw new InvalidOperationException("Settings is required");
            }

            // Starts on the first page and loads stored certificates, user ID and URL into the
            // controls.
            SetSigningControl();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Runs after the base handler and only adds a cancel, so Escape, Close() and the
            // window's close button cannot close the form while the request is being sent
            // asynchronously.
            if (!e.Cancel && wizardSendingControl.IsAsyncProcessing)
            {
                e.Cancel = true;
            }
        }                

        #region public properties
       
        /// <summary>
        /// Request.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SoapOutgoingMessage Request
        {
            // Request is held by the authentication control; the form only exposes it.
            get { return wizardAuthenticationControl.Request; }
            private set { wizardAuthenticationControl.Request = value; }
        }

        /// <summary>
        /// Response.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPortalVzpSubmissionSoapResponse Response
        {
            // Response is held by the response control, so RunWizzard can read it after the dialog
            // closes.
            get { return wizardResponseControl.Response; }
            private set 
            { 
                wizardResponseControl.Response = value; 
            }
        }

        /// <summary>
        /// Gets or sets the HIC code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HicCode { get; set; }

        /// <summary>
        /// Gets or sets the portal settings.
        /// </summary>
        /// <value>The settings.
        /// </value>
        public PortalVzpSettings Settings
        {
            get { return _settings; }
            set
            {
                // Rejects null so later calls to GetOrCreateSpecificPortalSettings always have an
                // object.
                if (value == null) { throw new ArgumentNullException("value"); }
                _settings = value;
            }
        }
        #endregion

        #region controls events

        private void SigningControl_Next(object sender, EventArgs e)
        {
            // Any exception from signing or starting the send is shown to the user and swallowed,
            // so the cursor reset after the catch is always reached.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // The page changes and sending starts only when the request came back signed; a
                // false result leaves the wizard on the first page.
                if (SignDocument())
                {
                    SetSendingControl();
                    StartSending();
                }
            }
            catch (Exception ex)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }

            Cursor.Current = Cursors.Default;
        }

        void SendingControl_Next(object sender, EventArgs e)
        {
            // Ignores the event while the send is still running, so the response page appears only
            // once a result exists.
            if (!wizardSendingControl.IsAsyncProcessing)
            {
                Response = wizardSendingControl.Response;
                wizardResponseControl.Response = Response;

                SetResponseControl();
            }
        }

        void wizardSendingControl_Error(object sender, ThreadExceptionEventArgs e)
        {
            Response = wizardSendingControl.Response;
            wizardResponseControl.Response = Response;

            // With no portal response to show, the formatted exception text becomes the result on
            // the response page.
            if (Response == null && e.Exception != null)
            {
                wizardResponseControl.SetErrorResult(TextHelper.FormatExceptionMessage(e.Exception));
            }

            // Errors still move the wizard to the last page rather than closing it.
            SetResponseControl();
        }

        private void wizardResponseControl_Next(object sender, EventArgs e)
        {
            Close();
        }


        private void WizardForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Marks the dialog as cancelled; OnClosing can still refuse the close during
                // sending.
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            // Settings cannot change mid-send.
            if (wizardSendingControl.IsAsyncProcessing) return;

            ShowSettings();
        }

        private void btnInterrupt_Click(object sender, EventArgs e)
        {
            Close();
        }
        
        #endregion

        #region private functions
       
        private void SetSigningControl()
        {
            tcContent.SelectedTab = tpSigning;
            taskListCtr.CurrentStepNumber = 0;
            
            RefreshFromSettings();
        }

        private void SetSendingControl()
        {
            // Stored certificates and user ID are overwritten only when the user asked to remember
            // them, and only once signing has succeeded.
            if (wizardAuthenticationControl.RememberData)
            {
                SaveCertificatesToSettings();
            }

            // From the sending step on, the wizard can be left only through the response page,
            // Escape or the window's close button.
            btnInterrupt.Visible = false;
            btnSettings.Visible = false;

            tcContent.SelectedTab = tpSending;
            taskListCtr.CurrentStepNumber = 1;
        }

        private void SetResponseControl()
        {
            tcContent.SelectedTab = tpResponse;
            taskListCtr.CurrentStepNumber = 2;
        }

        private bool SignDocument()
        {
            //Vytvoreni request pozadavku
            var signCert = wizardAuthenticationControl.SigningCertificate as Certificate;
            // Both certificates must be Certificate instances with a private key; another type or
            // no selection gives the same "required" error as null.
            if (signCert == null)
            {
                throw new UserException(ECommunication.Properties.Resources.SIGNING_CERTIFICATE_IS_REQUIRED);
            }
            if (!signCert.HasPrivateKey)
            {
                throw new UserException(ECommunication.Properties.Resources.SIGNING_CERTIFICATE_WITH_VALID_PRIVATE_KEY_IS_REQUIRED);
            }

            var authCert = wizardAuthenticationControl.AuthenticationCertificate as Certificate;
            if (authCert == null)
            {
                throw new UserException(ECommunication.Properties.Resources.AUTHENTICATION_CERTIFICATE_IS_REQUIRED);
            }
            if (!authCert.HasPrivateKey)
            {
                throw new UserException(ECommunication.Properties.Resources.AUTHENTICATION_CERTIFICATE_WITH_VALID_PRIVATE_KEY_IS_REQUIRED);
            }


            // Both validity windows are checked against local time. For example, a certificate
            // with NotAfter set to yesterday gives czNow > NotAfter and throws the expired error
            // unless expired client certificates are allowed.
            if (!Defaults.AllowExpiredClientCertificate)
            {
                DateTime czNow = DateTime.Now;
                if (czNow < signCert.NotBefore || czNow > signCert.NotAfter)
                {
                    throw new UserException(ECommunication.Properties.Resources.CERTIFICATE_IS_EXPIRED_ERROR, HelpParams.CERTIFICATE_IS_EXPIRED_ERROR) { HelpLink = ApplicationSettings.Instance.DefaultHelpUrl };
                }
                if (czNow < authCert.NotBefore || czNow > authCert.NotAfter)
                {
                    throw new UserException(ECommunication.Properties.Resources.CERTIFICATE_IS_EXPIRED_ERROR, HelpParams.CERTIFICATE_IS_EXPIRED_ERROR) { HelpLink = ApplicationSettings.Instance.DefaultHelpUrl };
                }
            }

            string userId = wizardAuthenticationControl.UserID;
            if (string.IsNullOrEmpty(userId))
            {
                throw new UserException(ECommunication.Properties.Resources.VZP_UID_IS_REQUIRED);
            }

            // The B2B sending version is read per HIC code, so different codes can produce
            // different request formats.
            var sPortalSettings = Settings.GetOrCreateSpecificPortalSettings(HicCode);

            Request = PortalVZPRequest.CreateSoapMessage_nastaveniB2BUctu2Pozadavek(userId, _urlAdress, null, null, sPortalSettings.B2BSubmissionSendingVersion);

            // Signs with the signing certificate; the window handle is passed along with it. The
            // authentication certificate is used later by the sending control.
            Request.CreateSignature(signCert.InnerCertificate, Handle);

            return Request.IsSigned;
        }

        private void RefreshFromSettings()
        {
            PortalVzpSpecificSettings sPortalSettings = Settings.GetOrCreateSpecificPortalSettings(HicCode);

            // Stored certificates and user ID replace what is in the control only when present, so
            // empty settings keep the user's current choice; the security protocol and URL are
            // always taken over.
            if (sPortalSettings.SigningCertificateInfo != null)
            {
                wizardAuthenticationControl.SigningCertificate = sPortalSettings.SigningCertificateInfo;
            }
            if (sPortalSettings.AuthenticationCertificateInfo != null)
            {
                wizardAuthenticationControl.AuthenticationCertificate = sPortalSettings.AuthenticationCertificateInfo;
            }
            wizardAuthenticationControl.SecurityProtocol = sPortalSettings.SecurityProtocol;
            if (!string.IsNullOrEmpty(sPortalSettings.UserId))
            {
                wizardAuthenticationControl.UserID = sPortalSettings.UserId;
            }
            
            _urlAdress = sPortalSettings.PortalURL;
        }

        private void ShowSettings()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // On OK the controls are reloaded, which also refreshes _urlAdress for the next
                // signing.
                DialogResult result = ConfigurationFrm.ShowDialog(this, Settings, HicCode, true);

                if (result == DialogResult.OK)
                {
                    RefreshFromSettings();
                }
            }
            catch (Exception ex)
            {
                base.ShowError(ex);
            }

            Cursor.Current = Cursors.Default;
        }

        private void SaveCertificatesToSettings()
        {
            // Writes into the shared settings object passed to RunWizzard, so the caller sees
            // these values after the wizard returns.
            PortalVzpSpecificSettings sPortalSettings = Settings.GetOrCreateSpecificPortalSettings(HicCode);

            sPortalSettings.SigningCertificateInfo = wizardAuthenticationControl.SigningCertificate;
            sPortalSettings.AuthenticationCertificateInfo = wizardAuthenticationControl.AuthenticationCertificate;
            sPortalSettings.SecurityProtocol = wizardAuthenticationControl.SecurityProtocol;
            sPortalSettings.UserId = wizardAuthenticationControl.UserID;
        }

        private bool StartSending()
        {
            Certificate authCert = wizardAuthenticationControl.AuthenticationCertificate as Certificate;
            // If no authentication certificate is set, the user is asked to select one; if none is
            // chosen, nothing is sent and false is returned.
            if (authCert == null)
            {
                wizardAuthenticationControl.SelectAuthenticationCertificate();
                authCert = wizardAuthenticationControl.AuthenticationCertificate as Certificate;

                if(authCert == null)
                {
                    return false;
                }
            }

            wizardSendingControl.AuthenticationCertificate = authCert;
            wizardSendingControl.SecurityProtocol = wizardAuthenticationControl.SecurityProtocol;
            wizardSendingControl.Request = Request;

            // Sending continues asynchronously; the result comes back through the sending
            // control's Next or Error event.
            wizardSendingControl.SendRequest();

            return true;
        }
        #endregion

        /// <summary>
        /// Spustí wizzard a vrátí odpověď portálu.
        /// </summary>
        /// <returns></returns>
        public static IPortalVzpSubmissionSoapResponse RunWizzard(string hicCode, PortalVzpSettings settings, IWin32Window dlgOwner)
        {
            if (string.IsNullOrEmpty(hicCode))
            {
                throw new ArgumentNullException("hicCode");
            }

            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            var sPortalSettings = settings.GetOrCreateSpecificPortalSettings(hicCode);

            // Fails before any window opens when no portal URL is configured for this HIC code,
            // because the request needs it.
            if (string.IsNullOrEmpty(sPortalSettings.PortalURL))
            {
                throw new UserException(string.Format(ECommunication.Properties.Resources.MISSING_PORTAL_URL_FOR_HIC_0, hicCode));
            }

            IPortalVzpSubmissionSoapResponse response = null;

            using (var wizzard = new ActivationWizzardForm())
            {
                wizzard.Settings = settings;
                wizzard.HicCode = hicCode;

                wizzard.ShowDialog(dlgOwner);

                // Read before the using block disposes the form; null when the wizard closed
                // before any response arrived.
                response = wizzard.Response;
            }

            return response;
        }
    }
    #endregion
}
