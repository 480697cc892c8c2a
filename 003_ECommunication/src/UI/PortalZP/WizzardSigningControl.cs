/*
 * Implements one step of a WinForms wizard: the user picks a signing certificate, reviews the
 * request and signs it with the sign-and-send button. Activate chooses the hash algorithm from OS
 * SHA-2 support and refreshes the warning panel. The button handler checks that at least one
 * submission flag is set, then runs SignDocument, which removes any old signature, asks for a
 * certificate if none is set, stops on a blocking expiry state and signs. If signing falls back to
 * SHA1, a suppressible dialog decides whether to move on or strip the signature again. Warnings
 * are grouped in the panel under the keys "OS_SHA256" and "CERTIFICATE", so each group can be
 * cleared separately.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VALVIVEX.Tools;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;

using ECommunication.PortalZP;

using valvivex.lib.Certificates;

namespace ECommunication.UI.PortalZP
{

internal class WizzardSigningControl : WizzardBaseContentControl
{
    #region Private members

    /// <summary>
    /// Once the user ticks the suppress box in the CNG dialog and answers Yes, later SHA1 fallbacks
    /// move straight on without asking. The host can read or preset it through
    /// SuppressCngProviderWarning.
    /// </summary>
    private bool _suppressCngProviderWarning;
    /// <summary>
    /// Only CertificateIsExpiredError blocks signing. NoCertificate and CertificateIsValid produce
    /// no message, and the other two states only warn.
    /// </summary>
    private enum ExpirationState { NoCertificate, CertificateIsValid, CertificateExpiresSoon, CertificateIsExpiredWarning, CertificateIsExpiredError, }
    /// <summary>
    /// Starts as SHA256, but Activate overwrites it on every activation according to OS support.
    /// </summary>
    private DigestAlgorithm _hashAlgorithm = DigestAlgorithm.SHA256;
    /// <summary>
    /// Set only around the Request.Sign call in SignDocument and reset in a finally block. While it
    /// is true, the click handlers, SelectCertificate and SignDocument return without doing
    /// anything.
    /// </summary>
    private bool _isSigning;

    private IContainer components;
    private RoundCornerPanel pnlMain;
    private RoundCornerPanel pnlStep;
    private RoundCornerPanel pnlRight;
    private Panel pnlButtons;
    private Label label1;
    private Button btnInterrupt;
    private Button btnBack;
    private Button btnSignAndSend;
    private CertificatePickerCtr certificateViewer;
    private HumanReadableRequestViewer requestViewer;
    private ContentHeaderControl pnlHeader;
    private RoundCornerPanel pnlAttachments;
    private Label label6;
    private Panel pnlCertificate;
    private CheckBox chbRemembercertificate;
    private Warnings pnlWarning;
    private Button btnSettings;
    private TaskListCtr taskListCtr;

    #endregion

    public WizzardSigningControl()
    {
        this.InitializeComponent();
    }

    #region Public properties

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string User
    {
        get { return pnlHeader.User; }
        // A null user is stored as an empty string. The two insurance company setters below pass
        // values through unchanged.
        set { pnlHeader.User = value ?? String.Empty; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string HealthCareProviderCode
    {
        get { return pnlHeader.HealthCareProviderCode; }
        set { pnlHeader.HealthCareProviderCode = value ?? String.Empty; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string HealthInsuranceCompanyCode
    {
        get { return pnlHeader.HealthInsuranceCompanyCode; }
        set { pnlHeader.HealthInsuranceCompanyCode = value; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string HealthInsuranceCompanyName
    {
        get { return pnlHeader.HealthInsuranceCompanyName; }
        set { pnlHeader.HealthInsuranceCompanyName = value; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PortalZpRequest Request
    {
        get { return requestViewer.Request; }
        set {
            // btnSignAndSend_Click and SignDocument dereference Request without a null check, so a
            // request must be assigned before the user can sign.
            requestViewer.Request = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public valvivex.lib.Certificates.ICertificateInfo Certificate
    {
        // SignDocument signs only when this value is a Certificate, and the expiry check reads it
        // as an ICertificate. Any other ICertificateInfo is treated as NoCertificate.
        get { return certificateViewer.Certificate; }
        set { certificateViewer.Certificate = value; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DigestAlgorithm HashAlgorithm
    {
        get { return _hashAlgorithm; }
        set { _hashAlgorithm = value; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool SuppressCngProviderWarning
    {
        get { return _suppressCngProviderWarning; }
        set { _suppressCngProviderWarning = value; }
    }

    public bool RememberCertificate
    {
        // The checkbox starts checked, as set in InitializeComponent. Nothing in this control acts
        // on the value; it is only exposed to the host.
        get { return this.chbRemembercertificate.Checked; }
    }

    public bool IsSigning
    {
        get { return _isSigning; }
    }

    #endregion

    #region Event handlers & processing

    protected override bool ProcessDialogKey(Keys keyData)
    {
        // Alt+comma and Alt+period act as the Back and Next buttons. PerformClick raises Click
        // only when the button can be selected, so with btnBack disabled the key is consumed but
        // has no effect.
        switch (keyData) {
        case Keys.Alt | Keys.Oemcomma:
            // Back (button)
            this.btnBack.PerformClick();
            return true;
        case Keys.Alt | Keys.OemPeriod:
            // Next (button)
            this.btnSignAndSend.PerformClick();
            return true;
        default:
            return base.ProcessDialogKey(keyData);
        }
    }

    public override void Activate()
    {
        // Clearing everything first keeps repeated activations from stacking duplicate OS or
        // certificate warnings.
        this.ClearAllWarnings();

        // Without SHA-2 support the step warns and falls back to SHA1. The "OS_SHA256" warning is
        // removed only by a later ClearAllWarnings.
        if (CryptoHelper.CurrentOsSupportsSha2()) {
            this.HashAlgorithm = DigestAlgorithm.SHA256;
        } else {
            this.AddWarning("OS_SHA256", ECommunication.Properties.Resources.CNG_OS_WARNING, HelpParams.CNG_OS_WARNING);
            this.HashAlgorithm = DigestAlgorithm.SHA1;
        }

        // Runs after the panel was cleared, so the certificate warning for the current certificate
        // is added again.
        this.CheckCertificateExpiration();
    }

    /// <summary>
    /// The validity window is checked before the soon-to-expire test. Example: with daysBefore =
    /// 14, a NotAfter 10 days ahead gives now+14 &gt; NotAfter, so the result is
    /// CertificateExpiresSoon. A NotAfter 20 days ahead gives CertificateIsValid. A daysBefore of
    /// zero or less turns the early warning off. Times are compared against local DateTime.Now.
    /// </summary>
    private static ExpirationState GetCertificateExpirationState(valvivex.lib.Certificates.ICertificate certificate)
    {
        if (certificate == null) {
            return ExpirationState.NoCertificate;
        }
        DateTime now = DateTime.Now;
        //
        if (now < certificate.NotBefore || now > certificate.NotAfter) {
            if (!Defaults.AllowExpiredClientCertificate) {
                return ExpirationState.CertificateIsExpiredError;
            } else {
                return ExpirationState.CertificateIsExpiredWarning;
            }
        }
        //
        int daysBefore = ApplicationSettings.CertificatesExpirationWarningDaysBefore;
        if (daysBefore > 0 && now + new TimeSpan(daysBefore, 0, 0, 0) > certificate.NotAfter) {
            return ExpirationState.CertificateExpiresSoon;
        }
        //
        return ExpirationState.CertificateIsValid;
    }

    /// <summary>
    /// Maps a state to a resource text and its help key. Both are null for NoCertificate and
    /// CertificateIsValid, and an undefined enum value throws InvalidEnumArgumentException.
    /// </summary>
    private static void GetCertificateExpirationMessage(ExpirationState state, out string message, out string helpParam)
    {
        switch (state) {
        case ExpirationState.NoCertificate:
        case ExpirationState.CertificateIsValid:
            message = null;
            helpParam = null;
            break;
        case ExpirationState.CertificateIsExpiredWarning:
            message = ECommunication.Properties.Resources.CERTIFICATE_IS_EXPIRED_WARNING;
            helpParam = HelpParams.CERTIFICATE_IS_EXPIRED_WARNING;
            break;
        case ExpirationState.CertificateIsExpiredError:
            message = ECommunication.Properties.Resources.CERTIFICATE_IS_EXPIRED_ERROR;
            helpParam = HelpParams.CERTIFICATE_IS_EXPIRED_ERROR;
            break;
        case ExpirationState.CertificateExpiresSoon:
            message = ECommunication.Properties.Resources.CERTIFICATE_WILL_EXPIRE_SOON_WARNING;
            helpParam = HelpParams.CERTIFICATE_WILL_EXPIRE_SOON_WARNING;
            break;
        default:
            throw new InvalidEnumArgumentException("state", (int)state, typeof(ExpirationState));
        }
    }

    private ExpirationState CheckCertificateExpiration()
    {
        // Removing the previous CERTIFICATE entries first keeps at most one certificate warning in
        // the panel.
        this.ClearWarningsOfType("CERTIFICATE");

        ExpirationState state = GetCertificateExpirationState(this.Certificate as valvivex.lib.Certificates.ICertificate);

        string message, helpParam;
        GetCertificateExpirationMessage(state, out message, out helpParam);
        if (message != null) {
            this.AddWarning("CERTIFICATE", message, helpParam);
        }

        return state;
    }

    private void ShowCertificateExpirationMessageBox(ExpirationState state)
    {
        string message, helpParam;
        GetCertificateExpirationMessage(state, out message, out helpParam);
        // States without a message show nothing. The blocking expired state gets the error icon
        // and title, and every other message gets the warning style.
        if (!String.IsNullOrEmpty(message)) {
            if (state == ExpirationState.CertificateIsExpiredError) {
                UIHelper.ShowMessageBox(this, 
                                        message, 
                                        ECommunication.Properties.Resources.ERROR,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error,
                                        MessageBoxDefaultButton.Button1,
                                        helpParam);
            } else {
                UIHelper.ShowMessageBox(this, 
                                        message, 
                                        ECommunication.Properties.Resources.WARNING, 
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1,
                                        helpParam);
            }
        }
    }

    private void ClearAllWarnings()
    {
        this.pnlWarning.ClearAllWarnings();
    }

    private void ClearWarningsOfType(string warningType)
    {
        // An empty key is rejected as well as null, both with ArgumentNullException.
        if (String.IsNullOrEmpty(warningType)) {
            throw new ArgumentNullException("warningType");
        }
        //
        this.pnlWarning.ClearWarningsOfType(warningType);
    }

    private void AddWarning(string warningType, string warningText, string warningHelpParam)
    {
        if (String.IsNullOrEmpty(warningType)) {
            throw new ArgumentNullException("warningType");
        }
        if (String.IsNullOrEmpty(warningText)) {
            throw new ArgumentNullException("warningText");
        }
        //
        this.pnlWarning.AddWarning(warningType, warningText, warningHelpParam);
    }

    private void btnInterrupt_Click(object sender, EventArgs e)
    {
        // Each button handler ignores clicks while a signature is being created.
        if (this.IsSigning) return;
        //
        this.OnInterrupt(EventArgs.Empty);
    }

    private void btnSettings_Click(object sender, EventArgs e)
    {
        if (this.IsSigning) return;
        //
        this.OnSettings(EventArgs.Empty);
    }

    private void btnSignAndSend_Click(object sender, EventArgs e)
    {
        if (this.IsSigning) return;
        //
        if (!this.requestViewer.SendKDavkaChecked && !this.requestViewer.SendFDavkaChecked)
        {
            VALVIVEX.Tools.UI.Common.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ECommunication.Properties.Resources.SUBMISSION_DOES_NOT_CONTAIN_KDAVKA_OR_FDAVKA);
            return;
        }

        // The flags are copied onto the request before SignDocument runs.
        Request.SendKDavka = this.requestViewer.SendKDavkaChecked;
        Request.SendFDavka = this.requestViewer.SendFDavkaChecked;

        // The catch below swallows every exception, so the cursor reset after it is always
        // reached.
        Cursor.Current = Cursors.WaitCursor;
        //
        try {
            // do sign
            bool hashAlgChanged;
            // SignDocument may return without signing, for example on a blocking expiry or a
            // cancelled certificate selection. That is why the result is checked through
            // Request.IsSigned.
            this.SignDocument(out hashAlgChanged);
            // display warnings
            if (this.Request.IsSigned) {
                // hashAlgChanged is true only when Sign downgraded the requested SHA-256 or
                // stronger digest to SHA1.
                if (hashAlgChanged && !this.SuppressCngProviderWarning) {
                    bool suppressChecked = false;
                    // Yes stores the suppress choice and advances the wizard. No removes the fresh
                    // signature so the user stays on this step with an unsigned request.
                    if (this.ShowCngProviderWarningMessageBox(ref suppressChecked) == DialogResult.Yes) {
                        this.SuppressCngProviderWarning = suppressChecked;
                        // raise data
                        this.OnNext(EventArgs.Empty);
                    } else {
                        // remove signature and stay here
                        this.Request.RemoveSignature();
                    }
                } else {
                    // raise data
                    this.OnNext(EventArgs.Empty);
                }
            }
        } catch (Exception ex) {
            // Any failure from signing or from the dialogs is shown to the user and not rethrown.
            VALVIVEX.Tools.UI.Common.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
        }
        //
        Cursor.Current = Cursors.Default;
    }

    private DialogResult ShowCngProviderWarningMessageBox(ref bool checkBoxChecked)
    {
        // The warning text and the continue question are separated by a blank line.
        // checkBoxChecked returns the state of the suppress box.
        return SuppressibleMessageBox.ShowModal(this,
                                                ECommunication.Properties.Resources.CNG_PROVIDER_WARNING + "\r\n\r\n" + ECommunication.Properties.Resources.CONTINUE_QUESTION,
                                                ECommunication.Properties.Resources.WARNING,
                                                null,
                                                SuppressibleMessageBoxButtons.YesNo,
                                                SuppressibleMessageBoxIcon.Warning,
                                                SuppressibleMessageBoxDefaultButton.Button1,
                                                HelpParams.CNG_PROVIDER_WARNING,
                                                ref checkBoxChecked);
    }

    private void SelectCertificate()
    {
        if (this.IsSigning) return;

        // A null result, meaning the selection was cancelled, leaves the current certificate
        // unchanged.
        CertificateHelper certHelper = new CertificateHelper();
        // select a new certificate
        Certificate cert = certHelper.SelectCertificateFromPersonalStore(this.Certificate, this.Handle);
        // if there is selected certificate we can try to sign the document ( certificate might be null when user canceled the selection )
        if (cert != null) {
            // update UI
            this.Certificate = cert;
        }
    }

    private void SignDocument(out bool hashAlgChanged)
    {
        // Cleared first so every early return reports "not changed".
        hashAlgChanged = false;

        if (this.IsSigning) return;

        // remove existing signature
        if (this.Request.IsSigned) {
            // Removed before anything else, so an aborted or failed attempt leaves the request
            // unsigned rather than carrying an old signature.
            this.Request.RemoveSignature();
        }

        Certificate certInfo = this.Certificate as Certificate;
        ExpirationState expirState = GetCertificateExpirationState(certInfo);

        // select a new certificate when missing
        if (certInfo == null) {
            // Only a certificate chosen here gets a message box for the soon-to-expire or
            // expired-warning states. A certificate that was already set has those shown in the
            // warning panel instead.
            this.SelectCertificate();
            certInfo = this.Certificate as Certificate;
            expirState = GetCertificateExpirationState(certInfo);
            if (expirState == ExpirationState.CertificateExpiresSoon || expirState == ExpirationState.CertificateIsExpiredWarning) {
                this.ShowCertificateExpirationMessageBox(expirState);
            }
        }

        // Je-li certifikát s příznakem "nedovol podpis při expirovaném certifikátu"
        if (expirState == ExpirationState.CertificateIsExpiredError) {
            // Shown for both the preset certificate and a freshly chosen one. Signing is abandoned
            // with hashAlgChanged still false.
            this.ShowCertificateExpirationMessageBox(expirState);
            return;
        }

        if (certInfo != null) {
            try {
                this._isSigning = true;
                // The digest is passed by reference because Sign may replace it with the algorithm
                // it actually used.
                DigestAlgorithm digest = this.HashAlgorithm;
                this.Request.Sign(certInfo.InnerCertificate, ref digest, true, this.Handle);
                // Example: HashAlgorithm SHA256 comes back from Sign as SHA1, so the caller is
                // told to show the CNG warning. The comparison relies on the enum ordering SHA1
                // below SHA256.
                if (digest == DigestAlgorithm.SHA1 && this.HashAlgorithm >= DigestAlgorithm.SHA256) {
                    hashAlgChanged = true;
                }
            } finally {
                // Resetting in finally keeps the control usable after Sign throws.
                this._isSigning = false;
            }
        }
    }

    private void CertificateViewer_CertificateChanged(object sender, EventArgs e)
    {
        // validate changed certificate
        this.CheckCertificateExpiration();
    }

    private void CertificateViewer_CertificateChanging(object sender, CertificateChangingEventArgs e)
    {
        // pass the event to the main window
        this.OnCertificateChanging(e);
    }

    #endregion

    #region Public events

    public event CertificateChangingEventHandler CertificateChanging;

    /// <summary>
    /// Raises CertificateChanging with this control as sender, and does nothing when there are no
    /// subscribers.
    /// </summary>
    protected virtual void OnCertificateChanging(CertificateChangingEventArgs e)
    {
        if (this.CertificateChanging != null) {
            this.CertificateChanging(this, e);
        }
    }

    #endregion

    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
        // Only the components container is disposed here. Child controls are disposed by the base
        // class through its Controls collection.
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: pnlMain holds the left step panel and the right content panel. Docked
    /// controls are arranged by their order in each Controls collection, so the Add order decides
    /// which Top, Bottom and Fill children claim space first.
    /// </summary>
    private void InitializeComponent()
    {
        this.pnlStep = new RoundCornerPanel();
        this.taskListCtr = new TaskListCtr();
        this.btnSettings = new Button();
        this.btnInterrupt = new Button();
        this.label1 = new Label();
        this.requestViewer = new HumanReadableRequestViewer();
        this.btnBack = new Button();
        this.btnSignAndSend = new Button();
        this.certificateViewer = new CertificatePickerCtr();
        this.pnlButtons = new Panel();
        this.pnlAttachments = new RoundCornerPanel();
        this.pnlWarning = new Warnings();
        this.pnlCertificate = new Panel();
        this.chbRemembercertificate = new CheckBox();
        this.label6 = new Label();
        this.pnlHeader = new ContentHeaderControl();
        this.pnlRight = new RoundCornerPanel();
        this.pnlMain = new RoundCornerPanel();
        this.pnlStep.SuspendLayout();
        this.pnlButtons.SuspendLayout();
        this.pnlAttachments.SuspendLayout();
        this.pnlCertificate.SuspendLayout();
        this.pnlRight.SuspendLayout();
        this.pnlMain.SuspendLayout();
        this.SuspendLayout();
        // 
        // pnlStep
        // 
        this.pnlStep.BackColor = Color.FromArgb(141, 197, 230);
        this.pnlStep.BorderColor = Color.FromArgb(141, 197, 230);
        this.pnlStep.BorderRadius = 8;
        this.pnlStep.Controls.Add(this.taskListCtr);
        this.pnlStep.Controls.Add(this.btnSettings);
        this.pnlStep.Controls.Add(this.btnInterrupt);
        this.pnlStep.Controls.Add(this.label1);
        this.pnlStep.Dock = DockStyle.Left;
        this.pnlStep.Location = new Point(0, 0);
        this.pnlStep.Margin = new Padding(2);
        this.pnlStep.Name = "pnlStep";
        this.pnlStep.Size = new Size(172, 438);
        this.pnlStep.TabIndex = 1;
        // 
        // taskListCtr
        // 
        this.taskListCtr.CurrentStepNumber = 0;
        this.taskListCtr.Location = new Point(5, 103);
        this.taskListCtr.Name = "taskListCtr";
        this.taskListCtr.Size = new Size(162, 94);
        this.taskListCtr.Steps.Add("Digitální podepsání");
        this.taskListCtr.Steps.Add("Odeslání");
        this.taskListCtr.Steps.Add("Certifikát protistrany");
        this.taskListCtr.Steps.Add("Ověření odpovědi");
        this.taskListCtr.TabIndex = 11;
        // 
        // btnSettings
        // 
        this.btnSettings.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.btnSettings.Location = new Point(13, 370);
        this.btnSettings.Margin = new Padding(2);
        this.btnSettings.Name = "btnSettings";
        this.btnSettings.Size = new Size(146, 27);
        this.btnSettings.TabIndex = 6;
        this.btnSettings.Text = "&Nastavení";
        this.btnSettings.UseVisualStyleBackColor = true;
        this.btnSettings.Click += new EventHandler(this.btnSettings_Click);
        // 
        // btnInterrupt
        // 
        this.btnInterrupt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.btnInterrupt.Location = new Point(13, 402);
        this.btnInterrupt.Margin = new Padding(2);
        this.btnInterrupt.Name = "btnInterrupt";
        this.btnInterrupt.Size = new Size(146, 27);
        this.btnInterrupt.TabIndex = 7;
        this.btnInterrupt.Text = "Pře&rušit";
        this.btnInterrupt.UseVisualStyleBackColor = true;
        this.btnInterrupt.Click += new EventHandler(this.btnInterrupt_Click);
        // 
        // label1
        // 
        this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        this.label1.ForeColor = Color.White;
        this.label1.Location = new Point(10, 9);
        this.label1.Margin = new Padding(2, 0, 2, 0);
        this.label1.Name = "label1";
        this.label1.Size = new Size(149, 70);
        this.label1.TabIndex = 0;
        this.label1.Text = "Elektronické podání vyúčtování";
        // 
        // requestViewer
        // 
        this.requestViewer.AutoScroll = true;
        this.requestViewer.BackColor = Color.FromArgb(237, 244, 255);
        this.requestViewer.Dock = DockStyle.Fill;
        this.requestViewer.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.requestViewer.Location = new Point(6, 130);
        this.requestViewer.Margin = new Padding(2);
        this.requestViewer.Name = "requestViewer";
        this.requestViewer.Size = new Size(449, 193);
        this.requestViewer.TabIndex = 2;
        // 
        // btnBack
        // 
        this.btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnBack.Enabled = false;
        this.btnBack.Location = new Point(185, 5);
        this.btnBack.Margin = new Padding(2);
        this.btnBack.Name = "btnBack";
        this.btnBack.Size = new Size(102, 27);
        this.btnBack.TabIndex = 1;
        this.btnBack.Text = "&< Zpět";
        this.btnBack.UseVisualStyleBackColor = true;
        // 
        // btnSignAndSend
        // 
        this.btnSignAndSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnSignAndSend.Location = new Point(291, 5);
        this.btnSignAndSend.Margin = new Padding(2);
        this.btnSignAndSend.Name = "btnSignAndSend";
        this.btnSignAndSend.Size = new Size(169, 27);
        this.btnSignAndSend.TabIndex = 0;
        this.btnSignAndSend.Text = "Podepsat a odeslat &>";
        this.btnSignAndSend.UseVisualStyleBackColor = true;
        this.btnSignAndSend.Click += new EventHandler(this.btnSignAndSend_Click);
        // 
        // certificateViewer
        // 
        this.certificateViewer.CertificatePurpose = "";
        this.certificateViewer.Dock = DockStyle.Top;
        this.certificateViewer.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.certificateViewer.Location = new Point(15, 5);
        this.certificateViewer.Margin = new Padding(2);
        this.certificateViewer.MinimumSize = new Size(400, 82);
        this.certificateViewer.Name = "certificateViewer";
        this.certificateViewer.Size = new Size(419, 82);
        this.certificateViewer.TabIndex = 0;
        this.certificateViewer.WarningValidation = CertificateValidationEnum.None;
        this.certificateViewer.CertificateChanging += new CertificateChangingEventHandler(this.CertificateViewer_CertificateChanging);
        this.certificateViewer.CertificateChanged += new EventHandler(this.CertificateViewer_CertificateChanged);
        // 
        // pnlButtons
        // 
        this.pnlButtons.Controls.Add(this.btnBack);
        this.pnlButtons.Controls.Add(this.btnSignAndSend);
        this.pnlButtons.Dock = DockStyle.Bottom;
        this.pnlButtons.Location = new Point(10, 397);
        this.pnlButtons.Margin = new Padding(2);
        this.pnlButtons.Name = "pnlButtons";
        this.pnlButtons.Size = new Size(461, 37);
        this.pnlButtons.TabIndex = 0;
        // 
        // pnlAttachments
        // 
        this.pnlAttachments.BackColor = Color.FromArgb(237, 244, 255);
        this.pnlAttachments.BorderColor = Color.FromArgb(141, 197, 230);
        this.pnlAttachments.BorderRadius = 8;
        this.pnlAttachments.Controls.Add(this.requestViewer);
        this.pnlAttachments.Controls.Add(this.pnlWarning);
        this.pnlAttachments.Controls.Add(this.pnlCertificate);
        this.pnlAttachments.Controls.Add(this.label6);
        this.pnlAttachments.Dock = DockStyle.Fill;
        this.pnlAttachments.Location = new Point(10, 68);
        this.pnlAttachments.Margin = new Padding(2);
        this.pnlAttachments.Name = "pnlAttachments";
        this.pnlAttachments.Padding = new Padding(6);
        this.pnlAttachments.Size = new Size(461, 329);
        this.pnlAttachments.TabIndex = 2;
        // 
        // pnlWarning
        // 
        this.pnlWarning.AutoSize = true;
        this.pnlWarning.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.pnlWarning.Dock = DockStyle.Bottom;
        this.pnlWarning.Location = new Point(6, 323);
        this.pnlWarning.Margin = new Padding(2, 2, 2, 2);
        this.pnlWarning.Name = "pnlWarning";
        this.pnlWarning.Size = new Size(449, 0);
        this.pnlWarning.TabIndex = 3;
        this.pnlWarning.TabStop = false;
        // 
        // pnlCertificate
        // 
        this.pnlCertificate.AutoSize = true;
        this.pnlCertificate.BackColor = Color.FromArgb(237, 244, 255);
        this.pnlCertificate.Controls.Add(this.chbRemembercertificate);
        this.pnlCertificate.Controls.Add(this.certificateViewer);
        this.pnlCertificate.Dock = DockStyle.Top;
        this.pnlCertificate.Location = new Point(6, 21);
        this.pnlCertificate.Margin = new Padding(2);
        this.pnlCertificate.Name = "pnlCertificate";
        this.pnlCertificate.Padding = new Padding(15, 5, 15, 0);
        this.pnlCertificate.Size = new Size(449, 109);
        this.pnlCertificate.TabIndex = 1;
        // 
        // chbRemembercertificate
        // 
        this.chbRemembercertificate.Checked = true;
        this.chbRemembercertificate.CheckState = CheckState.Checked;
        this.chbRemembercertificate.Dock = DockStyle.Top;
        this.chbRemembercertificate.Location = new Point(15, 87);
        this.chbRemembercertificate.Margin = new Padding(2);
        this.chbRemembercertificate.Name = "chbRemembercertificate";
        this.chbRemembercertificate.Padding = new Padding(10, 5, 0, 0);
        this.chbRemembercertificate.Size = new Size(419, 22);
        this.chbRemembercertificate.TabIndex = 2;
        this.chbRemembercertificate.Text = "Pamatovat";
        this.chbRemembercertificate.UseVisualStyleBackColor = true;
        // 
        // label6
        // 
        this.label6.BackColor = Color.FromArgb(237, 244, 255);
        this.label6.Dock = DockStyle.Top;
        this.label6.Font = new Font("Arial", 10.2F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
        this.label6.ForeColor = Color.FromArgb(0, 64, 160);
        this.label6.Location = new Point(6, 6);
        this.label6.Margin = new Padding(2, 0, 2, 0);
        this.label6.Name = "label6";
        this.label6.Padding = new Padding(8, 0, 0, 0);
        this.label6.Size = new Size(449, 15);
        this.label6.TabIndex = 0;
        this.label6.Text = "Certifikát k podpisu:";
        // 
        // pnlHeader
        // 
        this.pnlHeader.Dock = DockStyle.Top;
        this.pnlHeader.Location = new Point(10, 4);
        this.pnlHeader.Margin = new Padding(2, 2, 2, 2);
        this.pnlHeader.Name = "pnlHeader";
        this.pnlHeader.Size = new Size(461, 64);
        this.pnlHeader.TabIndex = 1;
        this.pnlHeader.TabStop = false;
        // 
        // pnlRight
        // 
        this.pnlRight.BackColor = Color.FromArgb(237, 244, 255);
        this.pnlRight.BorderColor = Color.FromArgb(141, 197, 230);
        this.pnlRight.BorderRadius = 8;
        this.pnlRight.Controls.Add(this.pnlAttachments);
        this.pnlRight.Controls.Add(this.pnlHeader);
        this.pnlRight.Controls.Add(this.pnlButtons);
        this.pnlRight.Dock = DockStyle.Fill;
        this.pnlRight.Location = new Point(172, 0);
        this.pnlRight.Margin = new Padding(2);
        this.pnlRight.Name = "pnlRight";
        this.pnlRight.Padding = new Padding(10, 4, 10, 4);
        this.pnlRight.Size = new Size(481, 438);
        this.pnlRight.TabIndex = 0;
        // 
        // pnlMain
        // 
        this.pnlMain.BackColor = Color.FromArgb(141, 197, 230);
        this.pnlMain.BorderColor = Color.FromArgb(141, 197, 230);
        this.pnlMain.BorderRadius = 8;
        this.pnlMain.Controls.Add(this.pnlRight);
        this.pnlMain.Controls.Add(this.pnlStep);
        this.pnlMain.Dock = DockStyle.Fill;
        this.pnlMain.Location = new Point(0, 0);
        this.pnlMain.Margin = new Padding(2);
        this.pnlMain.Name = "pnlMain";
        this.pnlMain.Size = new Size(653, 438);
        this.pnlMain.TabIndex = 0;
        // 
        // WizzardSigningControl
        // 
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.Controls.Add(this.pnlMain);
        this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        this.Margin = new Padding(0);
        this.Name = "WizzardSigningControl";
        this.Size = new Size(653, 438);
        this.pnlStep.ResumeLayout(false);
        this.pnlButtons.ResumeLayout(false);
        this.pnlAttachments.ResumeLayout(false);
        this.pnlAttachments.PerformLayout();
        this.pnlCertificate.ResumeLayout(false);
        this.pnlRight.ResumeLayout(false);
        this.pnlMain.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion
}
}
