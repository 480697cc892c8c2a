/*
 * Drives a four-step wizard that shows a request, collects portal login data, sends the request
 * and shows the response. Each step is a page of a tab control whose tabs are hidden, so only the
 * handlers here switch pages in reaction to the child controls' Next, Back, Interrupt and Settings
 * events. Assigning the request hands it to both the view and the sending control. Per-insurer
 * settings, looked up by the request's HicCode, are loaded into the login page by RefreshSettings
 * and written back from it when the user moves on. Request must be set before AfterLoad runs, and
 * closing is refused while the sending control is still processing.
 */
using VALVIVEX.Tools.UI.Common;
using ECommunication.PVZP;
using ECommunication.Properties;
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;

namespace ECommunication.UI.PVZP {
    /// <summary>
    /// Formulář průvodce pro odeslání zprávy na portál VZP
    /// </summary>
    internal partial class WizzardForm : WizzardBaseForm2 {
        /// <summary>
        /// Inicializace nové instance
        /// </summary>
        public WizzardForm() {
            // The pages must exist before the loop below can give each one the form's background
            // colour.
            this.InitializeComponent();

            foreach (TabPage tabPage in tcContent.TabPages) {
                tabPage.BackColor = this.BackColor;
            }
        }

        /// <summary>
        /// Provede se po vypočtení prvků. Testuje nastavení a nastaví zobrazení formuláře.
        /// </summary>
        protected override void AfterLoad() {
            // Every later step reads HicCode, Invoice or User from the request, so the wizard
            // refuses to start without one.
            if (this.Request == null) {
                throw new InvalidOperationException("At least Request must be specified");
            }

            this.SetRequestViewControl();
        }

        protected override void OnClosing(CancelEventArgs e) {
            base.OnClosing(e);

            // The base handlers run first; after that, any close, whether from Escape, Interrupt,
            // the response page or the window frame, is cancelled while an asynchronous send is in
            // progress.
            if (!e.Cancel && this.wizardSendingControl.IsAsyncProcessing) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Událost při změně IS/lékaře v hlavičce požadavku.
        /// </summary>
        public event EventHandler RequestHeaderChanged;

        /// <summary>
        /// Událost volaná při změně IS/lékaře v hlavičce požadavku.
        /// </summary>
        /// <remarks>
        /// Vyvolání události <see cref="RequestHeaderChanged"/>.
        /// </remarks>
        protected virtual void OnRequestHeaderChanged(EventArgs e) {
            // The event is raised only when it has subscribers.
            if (this.RequestHeaderChanged != null) {
                this.RequestHeaderChanged(this, e);
            }
        }

        void ContentControl_Interrupt(object sender, EventArgs e) {
            // Shared by the Interrupt event of every page; OnClosing can still refuse the close
            // during sending.
            this.Close();
        }

        #region Vlastnosti

        /// <summary>
        /// Získá nebo nastaví požadavek.
        /// </summary>
        /// <value>Požadavek pro odeslání.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalPvzpRequest Request {
            get {
                // The request lives only in the child controls, so this returns whatever the view
                // control holds, which is null until a request is set.
                return this.wizardRequestViewControl.Request;
            }
            set {
                if (value == null) {
                    throw new ArgumentNullException("value");
                }

                // The view and sending controls receive the same value so both pages work on one
                // request.
                this.wizardRequestViewControl.Request = value;
                this.wizardSendingControl.Request = value;
            }
        }

        /// <summary>
        /// Získá odpověď, pokud již proběhlo odeslání.
        /// </summary>
        public PortalPvzpResponse Response {
            get {
                // Filled only by SetResponseControl, after the sending page reports Next.
                return this.wizardResponseControl.Response;
            }
        }

        /// <summary>
        /// Získá nebo nastaví nastavení.
        /// </summary>
        /// <value>Nastavení pro prohlížení/posílání portálu VZP.</value>
        public PortalPvzpSettings Settings {
            get {
                return this._settings;
            }
            set {
                // Together with the field initializer, this keeps Settings from ever being null.
                if (value == null) {
                    throw new ArgumentNullException("value");
                }

                this._settings = value;
            }
        }
        private PortalPvzpSettings _settings = new PortalPvzpSettings();

        #endregion

        /// <summary>
        /// Nastaví <c>wizardRequestViewControl</c> na aktivní.
        /// </summary>
        private void SetRequestViewControl() {
            // With the tabs hidden, assigning SelectedTab is the only way a page is shown.
            this.tcContent.SelectedTab = this.tpRequestView;
        }

        private void RequestViewControl_Next(object sender, EventArgs e) {
            this.SetLoginControl();
        }


        /// <summary>
        /// Nastavuje <c>wizardLoginControl</c> stránku a zobrazuje ji.
        /// </summary>
        private void SetLoginControl() {
            // Passing false keeps what the user already typed unless the login page has no HcpId
            // yet.
            this.RefreshSettings(forceReplaceData: false);

            this.wizardLoginControl.HealthInsuranceCompanyCode = this.Request.HicCode;
            this.wizardLoginControl.HealthInsuranceCompanyName = this.Request.Invoice.Odb_Nazev;
            this.wizardLoginControl.HealthCareProviderCode = this.Request.Invoice.ICZ;
            this.wizardLoginControl.HcpUser = this.Request.User.Jmeno;

            this.tcContent.SelectedTab = this.tpLogin;

            // Focus is updated only after the page has been selected.
            this.wizardLoginControl.UpdateFocus();
        }

        private void LoginControl_Back(object sender, EventArgs e) {
            this.SetRequestViewControl();
        }

        private void LoginControl_Next(object sender, EventArgs e) {
            // Settings are created for this insurer code if none exist, so the values below are
            // always written somewhere.
            PortalPvzpSpecificSettings specificSettings = this.Settings.GetOrCreateSpecificPortalSettings(this.Request.HicCode);

            if (this.wizardLoginControl.RememberData) {
                specificSettings.Comment = this.wizardLoginControl.Comment;
                specificSettings.HcpId = this.wizardLoginControl.HcpId;

                // Three cases: with no Alcatraz password the typed password is stored even if
                // empty; with an Alcatraz password and nothing typed only the user name is passed;
                // with both present the typed password is passed.
                if (this.wizardLoginControl.RememberPassword) {
                    //Pokud neni ulozene heslo primo a existuje v alcatrazu, poslu jen jmeno, jinak poslu i to zadane heslo
                    if (string.IsNullOrEmpty(this.wizardLoginControl.AlcatrazPassword)) {
                        specificSettings.SetCredentials(this.wizardLoginControl.User, this.wizardLoginControl.Password);
                    } else if (string.IsNullOrEmpty(this.wizardLoginControl.Password)) {
                        specificSettings.SetCredentials(this.wizardLoginControl.User);
                    } else {
                        specificSettings.SetCredentials(this.wizardLoginControl.User, this.wizardLoginControl.Password);
                    }
                } else {//! this.wizardLoginControl.RememberPassword
                    // The user name is kept but the password is stored as null.
                    specificSettings.SetCredentials(this.wizardLoginControl.User, null);
                }
            } else {
                // Turning RememberData off clears every remembered field for this insurer.
                specificSettings.HcpId = null;
                specificSettings.SetCredentials(null, null);
                specificSettings.Comment = null;
            }

            // SendRequest must come after SetSendingControl, which gives the sending control its
            // URL, certificate digest and credentials.
            this.SetSendingControl();
            this.wizardSendingControl.SendRequest();
        }


        /// <summary>
        /// Nastavuje <c>wizardSendingControl</c> stránku a zobrazuje ji.
        /// </summary>
        private void SetSendingControl() {
            this.RefreshSettings(forceReplaceData: false);

            this.wizardSendingControl.HcpId = this.wizardLoginControl.HcpId;
            // A typed password wins; only an empty one falls back to the Alcatraz password, e.g.
            // Password "" and AlcatrazPassword "x" yield a credential with "x".
            string password = this.wizardLoginControl.Password;

            if (string.IsNullOrEmpty(password)) {
                password = this.wizardLoginControl.AlcatrazPassword;
            }

            this.wizardSendingControl.Credentials = new NetworkCredential(this.wizardLoginControl.User, password);

            this.tcContent.SelectedTab = this.tpSending;
        }

        private void SendingControl_Back(object sender, EventArgs e) {
            // Going back re-enters the login page through SetLoginControl, so its settings are
            // refreshed again.
            this.SetLoginControl();
        }

        private void SendingControl_Next(object sender, EventArgs e) {
            this.SetResponseControl();
        }


        /// <summary>
        /// Nastavuje <c>wizardResponseControl</c> stránku a zobrazuje ji.
        /// </summary>
        private void SetResponseControl() {
            // The response page gets the sending control's result plus the same header data shown
            // on the login page.
            this.wizardResponseControl.Response = this.wizardSendingControl.Response;
            this.wizardResponseControl.HealthInsuranceCompanyCode = this.Request.HicCode;
            this.wizardResponseControl.HealthInsuranceCompanyName = this.Request.Invoice.Odb_Nazev;
            this.wizardResponseControl.HealthCareProviderCode = this.Request.Invoice.ICZ;
            this.wizardResponseControl.User = this.Request.User.Jmeno;

            // The help topic follows the outcome, so help differs for a successful and a failed
            // send.
            if (this.wizardResponseControl.Response.Success) {
                this.HelpParam = HelpParams.RESPONSE_PVZP_SUCCESS;
            } else {
                this.HelpParam = HelpParams.RESPONSE_PVZP_FAIL;
            }

            this.tcContent.SelectedTab = this.tpResponse;
        }

        private void ResponseControl_Next(object sender, EventArgs e) {
            this.Close();
        }

        private void WizardForm_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                // Escape marks the dialog as cancelled, but OnClosing can still keep the form open
                // while sending.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void ContentControl_Settings(object sender, EventArgs e) {
            // The configuration dialog edits the shared Settings for this insurer; OK forces the
            // login fields to be reloaded, any other result only refreshes the Alcatraz password,
            // URL and digest. Errors are shown and the cursor is reset in both cases.
            Cursor.Current = Cursors.WaitCursor;

            try {
                DialogResult result = ConfigurationFrm.ShowDialog(this, this.Settings, this.Request.HicCode);

                this.RefreshSettings(forceReplaceData: result == DialogResult.OK);
            } catch (Exception ex) {
                this.ShowError(ex);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Copies per-insurer settings into the login and sending controls. Login fields are
        /// replaced only when forced or when the login HcpId is empty, so the user's edits survive
        /// later calls.
        /// </summary>
        private void RefreshSettings(bool forceReplaceData) {
            PortalPvzpSpecificSettings specificSettings = this.Settings.GetOrCreateSpecificPortalSettings(this.Request.HicCode);

            this.wizardLoginControl.AllowRememberPassword = this.Settings.AllowRememberPassword;

            string user;
            string password;
            bool onlyAlcatraz;
            specificSettings.GetCredentials(out user, out password, out onlyAlcatraz);

            if (forceReplaceData || string.IsNullOrEmpty(this.wizardLoginControl.HcpId)) {
                this.wizardLoginControl.HcpId = specificSettings.HcpId;
                this.wizardLoginControl.User = user;

                // A password reported as only held in Alcatraz goes to AlcatrazPassword and the
                // editable field is blanked; otherwise the reverse.
                if (onlyAlcatraz) {
                    this.wizardLoginControl.Password = string.Empty;
                    this.wizardLoginControl.AlcatrazPassword = password;
                } else {
                    this.wizardLoginControl.Password = password;
                    this.wizardLoginControl.AlcatrazPassword = string.Empty;
                }

                this.wizardLoginControl.Comment = specificSettings.Comment;
                // Example: HcpId "", user "abc", password "" and no Alcatraz service gives
                // RememberData true and RememberPassword false.
                this.wizardLoginControl.RememberData = (!string.IsNullOrWhiteSpace(specificSettings.HcpId) || !string.IsNullOrWhiteSpace(user));
                this.wizardLoginControl.RememberPassword = (this.wizardLoginControl.RememberData && (!string.IsNullOrEmpty(password) || ApplicationSettings.Instance.AlcatrazService != null));
            } else {
                // Only the Alcatraz password is refreshed here; typed values are left alone.
                this.wizardLoginControl.AlcatrazPassword = (onlyAlcatraz) ? password : string.Empty;
            }

            // The URL is always taken from settings, but the certificate digest only when the
            // sending control has none, so the first value set stays.
            this.wizardSendingControl.Url = specificSettings.PortalURL;

            if (this.wizardSendingControl.TrustedHttpsCertificateDigest == null) {
                this.wizardSendingControl.TrustedHttpsCertificateDigest = specificSettings.TrustedHttpsCertificateDigest;
            }
        }

        private void LoginControl_DeletePasswordClicked(object sender, CancelEventArgs e) {
            Cursor.Current = Cursors.WaitCursor;

            try {//Control by mel zajistit, aby bylo v panel2 to heslo mazatelne. A tj. v panel1 je heslo v alcatrazu
                // Deletion is offered only when an Alcatraz password exists; the confirmation
                // defaults to No, and Yes keeps the stored user while clearing the password.
                if (!string.IsNullOrEmpty(this.wizardLoginControl.AlcatrazPassword)) {
                    PortalPvzpSpecificSettings specificSettings = this.Settings.GetOrCreateSpecificPortalSettings(this.Request.HicCode);

                    if (MessageBox.Show(this, Resources.SAVED_PWD_DELETE_CONFIRMATION, Resources.WARNING, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
                        specificSettings.SetCredentials(specificSettings.User, null);
                        this.wizardLoginControl.AlcatrazPassword = string.Empty;
                    }
                }

                // The typed password is cleared whatever the answer or whether an Alcatraz
                // password existed.
                this.wizardLoginControl.Password = string.Empty;
            } catch (Exception ex) {
                ShowError(this, ex);
            }

            Cursor.Current = Cursors.Default;
        }
    }
}
