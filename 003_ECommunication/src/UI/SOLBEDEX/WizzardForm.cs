/*
 * Runs a step-by-step dialog that sends a request to a portal, with one page per step on a tab
 * control whose tabs are hidden, so only the page the form selects can be seen. Each step control
 * raises Next, Back, Interrupt or Settings events, and the handlers here switch the selected page
 * and pass data along. The forward path is request view, then login, then the organization unit
 * choice (only when the server's invoice template has more than one unit), then a conflict check,
 * then conflict resolving or straight to sending, then the response. The state the steps share is
 * the Request, which must be set before load, and the per-portal settings looked up by
 * Request.HicCode. The login control's invoice template and Session feed the later steps.
 */
using VALVIVEX.Tools.UI.Common;
using ECommunication.HIFileObjects;
using ECommunication.SOLBEDEX;
using ECommunication.SOLBEDEX.XML;
using static ECommunication.SOLBEDEX.XML.Execution;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Attachment = ECommunication.SOLBEDEX.Attachment;
using VALVIVEX.Tools;


namespace ECommunication.UI.SOLBEDEX
{
    internal partial class WizzardForm : WizzardBaseForm2
    {
        #region Pряíznaky
        /// <summary>
        /// Starts as an empty settings object; the Settings setter can swap it. Every per-portal
        /// value is read through GetOrCreateSpecificPortalSettings with Request.HicCode.
        /// </summary>
        private PortalSolbedexSettings _settings = new PortalSolbedexSettings();
        #endregion


        #region Konstruktor

        public WizzardForm()
        {
            InitializeComponent();

            // Nastavení jednotné barvy na taby ovládacích prvků
            foreach (TabPage tabPage in tcContent.TabPages)
            {
                tabPage.BackColor = BackColor;
            }
        }
        #endregion


        #region Public události
        /// <summary>
        /// Raised after ConflictResolver has rewritten the invoice header; a handler that throws
        /// stops the wizard before sending starts.
        /// </summary>
        public event EventHandler RequestHeaderChanged;
        protected virtual void OnRequestHeaderChanged(EventArgs e)
        {
            RequestHeaderChanged?.Invoke(this, e);
        }
        #endregion


        #region Obsluha událostí

        /// <summary>
        /// Fails fast when no Request was assigned before the form loaded, because nearly every
        /// later step reads Request.HicCode or Request.Faktura.
        /// </summary>
        protected override void AfterLoad()
        {
            if (Request == null)
                throw new InvalidOperationException("At least Request must be specified");

            SetRequestViewControl();
        }
		
		/// <summary>
		/// The base handler runs first so that an earlier cancel is kept. Every Close call in this
		/// form (Interrupt, Escape, the last step) passes through here, so a login or send that is
		/// still running keeps the window open.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (e.Cancel)
                return;

            if (wizardLoginControl.IsLogging)
            {
                e.Cancel = true;
                return;
            }

            if (wizardSendingControl.IsAsyncProcessing)
                e.Cancel = true;
        }

        private void ContentControl_Interrupt(object sender, EventArgs e)
        {
            Close();
        }
        #endregion


        #region Public metody

        /// <summary>
        /// The request view control holds the request; the setter hands the same instance to the
        /// sending control as well, so both steps work on one request.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalSolbedexRequest Request
        {
            get { return wizardRequestViewControl.Request; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                wizardRequestViewControl.Request = value;
                wizardSendingControl.Request = value;
            }
        }

        /// <summary>
        /// Filled only once SetResponseControl has copied the sending result into the response
        /// control.
        /// </summary>
        public PortalSolbedexResponse Response => wizardResponseControl.Response;

        public PortalSolbedexSettings Settings
        {
            get { return _settings; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _settings = value;
            }
        }
        #endregion

        #region Private metody

        private void SetRequestViewControl()
        {
            tcContent.SelectedTab = tpRequestView;
        }

        /// <summary>
        /// Moving forward from the request view always goes through the login step.
        /// </summary>
        private void RequestViewControl_Next(object sender, EventArgs e)
        {
            SetLoginControl();
        }

        /// <summary>
        /// A non-forced refresh fills the login fields only on the first visit, when the login Url
        /// is still empty, so values the user typed survive going Back and then forward again.
        /// </summary>
        private void SetLoginControl()
        {
            RefreshSettings(false);
            tcContent.SelectedTab = tpLogin;
            wizardLoginControl.UpdateFocus();
        }
        
        private void LoginControl_Back(object sender, EventArgs e)
        {
            SetRequestViewControl();
        }

        /// <summary>
        /// Stores or clears the remembered login data for this portal. It then completes the
        /// server's invoice template and picks the next step.
        /// </summary>
        private void LoginControl_Next(object sender, EventArgs e)
        {
            PortalSolbedexSpecificSettings settings = Settings.GetOrCreateSpecificPortalSettings(Request.HicCode);
            if (wizardLoginControl.RememberData)
            {
                settings.Comment = wizardLoginControl.Comment;
                settings.Email = wizardLoginControl.Email;
                if (wizardLoginControl.RememberPassword)
                {
                    // With no AlcatrazPassword the typed Password is stored. With an
                    // AlcatrazPassword and no typed Password only the two PINs go through the
                    // two-argument overload. With both filled the typed Password is stored.
                    if (string.IsNullOrEmpty(wizardLoginControl.AlcatrazPassword))
                        settings.SetCredentials(wizardLoginControl.PIN, wizardLoginControl.PIN2,
                            wizardLoginControl.Password);
                    else if (string.IsNullOrEmpty(wizardLoginControl.Password))
                        settings.SetCredentials(wizardLoginControl.PIN, wizardLoginControl.PIN2);
                    else
                        settings.SetCredentials(wizardLoginControl.PIN, wizardLoginControl.PIN2,
                            wizardLoginControl.Password);
                }
                else
                {
                    // Remembering data without the password keeps the PINs but stores a null
                    // password.
                    settings.SetCredentials(wizardLoginControl.PIN, wizardLoginControl.PIN2, null);
                }
            }
            else
            {
                // Turning off RememberData wipes the stored PINs, password, comment and email for
                // this portal.
                settings.SetCredentials(null, null, null);
                settings.Comment = null;
                settings.Email = null;
            }

            // Empty header fields of the server template are filled in place. The email comes from
            // the login field first and then from the database invoice; the other fields come from
            // the database invoice. Example: server email empty, login email empty, database email
            // set gives the database email.
            Faktura invoiceFromServer = wizardLoginControl.ReturnedInvoiceTemplate;
            Faktura invoiceInDatabase = wizardRequestViewControl.Request.Faktura;
            if (string.IsNullOrEmpty(invoiceFromServer.PoskytovatelEmail))
                invoiceFromServer.PoskytovatelEmail = wizardLoginControl.Email;
            if (string.IsNullOrEmpty(invoiceFromServer.PoskytovatelEmail))
                invoiceFromServer.PoskytovatelEmail = invoiceInDatabase.PoskytovatelEmail;
            if (string.IsNullOrEmpty(invoiceFromServer.PoskytovatelICZ))
                invoiceFromServer.PoskytovatelICZ = invoiceInDatabase.PoskytovatelICZ;
            if (string.IsNullOrEmpty(invoiceFromServer.PoskytovatelSpsym))
                invoiceFromServer.PoskytovatelSpsym = invoiceInDatabase.PoskytovatelSpsym;
            if (string.IsNullOrEmpty(invoiceFromServer.PoskytovatelUcet))
                invoiceFromServer.PoskytovatelUcet = invoiceInDatabase.PoskytovatelUcet;
            // With two or more organization units the user must choose one, and that control's
            // Next later calls TestConflicts; with zero or one the conflict check runs at once.
            if (invoiceFromServer.OrgJednotky.Count > 1)
            {
                wizardOrgUnitControl.InvoiceFromServer = invoiceFromServer;
                wizardOrgUnitControl.InvoiceInDatabase = invoiceInDatabase;
                SetOrgUnitControl();
            }
            else
            {
                TestConflicts(invoiceFromServer, invoiceInDatabase);
            }
        }

        /// <summary>
        /// Picks the step from the conflict type and the portal's auto-resolve flag. Unsolvable
        /// always opens the resolving page. Solvable with the flag off also opens it, while
        /// Solvable with the flag on updates the header and sends. NoConflict sends without any
        /// header update.
        /// </summary>
        private void TestConflicts(Faktura invoiceFromServer, Faktura invoiceInDatabase)
        {
            var resolveInvoiceConflictsAutomatically = Settings.GetOrCreateSpecificPortalSettings(Request.HicCode).ResolveInvoiceConflictsAutomatically;
            wizardConflictResolvingControl.InvoiceFromServer = invoiceFromServer;
            wizardConflictResolvingControl.InvoiceInDatabase = invoiceInDatabase;
            ConflictTypeEnum isConflict = wizardConflictResolvingControl.GetIsConflict();
            if (isConflict == ConflictTypeEnum.Unsolvable || (isConflict == ConflictTypeEnum.Solvable && !resolveInvoiceConflictsAutomatically))
            {
                SetConflictResolvingControl();
            }
            else if ((isConflict == ConflictTypeEnum.Solvable) &
                     resolveInvoiceConflictsAutomatically)
            {
                UpdateInvoiceParamsAndSetSendingControl(invoiceFromServer, invoiceInDatabase);
            }
            else if (isConflict == ConflictTypeEnum.NoConflict)
            {
                SetSendingControl();
                wizardSendingControl.SendRequest();
            }
        }

        /// <summary>
        /// The control is activated before its page is shown.
        /// </summary>
        private void SetOrgUnitControl()
        {
            wizardOrgUnitControl.Activate();
            tcContent.SelectedTab = tpOrgUnit;
        }

        /// <summary>
        /// Fills the display data and the auto-resolve flag before Activate, so the page opens with
        /// current values.
        /// </summary>
        private void SetConflictResolvingControl()
        {
            wizardConflictResolvingControl.HealthInsuranceCompanyCode = Request.HicCode;
            wizardConflictResolvingControl.HealthInsuranceCompanyName = Request.HicName;
            wizardConflictResolvingControl.HealthCareProviderCode = Request.HcpCode;
            wizardConflictResolvingControl.User = Request.HcpPersonName;
            wizardConflictResolvingControl.ResolveInvoiceConflictsAutomatically =
                Settings.GetOrCreateSpecificPortalSettings(Request.HicCode)
                    .ResolveInvoiceConflictsAutomatically;
            wizardConflictResolvingControl.Activate();
            tcContent.SelectedTab = tpResolveConflicts;
        }

        /// <summary>
        /// Going back from conflict resolving returns to login, not to the organization unit step.
        /// </summary>
        private void ConflictResolvingControl_Back(object sender, EventArgs e)
        {
            SetLoginControl();
        }

        /// <summary>
        /// Reads the templates again from the login control and the request, then goes on the same
        /// way as an automatic resolve.
        /// </summary>
        private void ConflictResolvingControl_Next(object sender, EventArgs e)
        {
            Faktura invoiceFromServer = wizardLoginControl.ReturnedInvoiceTemplate;
            Faktura invoiceInDatabase = wizardRequestViewControl.Request.Faktura;
            UpdateInvoiceParamsAndSetSendingControl(invoiceFromServer, invoiceInDatabase);
        }

        /// <summary>
        /// Back from the organization unit choice also returns to login, which refreshes the
        /// settings again.
        /// </summary>
        private void wizardOrgUnitControl_Back(object sender, EventArgs e)
        {
            SetLoginControl();
        }

        private void wizardOrgUnitControl_Next(object sender, EventArgs e)
        {
            TestConflicts(wizardOrgUnitControl.InvoiceFromServer, wizardOrgUnitControl.InvoiceInDatabase);
        }
        
        /// <summary>
        /// The header is updated first and the event raised after. If a handler throws, the error
        /// is shown and the wizard stays on its current page without sending.
        /// </summary>
        private void UpdateInvoiceParamsAndSetSendingControl(Faktura invoiceFromServer, Faktura invoiceInDatabase)
        {
            ConflictResolver.UpdateInvoiceHeader(invoiceFromServer, invoiceInDatabase);
            
            try
            {
                OnRequestHeaderChanged(EventArgs.Empty);
                
            }
            catch (Exception ex)
            {
                ShowError(ex);
                return;
            }
            SetSendingControl();
            wizardSendingControl.SendRequest();
        }

        /// <summary>
        /// The login Session must be handed over before SendRequest, which callers invoke right
        /// after this method.
        /// </summary>
        private void SetSendingControl()
        {
            RefreshSettings(false);
            wizardSendingControl.Session = wizardLoginControl.Session;
            tcContent.SelectedTab = tpSending;
        }

        private static void UpdateFicox(PortalSolbedexRequest portalSolbedexRequest)
        {
            if (portalSolbedexRequest == null)
                throw new ArgumentNullException(nameof(portalSolbedexRequest));

            if (portalSolbedexRequest.Attachments == null)
                return;

            string ficoxHicPart = portalSolbedexRequest.HcpOrgNum.Length == 10 ? portalSolbedexRequest.HcpOrgNum.Substring(8) : null;
            foreach (Attachment attachment in portalSolbedexRequest.Attachments)
            {   
                if (attachment.FileSource.Type == FileType.FDAVKA)
                {
                    ((FDavka)attachment.FileSource).SetFICOX(ficoxHicPart);
                    return;
                }
            }

            // Ignorujeme FDavku, která se nenašla
        }

        /// <summary>
        /// Back from sending returns to login; OnClosing still refuses to close while
        /// IsAsyncProcessing is set.
        /// </summary>
        private void SendingControl_Back(object sender, EventArgs e)
        {
            SetLoginControl();
        }

        private void SendingControl_Next(object sender, EventArgs e)
        {
            SetResponseControl();
        }

        /// <summary>
        /// Copies the sending result and the request's display data into the response control.
        /// Response.Success then picks the success or failure help topic, so the response must not
        /// be null here.
        /// </summary>
        private void SetResponseControl()
        {
            wizardResponseControl.Response = wizardSendingControl.Response;
            wizardResponseControl.HealthInsuranceCompanyCode = Request.HicCode;
            wizardResponseControl.HealthInsuranceCompanyName = Request.HicName;
            wizardResponseControl.HealthCareProviderCode = Request.HcpCode;
            wizardResponseControl.User = Request.HcpPersonName;

            HelpParam =
                wizardResponseControl.Response.Success ? HelpParams.RESPONSE_SOLBEDEX_SUCCESS : HelpParams.RESPONSE_SOLBEDEX_FAIL;
            
            tcContent.SelectedTab = tpResponse;
        }

        /// <summary>
        /// Finishing the last step closes the form through the same OnClosing checks.
        /// </summary>
        private void ResponseControl_Next(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Escape marks the dialog as cancelled before closing; OnClosing can still refuse while a
        /// login or send is running.
        /// </summary>
        private void WizzardForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape)
                return;

            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Only an OK from the configuration dialog forces the login fields to be reloaded; any
        /// other result does a normal refresh. The cursor is reset even after an error.
        /// </summary>
        private void ContentControl_Settings(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                DialogResult dialogResult = ConfigurationFrm.ShowDialog(this, Settings, Request.HicCode);

                RefreshSettings(dialogResult == DialogResult.OK);
            }
            catch(Exception ex)
            {
                ShowError(ex);
            }
            Cursor.Current = Cursors.Default;
        }
        
        /// <summary>
        /// A forced call, or a login control with no Url yet, loads every login field from stored
        /// credentials. Otherwise only AlcatrazPassword is refreshed. The Url and certificate
        /// digest are then updated on both the login and sending controls.
        /// </summary>
        private void RefreshSettings(bool forceReplaceData)
        {
            PortalSolbedexSpecificSettings specificSettings = Settings.GetOrCreateSpecificPortalSettings(Request.HicCode);
            wizardLoginControl.AllowRememberPassword = Settings.AllowRememberPassword;
            string pin;
            string pin2;
            string encryptPassword;
            bool useAlcatrazPassword;
            specificSettings.GetCredentials(out pin, out pin2, out encryptPassword, out useAlcatrazPassword);
            if (forceReplaceData || string.IsNullOrEmpty(wizardLoginControl.Url))
            {

                wizardLoginControl.PIN = pin;
                wizardLoginControl.PIN2 = pin2;
                // useAlcatrazPassword decides which of the two password fields gets the stored
                // value; the other field is cleared.
                if (useAlcatrazPassword)
                {
                    wizardLoginControl.Password = string.Empty;
                    wizardLoginControl.AlcatrazPassword = encryptPassword;
                }
                else
                {
                    wizardLoginControl.Password = encryptPassword;
                    wizardLoginControl.AlcatrazPassword = string.Empty;
                }

                wizardLoginControl.Comment = specificSettings.Comment;
                wizardLoginControl.Email = specificSettings.Email;
                // Example: pin "1234", an empty stored password and the flag false give
                // RememberData true and RememberPassword false.
                wizardLoginControl.RememberData = !string.IsNullOrWhiteSpace(pin);
                wizardLoginControl.RememberPassword = wizardLoginControl.RememberData &&
                                                       (!string.IsNullOrEmpty(encryptPassword) | useAlcatrazPassword);
            }
            else
            {
                wizardLoginControl.AlcatrazPassword = useAlcatrazPassword ? encryptPassword : string.Empty;
            }

            // Once this sets a non-empty Url, later non-forced refreshes no longer overwrite typed
            // values.
            wizardLoginControl.Url = specificSettings.PortalURL;
            // Pokud je v nastavení vyplněna URL a uzivatel už nějaký certifikát namanuálně validoval.
            // Pak je vyplněnej i validní certifikát v settings. A proto níž uvedený IF není spuštěn
            if (wizardLoginControl.TrustedHttpsCertificateDigest == null)
                wizardLoginControl.TrustedHttpsCertificateDigest = specificSettings.TrustedHttpsCertificateDigest;

            wizardSendingControl.Url = specificSettings.PortalURL;
            // A digest already held by the sending control is kept; the stored one is used only
            // when the control has none.
            if (wizardSendingControl.TrustedHttpsCertificateDigest == null)
                wizardSendingControl.TrustedHttpsCertificateDigest = specificSettings.TrustedHttpsCertificateDigest;
        }

        /// <summary>
        /// When a saved AlcatrazPassword exists, a Yes in the confirmation (No is the default
        /// button) drops it from storage but keeps the PINs. The typed Password is cleared whatever
        /// the answer.
        /// </summary>
        private void LoginControl_DeletePasswordClicked(object sender, CancelEventArgs e)
        {

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (!string.IsNullOrEmpty(wizardLoginControl.AlcatrazPassword))
                {
                    PortalSolbedexSpecificSettings specificSettings = Settings.GetOrCreateSpecificPortalSettings(Request.HicCode);
                    DialogResult result = MessageBox.Show(this,
                        Properties.Resources.SAVED_PWD_DELETE_CONFIRMATION, Properties.Resources.WARNING,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                    if (result == DialogResult.Yes)
                    {
                        specificSettings.SetCredentials(specificSettings.PIN, specificSettings.PIN2, null);
                        wizardLoginControl.AlcatrazPassword = string.Empty;
                    }

                }

                wizardLoginControl.Password = string.Empty;
            }
            catch (Exception ex)
            {
                // The cursor is reset here because the return skips the reset at the end of the
                // method.
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
                Cursor.Current = Cursors.Default;
                return;
            }

            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region Dispose pattern
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer container when disposing from code, then lets the base form
            // release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
