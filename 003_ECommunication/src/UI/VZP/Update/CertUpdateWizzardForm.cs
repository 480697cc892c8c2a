/*
 * A four-step modal wizard that asks the VZP portal to register new B2B signing and/or
 * authentication certificates for one HIC code. RunWizard checks its arguments, fills the form's
 * properties and shows it; AfterLoad opens the message-download step, where the original
 * authentication certificate is chosen. The request-view step collects the new certificates and
 * the user ID. SignDocument validates everything, builds the request and signs it with the
 * original organization signing certificate, and StartSending hands it to the sending control.
 * SendingControl_Next then stores the outcome, protocol and request as a book-of-submissions
 * record. SignDocument fills _protocol, _submissionRequest and _differentSubjectOrIssuer, which
 * the send handlers and RunWizard read later.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using VALVIVEX.Tools;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;
using ECommunication.Protocol;
using ECommunication.BookOfSubmissions;
using ECommunication.UI.VZP.Mailboxes;
using ECommunication.VZP;

namespace ECommunication.UI.VZP.Update
{
    /// <summary>
    /// Reprezentuje UI Wizzard registrace nových certifikátů.
    /// </summary>
    internal class CertUpdateWizzardForm : WizzardBaseForm2
    {
        #region private members
        /// <summary>
        /// Reads never see null, because the Settings setter rejects null. RunWizard replaces this
        /// default instance before the form is shown.
        /// </summary>
        private PortalVzpSettings _settings = new PortalVzpSettings();
        /// <summary>
        /// Portal URL copied from the per-HIC settings by RefreshFromSettings. SignDocument puts it
        /// into the request, so the request uses the URL from the last refresh.
        /// </summary>
        private string _urlAdress;
        /// <summary>
        /// The Persistor setter also passes this persistor's MailboxMessagePersistor to the
        /// download control.
        /// </summary>
        private IPersistor _persistor;
        /// <summary>
        /// Created in SignDocument only after a successful signature, so every signing starts a
        /// fresh protocol. The sending handlers add records to it, and its XML is stored in the
        /// book record.
        /// </summary>
        private SubmissionProtocol _protocol;
        /// <summary>
        /// Describes which new certificates were submitted. It is created together with _protocol
        /// and serialized when the book record is saved.
        /// </summary>
        private SubmissionRequest _submissionRequest;
        /// <summary>
        /// Set by SignDocument before the warning dialog and copied out by RunWizard after the
        /// dialog closes. It stays false if SignDocument never got that far.
        /// </summary>
        private bool _differentSubjectOrIssuer;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Konstruktor.
        /// </summary>
        private CertUpdateWizzardForm()
            : base()
        {
            InitializeComponent();
            // Each hidden-tab page takes the form's background colour, replacing the per-page
            // colour set in InitializeComponent.
            foreach (TabPage tp in tcContent.TabPages)
            {
                tp.BackColor = BackColor;
            }
        }
        #endregion

        #region Public interface
        /// <summary>
        /// Spouští dodatečnou inicializaci 
        /// </summary>
        protected override void AfterLoad()
        {
            // Settings lookups and the download control are keyed by HicCode, so it must be set
            // before the form loads. SetMessageDownloadingControl also dereferences Persistor, so
            // RunWizard assigns every property before calling ShowDialog.
            if (string.IsNullOrEmpty(this.HicCode)) { throw new InvalidOperationException("HicCode is required"); }
            if (this.Settings == null) { throw new InvalidOperationException("Settings is required"); }
            SetMessageDownloadingControl();
        }
        /// <summary>
        /// Zabrání zavření během asynchronního zpracování a informuje o stažených zprávách.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The base handler runs first, so a cancel from the base class wins. Escape, Interrupt
            // and the final Next all close the form through this method.
            base.OnClosing(e);
            if (!e.Cancel)
            {
                // Closing is refused while a download or a send is still in progress, so the
                // background work is never cut off by the form closing.
                if (wizardMessagesDownloadCtr.IsAsyncProcessing || wizardSendingControl.IsAsyncProcessing)
                {
                    e.Cancel = true;
                }
                // The downloaded-message count is reported only when the close actually goes
                // ahead.
                if (!e.Cancel && wizardMessagesDownloadCtr.DownloadedMessagesCount > 0)
                {
                    MessageBox.Show(String.Format(Properties.Resources.MESSAGES_WERE_DOWNLOADED_0, wizardMessagesDownloadCtr.DownloadedMessagesCount), Properties.Resources.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Podepsaný požadavek k odeslání.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SoapOutgoingMessage Request
        {
            get;
            private set;
        }
        /// <summary>
        /// Response.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPortalVzpSubmissionSoapResponse Response
        {
            // No backing field: the value lives in the response control, which also displays it.
            get { return wizardResponseControl.Response; }
            private set
            {
                wizardResponseControl.Response = value;
            }
        }
        /// <summary>
        /// Kod HIC pro který je formulář otevřen.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HicCode
        {
            get;
            set;
        }
        /// <summary>
        /// Kličová identifikace provozovatele zdravotních služeb.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HcpCode
        {
            get;
            set;
        }
        /// <summary>
        /// Jméno poskytovatele.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HcpPersonName
        {
            get;
            set;
        }
        /// <summary>
        /// Nastavení portálu VZP.
        /// </summary>
        public PortalVzpSettings Settings
        {
            get { return _settings; }
            set
            {
                // Rejecting null keeps _settings non-null for AfterLoad and RefreshFromSettings.
                if (value == null) { throw new ArgumentNullException("value"); }
                _settings = value;
            }
        }
        /// <summary>
        /// Nastavuje objekt perzistence sloužící k ukládání příslušných entit.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPersistor Persistor
        {
            get { return _persistor; }
            set 
            { 
                _persistor = value;
                // A null persistor clears the download control's persistor instead of throwing.
                wizardMessagesDownloadCtr.Persistor = value == null ? null : value.MailboxMessagePersistor; 
            }
        }
        /// <summary>
        /// Gets or sets user creator.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string UserCreator
        {
            get;
            set;
        }
        #endregion

        #region control event handlers
        /// <summary>
        /// Handles next button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MessagesDownloadControl_Next(object sender, EventArgs e)
        {
            // Moves from step 0 to step 1 without validation; the certificate checks happen only
            // in SignDocument.
            SetRequestViewControl();
        }
        /// <summary>
        /// Handles back button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RequestViewControl_Back(object sender, EventArgs e)
        {
            // Going back re-runs the full step-0 setup, which refreshes from the settings. This
            // overwrites the user ID in both controls whenever the settings hold one.
            SetMessageDownloadingControl();
        }
        /// <summary>
        /// Handles next button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RequestViewControl_Next(object sender, EventArgs e)
        {
            // Any exception, including a UserException from SignDocument's checks, is shown to the
            // user. The cursor is reset after the catch, so an error does not leave the wait
            // cursor on.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // A false result (warning declined or signature not made) keeps the wizard on the
                // request-view step.
                if (SignDocument())
                {
                    SetSendingControl();
                    // The SendingStarted record is added after SignDocument has created a fresh
                    // _protocol and before the send begins, so it comes right after the Created
                    // record.
                    _protocol.AddRecord(SubmissionAction.SendingStarted, SubmissionStateEnum.ReadyToSend, Properties.Resources.SUBMISSION_SENDING_STARTED);
                    StartSending();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Handles next button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SendingControl_Next(object sender, EventArgs e)
        {
            // Next is ignored while the send is still running, so the record is built only from a
            // finished response.
            if (!wizardSendingControl.IsAsyncProcessing)
            {
                this.Response = wizardSendingControl.Response;
                wizardResponseControl.Response = this.Response;

                // Wraps the response so that its RawData can be stored with the book record.
                PortalVZPResponse pr = new PortalVZPResponse();
                pr.SubmissionId = Response.MessageID;
                pr.SetKDavkaResponse(null, Response, null);

                // The record is created through the book-of-submissions persistor and filled with
                // the HIC, HCP and creator values given to RunWizard.
                IBookOfSubmissionsRecord notif = Persistor.BookOfSubmissionsPersistor.CreateBookOfSubmissionsRecord();
                notif.RequestType = SubmissionTypeEnum.B2BCertificateRegistration;
                notif.HCPCode = HcpCode;
                notif.HICCode = HicCode;
                notif.HCPPersonName = HcpPersonName;
                // State mapping: a successful response gives SentOK, a SOAP fault gives
                // ServerReturnedError, and anything else gives SendingFailed. For example, an
                // unsuccessful response whose state is not DocumentIsSoapFaultResponse is recorded
                // as SendingFailed.
                if (Response.Success)
                {
                    notif.State = SubmissionStateEnum.SentOK;
                }
                else if (Response.State == SoapIncomingMessageState.DocumentIsSoapFaultResponse)
                {
                    notif.State = SubmissionStateEnum.ServerReturnedError;
                }
                else { notif.State = SubmissionStateEnum.SendingFailed; }
                notif.Creator = UserCreator;
                // Stores the local time, the server message ID, the raw response data and the
                // state chosen above.
                notif.SetServerResponse(DateTime.Now, Response.MessageID, pr.RawData, notif.State);

                //uložení do protokolu.
                if (notif.State == SubmissionStateEnum.SentOK)
                {
                    _protocol.AddRecord(SubmissionAction.SendingFinished, SubmissionStateEnum.SentOK, Properties.Resources.SUBMISSION_WAS_SENT_SUCCESSFULY);
                }
                else
                {
                    if (notif.State == SubmissionStateEnum.ServerReturnedError)
                    {
                        _protocol.AddRecord(SubmissionAction.SendingFinished, SubmissionStateEnum.ServerReturnedError, String.Format(Properties.Resources.SUBMISSION_REFUSED_WITH_ERROR_0, Response.FaultCode));
                    }
                    else
                    {
                        _protocol.AddRecord(SubmissionAction.SendingFinished, SubmissionStateEnum.SendingFailed, Properties.Resources.SENDING_FAILED);
                    }
                }
                // The protocol is serialized after the SendingFinished record is added, so the
                // saved XML includes it.
                notif.Protocol = _protocol.ToXml();
                // _submissionRequest is non-null here because sending only starts after
                // SignDocument has created it.
                notif.Request = _submissionRequest.GetPersistor().ToXml();

                // The record is saved before the response step is shown, so it is stored even if
                // the user closes the form immediately.
                Persistor.BookOfSubmissionsPersistor.Save(notif, null);

                SetResponseControl();
            }
        }
        /// <summary>
        /// Handles error in SendingControl.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SendingControl_Error(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // The error path shows whatever response the sending control holds. When there is
            // none, the exception text is used as the result instead. No book record is saved on
            // this path.
            Response = wizardSendingControl.Response;
            wizardResponseControl.Response = Response;
            if (Response == null)
            {
                if (e.Exception != null)
                {
                    wizardResponseControl.SetErrorResult(TextHelper.FormatExceptionMessage(e.Exception));
                }
            }
            SetResponseControl();
        }
        /// <summary>
        /// Handles next button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResponseControl_Next(object sender, EventArgs e)
        {
            // Closing still goes through OnClosing, which reports downloaded messages.
            Close();
        }
        /// <summary>
        /// Handles key in form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WizzardForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape sets DialogResult to Cancel before closing. OnClosing can still refuse
                // the close during async work.
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }
        /// <summary>
        /// Handles action when settings button pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // While a download or send is running, the click does nothing. Settings can be
                // opened only on the first step, which is also where the download control raises
                // its own Settings event wired to this handler.
                if (!wizardMessagesDownloadCtr.IsAsyncProcessing && !wizardSendingControl.IsAsyncProcessing)
                {
                    if (tcContent.SelectedTab == tpDownloadMessages)
                    {
                        ShowSettings();
                    }
                    else
                    {
                        ShowError(Properties.Resources.SETT_NOT_AVAIL_IN_WIZARD_STEP);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Handles action when interrupt button pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInterrupt_Click(object sender, EventArgs e)
        {
            // Also wired to the download control's Interrupt event. Closing is subject to the
            // async check in OnClosing.
            Close();
        }
        #endregion

        /// <summary>
        /// Nastavuje control WizzardMessagesDownloadCtr.
        /// </summary>
        private void SetMessageDownloadingControl()
        {
            // Pushes the settings, HIC code, mailbox persistor and creator to the download
            // control. It dereferences Persistor without a null check, so Persistor must already
            // be set.
            wizardMessagesDownloadCtr.PortalVzpSettings = this.Settings;
            wizardMessagesDownloadCtr.HicCode = this.HicCode;
            wizardMessagesDownloadCtr.Persistor = Persistor.MailboxMessagePersistor;
            wizardMessagesDownloadCtr.UserCreator = this.UserCreator;
            tcContent.SelectedTab = tpDownloadMessages;
            // Step numbers 0 to 3 follow the order of the four entries added to taskListCtr.Steps.
            taskListCtr.CurrentStepNumber = 0;
            // Runs after the step switch, so the certificates and user ID shown on the first step
            // come from the current settings.
            RefreshFromSettings();
        }
        /// <summary>
        /// Nastavuje control WizzardRequestViewCtr.
        /// </summary>
        private void SetRequestViewControl()
        {
            tcContent.SelectedTab = tpRequestView;
            taskListCtr.CurrentStepNumber = 1;
        }
        /// <summary>
        /// Nastavuje control WizzardSendingControl.
        /// </summary>
        private void SetSendingControl()
        {
            // Once sending starts, Interrupt and Settings are hidden, and no code in this class
            // shows them again.
            btnInterrupt.Visible = false;
            btnSettings.Visible = false;
            tcContent.SelectedTab = tpSending;
            taskListCtr.CurrentStepNumber = 2;
        }
        /// <summary>
        /// Nastavuje control WizzardResponseControl.
        /// </summary>
        private void SetResponseControl()
        {
            tcContent.SelectedTab = tpResponse;
            taskListCtr.CurrentStepNumber = 3;
        }
        /// <summary>
        /// Vytvoří PortalVZPRequest a podepíše ho organizačním certifikátem.
        /// </summary>
        /// <returns>True pokud byla zpráva vytvořena a podepsáná.</returns>
        private bool SignDocument()
        {
            // The "as" casts turn any value that is not a Certificate into null, the same as an
            // unselected certificate. The original authentication certificate is taken from the
            // download step, not from the request view.
            Certificate newSignCert = wizardRequestViewControl.NewSigningCertificate as Certificate;
            Certificate newAuthCert = wizardRequestViewControl.NewAuthenticationCertificate as Certificate;
            Certificate orgSignCert = wizardRequestViewControl.OrgSigningCertificate as Certificate;
            Certificate orgAuthCert = wizardMessagesDownloadCtr.AuthenticationCertificate as Certificate;
            // A single timestamp is used for every validity check below, so all certificates are
            // judged at the same instant.
            DateTime currentTime = DateTime.Now;
            // At least one new certificate is required. Either one on its own is accepted.
            if (newSignCert == null && newAuthCert == null)
            {
                throw new UserException(Properties.Resources.AT_LEAST_ONE_NEW_CERT_REQUIRED);
            }
            if (newSignCert != null)
            {
                // Both ends of the validity window count as valid: a certificate whose NotAfter
                // equals currentTime passes. New certificates are always checked, whatever
                // AllowExpiredClientCertificate says.
                if (currentTime < newSignCert.NotBefore || currentTime > newSignCert.NotAfter)
                {
                    throw new UserException(Properties.Resources.NEW_SIGNING_CERTIFICATE_IS_EXPIRED_ERROR, HelpParams.CERTIFICATE_IS_EXPIRED_ERROR)
                    {
                        HelpLink = ApplicationSettings.Instance.DefaultHelpUrl
                    };
                }
            }
            if (newAuthCert != null)
            {
                if (currentTime < newAuthCert.NotBefore || currentTime > newAuthCert.NotAfter)
                {
                    throw new UserException(Properties.Resources.NEW_AUTH_CERTIFICATE_IS_EXPIRED_ERROR, HelpParams.CERTIFICATE_IS_EXPIRED_ERROR)
                    {
                        HelpLink = ApplicationSettings.Instance.DefaultHelpUrl
                    };
                }
            }
            if (orgSignCert == null)
            {
                throw new UserException(Properties.Resources.ORG_SIGNING_CERTIFICATE_IS_REQUIRED);
            }
            // The signing certificate must hold a private key, because Request.CreateSignature
            // signs with it below.
            if (orgSignCert.HasPrivateKey == false)
            {
                throw new UserException(Properties.Resources.ORG_SIGNING_CERTIFICATE_WITH_VALID_PRIVATE_KEY_IS_REQUIRED);
            }
            // The original authentication certificate is required here because StartSending uses
            // it for the transport. A missing one raises InvalidOperationException rather than a
            // UserException.
            if (orgAuthCert == null) { throw new InvalidOperationException("Authentication certificate is required."); }
            if (orgAuthCert.HasPrivateKey == false) { throw new InvalidOperationException("Authentication certificate with valid private key is required."); }
            // When expired client certificates are allowed, only the expiry checks for the two
            // original certificates are skipped. The presence and private-key checks above still
            // apply.
            if (!ECommunication.VZP.Defaults.AllowExpiredClientCertificate)
            {
                if (currentTime < orgSignCert.NotBefore || currentTime > orgSignCert.NotAfter)
                {
                    throw new UserException(Properties.Resources.ORG_SIGNING_CERTIFICATE_IS_EXPIRED_ERROR, HelpParams.CERTIFICATE_IS_EXPIRED_ERROR)
                    {
                       HelpLink = ApplicationSettings.Instance.DefaultHelpUrl
                    };
                }
                if (currentTime < orgAuthCert.NotBefore || currentTime > orgAuthCert.NotAfter)
                {
                    throw new InvalidOperationException("Original authentication certificate is expired.");
                }
            }
            // The user ID comes from the request-view control and may have been filled in from the
            // settings by RefreshFromSettings.
            string userID = wizardRequestViewControl.UserID;
            if (String.IsNullOrEmpty(userID))
            {
                throw new UserException(Properties.Resources.VZP_UID_IS_REQUIRED);
            }
            byte[] newAuthCertRawData = null;
            byte[] newSignCertRawData = null;
            // Only the raw bytes of the certificates that were supplied are sent. A missing
            // certificate gives a null array.
            if (newAuthCert != null) { newAuthCertRawData = newAuthCert.InnerCertificate.GetRawCertData(); }
            if (newSignCert != null) { newSignCertRawData = newSignCert.InnerCertificate.GetRawCertData(); }

            // Because && binds tighter than ||, the flag is true when any supplied new certificate
            // differs from its original in subject or issuer. For example, a new authentication
            // certificate with the same subject but a different issuer sets it true, while a lone
            // signing certificate matching the original in both keeps it false.
            this._differentSubjectOrIssuer = newAuthCert != null && newAuthCert.Subject != orgAuthCert.Subject ||
                newAuthCert != null && newAuthCert.Issuer != orgAuthCert.Issuer ||
                newSignCert != null && newSignCert.Subject != orgSignCert.Subject ||
                newSignCert != null && newSignCert.Issuer != orgSignCert.Issuer;

            // These per-HIC settings provide the stored user ID for the warning and the submission
            // version for the request.
            PortalVzpSpecificSettings specificPortalSettings = Settings.GetOrCreateSpecificPortalSettings(HicCode);

            //varuj pokud se liši subject nebo issuer u nových certifikátů oproti původním - to znamená že je rozdílný identifikátor určený certifikátem a tím který nám VZP přiřadila
            if (this._differentSubjectOrIssuer)
            {
                // The warning shows the new certificates and the user ID stored in the settings.
                // Any answer other than Yes returns false before Request, _protocol or
                // _submissionRequest are rebuilt.
                if (DifferentSubjectsWarningFrm.ShowDialog(this, newAuthCert == null ? null : newAuthCert.InnerCertificate, newSignCert == null ? null : newSignCert.InnerCertificate, specificPortalSettings.UserId) != DialogResult.Yes) { return false; }
            }


            // Built from the entered user ID, the portal URL from the last settings refresh, the
            // new certificate bytes and the per-HIC submission version.
            Request = PortalVZPRequest.CreateSoapMessage_nastaveniB2BUctu2Pozadavek(userID, _urlAdress, newAuthCertRawData, newSignCertRawData, specificPortalSettings.B2BSubmissionSendingVersion);
            // The request is signed with the original organization signing certificate, not a new
            // one; the form's Handle is passed along.
            Request.CreateSignature(orgSignCert.InnerCertificate, Handle);
            // The submission request and protocol are created only when a signature is present.
            // Otherwise false is returned and the caller stays on the request-view step.
            if (Request.IsSigned)
            {
                _submissionRequest = new SubmissionRequest();
                _submissionRequest.SubmissionType = SubmissionTypeEnum.B2BCertificateRegistration;
                if (newAuthCert != null)
                {
                    // Only the issuer and serial number of each new certificate are kept in the
                    // submission request.
                    _submissionRequest.NewAuthenticationCertificate = new CertificateInfo(newAuthCert.Issuer, newAuthCert.SerialNumber);
                }
                if (newSignCert != null)
                {
                    _submissionRequest.NewSigningCertificate = new CertificateInfo(newSignCert.Issuer, newSignCert.SerialNumber);
                }
                _protocol = new SubmissionProtocol();
                _protocol.AddRecord(SubmissionAction.Created, SubmissionStateEnum.ReadyToSend, Properties.Resources.SUBMISSION_CREATED);
            }
            return Request.IsSigned;
        }
        /// <summary>
        /// Obnoví data z nastavení.
        /// </summary>
        private void RefreshFromSettings()
        {
            // Certificate info and the user ID are copied only when present, so a missing value
            // does not clear a selection already in the controls. The security protocol and the
            // portal URL are always overwritten.
            PortalVzpSpecificSettings ssettings = Settings.GetOrCreateSpecificPortalSettings(HicCode);
            if (ssettings.SigningCertificateInfo != null) 
            { 
                wizardMessagesDownloadCtr.SigningCertificate = ssettings.SigningCertificateInfo;
                wizardRequestViewControl.OrgSigningCertificate = ssettings.SigningCertificateInfo;
            }
            if (ssettings.AuthenticationCertificateInfo != null) { wizardMessagesDownloadCtr.AuthenticationCertificate = ssettings.AuthenticationCertificateInfo; }
            wizardMessagesDownloadCtr.SecurityProtocol = ssettings.SecurityProtocol;
            wizardRequestViewControl.SecurityProtocol = ssettings.SecurityProtocol;
            if (!String.IsNullOrEmpty(ssettings.UserId)) { wizardMessagesDownloadCtr.UserID = ssettings.UserId; wizardRequestViewControl.UserID = ssettings.UserId; }
            _urlAdress = ssettings.PortalURL;
        }
        /// <summary>
        /// Zobrazí dialog s nastavením.
        /// </summary>
        private void ShowSettings()
        {
            // The dialog edits the shared Settings object for this HIC. The controls are refreshed
            // only when it closes with OK.
            if (ConfigurationFrm.ShowDialog(this, Settings, HicCode, true) == DialogResult.OK)
            {
                RefreshFromSettings();
            }
        }
        /// <summary>
        /// Zahájí komunikaci.
        /// </summary>
        /// <returns></returns>
        private bool StartSending()
        {
            // Sending uses the authentication certificate and security protocol chosen on the
            // download step. SignDocument has already thrown for a missing certificate, so the
            // false branch is not reached through RequestViewControl_Next.
            Certificate orgAuthCert = wizardMessagesDownloadCtr.AuthenticationCertificate as Certificate;
            if (orgAuthCert == null) { return false; }
            wizardSendingControl.AuthenticationCertificate = orgAuthCert;
            wizardSendingControl.SecurityProtocol = wizardMessagesDownloadCtr.SecurityProtocol;
            wizardSendingControl.Request = Request;
            // The result arrives later through the sending control's Next or Error event, handled
            // by SendingControl_Next and SendingControl_Error.
            wizardSendingControl.SendRequest();
            return true;
        }
        /// <summary>
        /// Runs wizzard UI.
        /// </summary>
        /// <param name="dlgOwner"></param>
        /// <param name="settings"></param>
        /// <param name="hicCode"></param>
        /// <param name="persistor"></param>
        /// <param name="hcpCode"></param>
        /// <param name="hcpPersonName"></param>
        /// <param name="userCreator"></param>
        /// <param name="newAuthCertificate"></param>
        /// <param name="newSignCertificate"></param>
        /// <param name="differentSubjectOrIssuer">True jestliže se rozchází subjekt nebo issuer u certifikátů použitých pro autorizaci.</param>
        /// <returns></returns>
        public static IPortalVzpSubmissionSoapResponse RunWizard(IWin32Window dlgOwner, PortalVzpSettings settings, string hicCode, IPersistor persistor, string hcpCode, string hcpPersonName, string userCreator, out valvivex.lib.Certificates.ICertificateInfo newAuthCertificate, out valvivex.lib.Certificates.ICertificateInfo newSignCertificate, out bool differentSubjectOrIssuer)
        {
            // hcpCode is rejected when it is whitespace only, while the other strings are rejected
            // only when null or empty. hcpPersonName is not checked.
            if (settings == null) { throw new ArgumentNullException("settings"); }
            if (String.IsNullOrEmpty(hicCode)) { throw new ArgumentNullException("hicCode"); }
            if (persistor == null) { throw new ArgumentNullException("persistor"); }
            if (String.IsNullOrWhiteSpace(hcpCode)) { throw new ArgumentNullException("hcpCode"); }
            if (String.IsNullOrEmpty(userCreator)) { throw new ArgumentNullException("userCreator"); }
            // A portal URL must be configured for this HIC before the form opens. Otherwise a
            // UserException naming the HIC code is raised.
            if (String.IsNullOrEmpty(settings.GetOrCreateSpecificPortalSettings(hicCode).PortalURL)) { throw new UserException(String.Format(Properties.Resources.MISSING_PORTAL_URL_FOR_HIC_0, hicCode)); }
            // The form is disposed on leaving the using block, after the out values and the
            // response have been read.
            using (CertUpdateWizzardForm frm = new CertUpdateWizzardForm())
            {
                frm.Settings = settings;
                frm.Persistor = persistor;
                frm.UserCreator = userCreator;
                frm.HicCode = hicCode;
                frm.HcpCode = hcpCode;
                frm.HcpPersonName = hcpPersonName;
                frm.ShowDialog(dlgOwner);
                // The out values come from the request-view control however the dialog ended. They
                // may be non-null even when nothing was sent.
                newAuthCertificate = frm.wizardRequestViewControl.NewAuthenticationCertificate;
                newSignCertificate = frm.wizardRequestViewControl.NewSigningCertificate;
                differentSubjectOrIssuer = frm._differentSubjectOrIssuer;
                // This is whatever the response control holds, which only the send handlers set,
                // so it is the send result when a send completed.
                return frm.Response;
            }
        }

        #region Designer generated code - simple form
        private MultiViewTabControl tcContent;
        private TabPage tpSending;
        private TabPage tpResponse;
        private RoundCornerPanel pnlStep;
        private Button btnSettings;
        private Button btnInterrupt;
        private Label lblElSubmission;
        private TaskListCtr taskListCtr;
        private WizzardSendingControl wizardSendingControl;
        private WizzardResponseControl wizardResponseControl;
        private RoundCornerPanel pnlMain;
        private RoundCornerPanel pnlRight;
        private TabPage tpRequestView;
        private CertUpdateWizzardRequestViewCtr wizardRequestViewControl;
        private TabPage tpDownloadMessages;
        private WizzardMessagesDownloadCtr wizardMessagesDownloadCtr;
        /// <summary>
        /// Disposed in Dispose when disposing is true.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Overriden Dispose method.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on explicit disposal. The base class is
            // disposed in both cases.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.tpSending = new System.Windows.Forms.TabPage();
            this.wizardSendingControl = new ECommunication.UI.VZP.Update.WizzardSendingControl();
            this.wizardResponseControl = new ECommunication.UI.VZP.Update.WizzardResponseControl();
            this.tcContent = new VALVIVEX.Tools.UI.Common.MultiViewTabControl();
            this.tpDownloadMessages = new System.Windows.Forms.TabPage();
            this.wizardMessagesDownloadCtr = new ECommunication.UI.VZP.Mailboxes.WizzardMessagesDownloadCtr();
            this.tpRequestView = new System.Windows.Forms.TabPage();
            this.wizardRequestViewControl = new ECommunication.UI.VZP.Update.CertUpdateWizzardRequestViewCtr();
            this.tpResponse = new System.Windows.Forms.TabPage();
            this.pnlStep = new ECommunication.UI.RoundCornerPanel();
            this.taskListCtr = new ECommunication.UI.TaskListCtr();
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnInterrupt = new System.Windows.Forms.Button();
            this.lblElSubmission = new System.Windows.Forms.Label();
            this.pnlMain = new ECommunication.UI.RoundCornerPanel();
            this.pnlRight = new ECommunication.UI.RoundCornerPanel();
            this.pnlContainer.SuspendLayout();
            this.tpSending.SuspendLayout();
            this.tcContent.SuspendLayout();
            this.tpDownloadMessages.SuspendLayout();
            this.tpRequestView.SuspendLayout();
            this.tpResponse.SuspendLayout();
            this.pnlStep.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Controls.Add(this.pnlMain);
            this.pnlContainer.Margin = new System.Windows.Forms.Padding(3);
            this.pnlContainer.Size = new System.Drawing.Size(862, 545);
            //
            // btnSettings
            //
            this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettings.Location = new System.Drawing.Point(12, 478);
            this.btnSettings.Margin = new System.Windows.Forms.Padding(2);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(158, 27);
            this.btnSettings.TabIndex = 3;
            this.btnSettings.Text = "&Nastavení...";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnInterrupt
            //
            this.btnInterrupt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInterrupt.Location = new System.Drawing.Point(13, 509);
            this.btnInterrupt.Margin = new System.Windows.Forms.Padding(2);
            this.btnInterrupt.Name = "btnInterrupt";
            this.btnInterrupt.Size = new System.Drawing.Size(158, 27);
            this.btnInterrupt.TabIndex = 2;
            this.btnInterrupt.Text = "Pře&rušit";
            this.btnInterrupt.UseVisualStyleBackColor = true;
            this.btnInterrupt.Click += new System.EventHandler(this.btnInterrupt_Click);
            //
            // lblElSubmission
            //
            this.lblElSubmission.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblElSubmission.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblElSubmission.ForeColor = System.Drawing.Color.White;
            this.lblElSubmission.Location = new System.Drawing.Point(10, 9);
            this.lblElSubmission.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblElSubmission.Name = "lblElSubmission";
            this.lblElSubmission.Size = new System.Drawing.Size(149, 70);
            this.lblElSubmission.TabIndex = 0;
            this.lblElSubmission.Text = "Registrace nových certifikátů";
            // 
            // tpSending
            //
            this.tpSending.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpSending.Controls.Add(this.wizardSendingControl);
            this.tpSending.Location = new System.Drawing.Point(0, 0);
            this.tpSending.Margin = new System.Windows.Forms.Padding(2);
            this.tpSending.Name = "tpSending";
            this.tpSending.Size = new System.Drawing.Size(694, 489);
            this.tpSending.TabIndex = 1;
            this.tpSending.Text = "Sending";
            // 
            // wizardSendingControl
            // 
            this.wizardSendingControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.wizardSendingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardSendingControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardSendingControl.Location = new System.Drawing.Point(0, 0);
            this.wizardSendingControl.Margin = new System.Windows.Forms.Padding(0);
            this.wizardSendingControl.Name = "wizardSendingControl";
            this.wizardSendingControl.Size = new System.Drawing.Size(694, 489);
            this.wizardSendingControl.TabIndex = 0;
            this.wizardSendingControl.Error += new System.EventHandler<System.Threading.ThreadExceptionEventArgs>(this.SendingControl_Error);
            this.wizardSendingControl.Next += new System.EventHandler(this.SendingControl_Next);
            // 
            // wizardResponseControl
            // 
            this.wizardResponseControl.AutoScroll = true;
            this.wizardResponseControl.AutoScrollMinSize = new System.Drawing.Size(430, 210);
            this.wizardResponseControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.wizardResponseControl.CaptionText = "Výsledek odeslání žádosti o registraci nových certifikátů:";
            this.wizardResponseControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardResponseControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardResponseControl.Location = new System.Drawing.Point(0, 0);
            this.wizardResponseControl.Margin = new System.Windows.Forms.Padding(0);
            this.wizardResponseControl.Name = "wizardResponseControl";
            this.wizardResponseControl.Size = new System.Drawing.Size(694, 489);
            this.wizardResponseControl.TabIndex = 0;
            this.wizardResponseControl.Next += new System.EventHandler(this.ResponseControl_Next);
            // 
            // tcContent
            // 
            this.tcContent.Controls.Add(this.tpDownloadMessages);
            this.tcContent.Controls.Add(this.tpRequestView);
            this.tcContent.Controls.Add(this.tpSending);
            this.tcContent.Controls.Add(this.tpResponse);
            this.tcContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcContent.HideTabs = true;
            this.tcContent.Location = new System.Drawing.Point(9, 9);
            this.tcContent.Margin = new System.Windows.Forms.Padding(2);
            this.tcContent.Name = "tcContent";
            this.tcContent.SelectedIndex = 0;
            this.tcContent.Size = new System.Drawing.Size(660, 527);
            this.tcContent.TabIndex = 0;
            this.tcContent.TabStop = false;
            //
            // tpDownloadMessages
            //
            this.tpDownloadMessages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpDownloadMessages.Controls.Add(this.wizardMessagesDownloadCtr);
            this.tpDownloadMessages.Location = new System.Drawing.Point(0, 0);
            this.tpDownloadMessages.Margin = new System.Windows.Forms.Padding(2);
            this.tpDownloadMessages.Name = "tpDownloadMessages";
            this.tpDownloadMessages.Size = new System.Drawing.Size(660, 527);
            this.tpDownloadMessages.TabIndex = 4;
            this.tpDownloadMessages.Text = "DownloadMessages";
            // 
            // wizardMessagesDownloadCtr
            // 
            this.wizardMessagesDownloadCtr.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.wizardMessagesDownloadCtr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardMessagesDownloadCtr.Location = new System.Drawing.Point(0, 0);
            this.wizardMessagesDownloadCtr.Name = "wizardMessagesDownloadCtr";
            this.wizardMessagesDownloadCtr.RememberCertificate = false;
            this.wizardMessagesDownloadCtr.RememberCertificateVisible = false;
            this.wizardMessagesDownloadCtr.Size = new System.Drawing.Size(660, 527);
            this.wizardMessagesDownloadCtr.TabIndex = 0;
            this.wizardMessagesDownloadCtr.Title = "Nejprve je nutné stáhnout zprávy z portálu. Zadejte prosím původní platné autentiz" +
    "ační parametry potřebné pro stažení zpráv, které máte zaregistrované.";
            this.wizardMessagesDownloadCtr.Next += new System.EventHandler(this.MessagesDownloadControl_Next);
            this.wizardMessagesDownloadCtr.Settings += new System.EventHandler(this.btnSettings_Click);
            this.wizardMessagesDownloadCtr.Interrupt += new System.EventHandler(this.btnInterrupt_Click);
            //
            // tpRequestView
            //
            this.tpRequestView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpRequestView.Controls.Add(this.wizardRequestViewControl);
            this.tpRequestView.Location = new System.Drawing.Point(0, 0);
            this.tpRequestView.Margin = new System.Windows.Forms.Padding(2);
            this.tpRequestView.Name = "tpRequestView";
            this.tpRequestView.Size = new System.Drawing.Size(694, 489);
            this.tpRequestView.TabIndex = 3;
            this.tpRequestView.Text = "RequestView";
            // 
            // wizardRequestViewControl
            // 
            this.wizardRequestViewControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.wizardRequestViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardRequestViewControl.Location = new System.Drawing.Point(0, 0);
            this.wizardRequestViewControl.Margin = new System.Windows.Forms.Padding(2);
            this.wizardRequestViewControl.Name = "wizardRequestViewControl";
            this.wizardRequestViewControl.Size = new System.Drawing.Size(694, 489);
            this.wizardRequestViewControl.TabIndex = 1;
            this.wizardRequestViewControl.Next += new System.EventHandler(this.RequestViewControl_Next);
            this.wizardRequestViewControl.Back += new System.EventHandler(this.RequestViewControl_Back);
            // 
            // tpResponse
            // 
            this.tpResponse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpResponse.Controls.Add(this.wizardResponseControl);
            this.tpResponse.Location = new System.Drawing.Point(0, 0);
            this.tpResponse.Margin = new System.Windows.Forms.Padding(2);
            this.tpResponse.Name = "tpResponse";
            this.tpResponse.Size = new System.Drawing.Size(694, 489);
            this.tpResponse.TabIndex = 2;
            this.tpResponse.Text = "Response";
            // 
            // pnlStep
            //
            this.pnlStep.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlStep.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlStep.BorderRadius = 8;
            this.pnlStep.Controls.Add(this.taskListCtr);
            this.pnlStep.Controls.Add(this.btnSettings);
            this.pnlStep.Controls.Add(this.btnInterrupt);
            this.pnlStep.Controls.Add(this.lblElSubmission);
            this.pnlStep.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlStep.Location = new System.Drawing.Point(0, 0);
            this.pnlStep.Margin = new System.Windows.Forms.Padding(2);
            this.pnlStep.Name = "pnlStep";
            this.pnlStep.Size = new System.Drawing.Size(184, 545);
            this.pnlStep.TabIndex = 1;
            //
            // taskListCtr
            //
            this.taskListCtr.BackColor = System.Drawing.Color.Transparent;
            this.taskListCtr.CurrentStepNumber = 0;
            this.taskListCtr.Location = new System.Drawing.Point(3, 116);
            this.taskListCtr.Margin = new System.Windows.Forms.Padding(4);
            this.taskListCtr.Name = "taskListCtr";
            this.taskListCtr.Size = new System.Drawing.Size(178, 123);
            this.taskListCtr.Steps.Add("Stažení zpráv");
            this.taskListCtr.Steps.Add("Nové certifikáty");
            this.taskListCtr.Steps.Add("Odeslání požadavku");
            this.taskListCtr.Steps.Add("Zobrazení odpovědi");
            this.taskListCtr.TabIndex = 1;
            //
            // pnlMain
            //
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlMain.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlMain.Controls.Add(this.pnlRight);
            this.pnlMain.Controls.Add(this.pnlStep);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(862, 545);
            this.pnlMain.TabIndex = 1;
            //
            // pnlRight
            //
            this.pnlRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.pnlRight.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlRight.Controls.Add(this.tcContent);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRight.Location = new System.Drawing.Point(184, 0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(9);
            this.pnlRight.Size = new System.Drawing.Size(678, 545);
            this.pnlRight.TabIndex = 0;
            // 
            // CertUpdateWizzardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(862, 545);
            this.Margin = new System.Windows.Forms.Padding(3);
            this.MinimumSize = new System.Drawing.Size(866, 453);
            this.Name = "CertUpdateWizzardForm";
            this.Text = "eDávky - aktivace portálu VZP";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WizzardForm_KeyDown);
            this.pnlContainer.ResumeLayout(false);
            this.tpSending.ResumeLayout(false);
            this.tcContent.ResumeLayout(false);
            this.tpDownloadMessages.ResumeLayout(false);
            this.tpRequestView.ResumeLayout(false);
            this.tpResponse.ResumeLayout(false);
            this.pnlStep.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
