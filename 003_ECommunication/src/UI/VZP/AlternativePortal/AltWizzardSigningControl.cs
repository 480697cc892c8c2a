/*
 * Shows one step of a wizard in which a prepared request is checked, signed with a certificate the
 * user picks, and then handed on. Activate resets the warning panel, chooses SHA-256 or falls back
 * to SHA-1 by OS support, and shows certificate-expiry warnings. Clicking sign and send copies the
 * two send flags onto Request and calls SignDocument, which may prompt for a certificate and
 * refuses expired ones. If signing fell back to SHA-1, a suppressible Yes/No box decides whether
 * to go on or drop the signature. The _isSigning flag makes the button handlers return early while
 * Request.Sign runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VALVIVEX.Tools;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI;
using VALVIVEX.Tools.UI.Common;
using valvivex.lib;
using valvivex.lib.Certificates;
using ECommunication.Properties;
using ECommunication.VZP.AlternativePortal;

namespace ECommunication.UI.VZP.AlternativePortal
{

    internal class AltWizzardSigningControl : WizzardBaseContentControl
    {
        /// <summary>
        /// Starts as SHA-256, but Activate overwrites it on every activation according to what the
        /// OS supports.
        /// </summary>
        private DigestAlgorithm _hashAlgorithm = DigestAlgorithm.SHA256;
        /// <summary>
        /// When true, the Yes/No prompt after a hash fallback is skipped; the prompt's own checkbox
        /// sets it, and only when the user answers Yes.
        /// </summary>
        private bool _suppressCngProviderWarning;

        /// <summary>
        /// Only NoCertificate and CertificateIsValid produce no message; CertificateIsExpiredError
        /// is the one state that stops signing and is shown with an error icon.
        /// </summary>
        private enum ExpirationState
        {
            NoCertificate,
            CertificateIsValid,
            CertificateExpiresSoon,
            CertificateIsExpiredWarning,
            CertificateIsExpiredError
        }

        public AltWizzardSigningControl()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string User
        {
            get { return pnlHeader.User; }
            // Null is stored as an empty string, while the two insurance-company setters below
            // pass values through unchanged.
            set { pnlHeader.User = (value ?? string.Empty); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HealthCareProviderCode
        {
            get { return pnlHeader.HealthCareProviderCode; }
            set { pnlHeader.HealthCareProviderCode = (value ?? string.Empty); }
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
        public ECommunication.VZP.AlternativePortal.Request Request
        {
            get { return requestViewer.Request; }
            set { requestViewer.Request = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SendFDavkaChecked
        {
            get { return requestViewer.SendFDavkaChecked; }
            set { requestViewer.SendFDavkaChecked = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SendKDavkaChecked
        {
            get { return requestViewer.SendKDavkaChecked; }
            set { requestViewer.SendKDavkaChecked = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public valvivex.lib.Certificates.ICertificateInfo Certificate
        {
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

        /// <summary>
        /// Read-only view of the checkbox, which InitializeComponent starts as checked.
        /// </summary>
        public bool RememberCertificate
        {
            get { return chbRemembercertificate.Checked; }
        }

        /// <summary>
        /// Set to true only around Request.Sign and reset in a finally block, so it clears even
        /// when signing throws.
        /// </summary>
        private bool _isSigning;

        public bool IsSigning
        {
            get { return _isSigning; }
        }

        /// <summary>
        /// Alt+comma and Alt+period act like the back and sign-and-send buttons through
        /// PerformClick; returning true marks the key handled, and every other key goes to the base
        /// class.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Alt | Keys.Oemcomma:
                    btnBack.PerformClick();
                    return true;

                case Keys.Alt | Keys.OemPeriod:
                    btnSignAndSend.PerformClick();
                    return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Clears every warning first, so warnings from an earlier visit never pile up, then adds
        /// the OS and certificate warnings again.
        /// </summary>
        public override void Activate()
        {
            ClearAllWarnings();


            if (CryptoHelper.CurrentOsSupportsSha2())
            {
                HashAlgorithm = DigestAlgorithm.SHA256;
            }
            else
            {
                // Adds a persistent "OS_SHA256" warning; CheckCertificateExpiration clears only
                // "CERTIFICATE" warnings, so this one survives certificate changes.
                AddWarning("OS_SHA256", Resources.CNG_OS_WARNING, HelpParams.CNG_OS_WARNING);
                HashAlgorithm = DigestAlgorithm.SHA1;
            }

            CheckCertificateExpiration();
        }

        /// <summary>
        /// A null certificate gives NoCertificate, and a time outside NotBefore..NotAfter,
        /// including a certificate that is not yet valid, gives CertificateIsExpiredError.
        /// Otherwise, with a warning setting of 30 days and NotAfter 10 days ahead, 10 days is less
        /// than 30 days, so the result is CertificateExpiresSoon. A setting of zero or below turns
        /// the soon-to-expire check off.
        /// </summary>
        private static ExpirationState GetCertificateExpirationState(valvivex.lib.Certificates.ICertificate certificate)
        {
            if (certificate == null)
                return ExpirationState.NoCertificate;

            var now = DateTime.Now;

            if (now < certificate.NotBefore || now > certificate.NotAfter)
                return ExpirationState.CertificateIsExpiredError;

            var warningDays = ApplicationSettings.CertificatesExpirationWarningDaysBefore;

            if (warningDays > 0)
            {
                var timeToExpiration = certificate.NotAfter - now;
                // The TimeSpan is built from days, hours, minutes and seconds, so warningDays
                // counts whole days.
                var warningTime = new TimeSpan(warningDays, 0, 0, 0);
                
                if (timeToExpiration < warningTime)
                    return ExpirationState.CertificateExpiresSoon;
            }
            
            return ExpirationState.CertificateIsValid;
        }

        /// <summary>
        /// Maps a state to a resource text and help key; both outputs are null for states that need
        /// no message, and a value outside the enum throws InvalidEnumArgumentException.
        /// </summary>
        private static void GetCertificateExpirationMessage(ExpirationState state, out string message, out string helpParam)
        {
            switch (state)
            {
                case ExpirationState.NoCertificate:
                case ExpirationState.CertificateIsValid:
                    message = null;
                    helpParam = null;
                    break;

                case ExpirationState.CertificateIsExpiredWarning:
                    message = Resources.CERTIFICATE_IS_EXPIRED_WARNING;
                    helpParam = HelpParams.CERTIFICATE_IS_EXPIRED_WARNING;
                    break;

                case ExpirationState.CertificateIsExpiredError:
                    message = Resources.CERTIFICATE_IS_EXPIRED_ERROR;
                    helpParam = HelpParams.CERTIFICATE_IS_EXPIRED_ERROR;
                    break;

                case ExpirationState.CertificateExpiresSoon:
                    message = Resources.CERTIFICATE_WILL_EXPIRE_SOON_WARNING;
                    helpParam = HelpParams.CERTIFICATE_WILL_EXPIRE_SOON_WARNING;
                    break;

                default:
                    throw new InvalidEnumArgumentException("state", (int) state, typeof (ExpirationState));
            }
        }

        /// <summary>
        /// Replaces only the "CERTIFICATE" warnings, so the panel shows at most one expiry message,
        /// and it always matches the current certificate.
        /// </summary>
        private ExpirationState CheckCertificateExpiration()
        {
            ClearWarningsOfType("CERTIFICATE");

            // The `as` cast turns a certificate that is only an ICertificateInfo into null, which
            // is reported as NoCertificate.
            var state = GetCertificateExpirationState(Certificate as valvivex.lib.Certificates.ICertificate);
            string message, helpParam;

            GetCertificateExpirationMessage(state, out message, out helpParam);
            
            if (message != null)
                AddWarning("CERTIFICATE", message, helpParam);

            return state;
        }

        private void ShowCertificateExpirationMessageBox(ExpirationState state)
        {
            string message, helpParam;

            GetCertificateExpirationMessage(state, out message, out helpParam);
            
            if (!string.IsNullOrEmpty(message))
            {
                // An expired or not-yet-valid certificate gets an error box; the soon-to-expire
                // and expired-warning states get a warning box.
                if (state == ExpirationState.CertificateIsExpiredError)
                    UIHelper.ShowMessageBox(this, message, Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, helpParam);
                else
                    UIHelper.ShowMessageBox(this, message, Resources.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, helpParam);
            }
        }

        private void ClearAllWarnings()
        {
            pnlWarning.ClearAllWarnings();
        }

        private void ClearWarningsOfType(string warningType)
        {
            // Empty strings are rejected too, not only null, because the panel groups warnings by
            // this type key.
            if (string.IsNullOrEmpty(warningType))
                throw new ArgumentNullException("warningType");

            pnlWarning.ClearWarningsOfType(warningType);
        }

        private void AddWarning(string warningType, string warningText, string warningHelpParam)
        {
            if (string.IsNullOrEmpty(warningType))
                throw new ArgumentNullException("warningType");
            // The help parameter may be null, but the type and the text must both be present.
            if (string.IsNullOrEmpty(warningText))
                throw new ArgumentNullException("warningText");

            pnlWarning.AddWarning(warningType, warningText, warningHelpParam);
        }

        private void btnInterrupt_Click(object sender, EventArgs e)
        {
            // Ignored while signing is running, just like the settings button and the certificate
            // picker.
            if (IsSigning) return;
            OnInterrupt(EventArgs.Empty);
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            if (IsSigning) return;
            OnSettings(EventArgs.Empty);
        }

        private void btnSignAndSend_Click(object sender, EventArgs e)
        {
            if (IsSigning) return; 
            
            // Refuses to sign a submission in which neither send flag is checked, and shows an
            // error without touching Request.
            if (!SendKDavkaChecked && !SendFDavkaChecked)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this,
                    Resources.SUBMISSION_DOES_NOT_CONTAIN_KDAVKA_OR_FDAVKA);

                return;
            }

            // The checkbox state is copied onto Request before SignDocument runs.
            Request.SendKDavka = SendKDavkaChecked;
            Request.SendFDavka = SendFDavkaChecked;
            // The wait cursor is reset at the end of the method, whether signing succeeded,
            // returned early or threw an exception that was caught below.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                bool hashAlgChanged;

                SignDocument(out hashAlgChanged);

                // When no signature was made, for example because certificate selection was
                // cancelled or the certificate was expired, the wizard stays on this step.
                if (Request.IsSigned)
                {
                    if (hashAlgChanged && !SuppressCngProviderWarning)
                    {
                        var checkBoxChecked = false;

                        // The "don't show again" choice is saved only when the user answers Yes;
                        // answering No discards it.
                        if (ShowCngProviderWarningMessageBox(ref checkBoxChecked) == DialogResult.Yes)
                        {
                            SuppressCngProviderWarning = checkBoxChecked;
                            OnNext(EventArgs.Empty);
                        }
                        else
                        {
                            // Answering No removes the SHA-1 signature, so the next click signs
                            // the request again from scratch.
                            Request.RemoveSignature();
                        }
                    }
                    else
                    {
                        OnNext(EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure from signing or from the next-step handlers is shown to the user and
                // does not leave this method.
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }

            Cursor.Current = Cursors.Default;
        }

        private DialogResult ShowCngProviderWarningMessageBox(ref bool checkBoxChecked)
        {
            return SuppressibleMessageBox.ShowModal(this, Resources.CNG_PROVIDER_WARNING + "\r\n\r\n" + Resources.CONTINUE_QUESTION,
                Resources.WARNING, null, SuppressibleMessageBoxButtons.YesNo, SuppressibleMessageBoxIcon.Warning,
                SuppressibleMessageBoxDefaultButton.Button1, HelpParams.CNG_PROVIDER_WARNING, ref checkBoxChecked);
        }

        private void SelectCertificate()
        {
            if (IsSigning) return;
            var helper = new CertificateHelper();
            // The current certificate is passed as the preselected one, with this control's window
            // handle as the dialog owner; a null result, such as a cancelled dialog, keeps the
            // current certificate.
            var selectedCert = helper.SelectCertificateFromPersonalStore(Certificate, Handle);

            if (selectedCert != null)
                Certificate = selectedCert;
        }

        private void SignDocument(out bool hashAlgChanged)
        {
            // Set before the early return, because out parameters must be assigned on every path.
            hashAlgChanged = false;

            if (IsSigning) return;

            // A signature left over from an earlier attempt is removed first, so a failure later
            // in this method leaves the request unsigned rather than signed the old way.
            if (Request.IsSigned)
                Request.RemoveSignature();

            // Only the concrete Certificate type can be signed with, because its InnerCertificate
            // is what Request.Sign needs; any other value is handled as a missing certificate.
            var cert = Certificate as VALVIVEX.Tools.Certificates.Certificate;
            var exp_state = GetCertificateExpirationState(cert);

            if (cert == null)
            {
                SelectCertificate();
                cert = Certificate as VALVIVEX.Tools.Certificates.Certificate;
                exp_state = GetCertificateExpirationState(cert);

                // A message box for soon-to-expire certificates is shown only for a certificate
                // picked just now; a preselected certificate already has its warning in the panel.
                if (exp_state == ExpirationState.CertificateExpiresSoon ||
                    exp_state == ExpirationState.CertificateIsExpiredWarning)
                    ShowCertificateExpirationMessageBox(exp_state);
            }

            // An expired or not-yet-valid certificate is reported and blocks signing, whether it
            // was preselected or just picked.
            if (exp_state == ExpirationState.CertificateIsExpiredError)
            {
                ShowCertificateExpirationMessageBox(exp_state);
                return;
            }

            // Still null when the user cancelled the selection dialog; the method then returns
            // with no signature and hashAlgChanged false.
            if (cert != null)
            {
                try
                {
                    _isSigning = true;
                    // A local copy is passed by ref, because Request.Sign may lower it; the
                    // HashAlgorithm property keeps the value that was asked for.
                    var alg = HashAlgorithm;

                    Request.Sign(cert.InnerCertificate, ref alg, true, Handle);

                    // Reports a fallback only when SHA-256 or a later enum member was asked for
                    // and SHA-1 was used; this depends on the declaration order of
                    // DigestAlgorithm.
                    if (alg == DigestAlgorithm.SHA1 && HashAlgorithm >= DigestAlgorithm.SHA256)
                        hashAlgChanged = true;
                }
                finally
                {
                    _isSigning = false;
                }
            }
        }

        /// <summary>
        /// Any certificate change, such as picking a new one in the viewer, runs the expiry check
        /// again and refreshes the warning panel.
        /// </summary>
        private void CertificateViewer_CertificateChanged(object sender, EventArgs e)
        {
            CheckCertificateExpiration();
        }

        /// <summary>
        /// Passes on the viewer's CertificateChanging event with the same arguments, so the owner
        /// of this control can react before the certificate changes.
        /// </summary>
        public event CertificateChangingEventHandler CertificateChanging;

        protected virtual void OnCertificateChanging(CertificateChangingEventArgs e)
        {
            if (CertificateChanging != null)
                CertificateChanging(this, e);
        }

        private void CertificateViewer_CertificateChanging(object sender, CertificateChangingEventArgs e)
        {
            OnCertificateChanging(e);
        }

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

        /// <summary>
        /// Disposes the components container when it exists, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout with layout suspended: a left panel with the title, the step list and
        /// the settings and cancel buttons, and a right panel with the header, the certificate
        /// picker, the warnings, the request viewer and the button bar. The back button starts
        /// disabled, and the certificate viewer's change events are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            var borderColor = Color.FromArgb(141, 197, 230);
            var contentColor = Color.FromArgb(237, 244, 255);

            pnlStep = new RoundCornerPanel();
            taskListCtr = new TaskListCtr();
            btnSettings = new Button();
            btnInterrupt = new Button();
            label1 = new Label();
            requestViewer = new HumanReadableRequestViewer();
            btnBack = new Button();
            btnSignAndSend = new Button();
            certificateViewer = new CertificatePickerCtr();
            pnlButtons = new Panel();
            pnlAttachments = new RoundCornerPanel();
            pnlWarning = new Warnings();
            pnlCertificate = new Panel();
            chbRemembercertificate = new CheckBox();
            label6 = new Label();
            pnlHeader = new ContentHeaderControl();
            pnlRight = new RoundCornerPanel();
            pnlMain = new RoundCornerPanel();
            pnlStep.SuspendLayout();
            pnlButtons.SuspendLayout();
            pnlAttachments.SuspendLayout();
            pnlCertificate.SuspendLayout();
            pnlRight.SuspendLayout();
            pnlMain.SuspendLayout();
            SuspendLayout();

            // pnlStep
            pnlStep.BackColor = borderColor;
            pnlStep.BorderColor = borderColor;
            pnlStep.BorderRadius = 8;
            pnlStep.Controls.Add(taskListCtr);
            pnlStep.Controls.Add(btnSettings);
            pnlStep.Controls.Add(btnInterrupt);
            pnlStep.Controls.Add(label1);
            pnlStep.Dock = DockStyle.Left;
            pnlStep.Location = new Point(0, 0);
            pnlStep.Margin = new Padding(2);
            pnlStep.Name = "pnlStep";
            pnlStep.Size = new Size(172, 438);
            pnlStep.TabIndex = 1;

            // taskListCtr
            taskListCtr.CurrentStepNumber = 0;
            taskListCtr.Location = new Point(5, 103);
            taskListCtr.Name = "taskListCtr";
            taskListCtr.Size = new Size(162, 94);
            taskListCtr.Steps.Add("Digitální podepsání");
            taskListCtr.Steps.Add("Odeslání");
            taskListCtr.Steps.Add("Ověření odpovědi");
            taskListCtr.TabIndex = 11;

            // btnSettings
            btnSettings.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btnSettings.Location = new Point(13, 370);
            btnSettings.Margin = new Padding(2);
            btnSettings.Name = "btnSettings";
            btnSettings.Size = new Size(146, 27);
            btnSettings.TabIndex = 6;
            btnSettings.Text = "&Nastavení";
            btnSettings.UseVisualStyleBackColor = true;
            btnSettings.Click += btnSettings_Click;

            // btnInterrupt
            btnInterrupt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btnInterrupt.Location = new Point(13, 402);
            btnInterrupt.Margin = new Padding(2);
            btnInterrupt.Name = "btnInterrupt";
            btnInterrupt.Size = new Size(146, 27);
            btnInterrupt.TabIndex = 7;
            btnInterrupt.Text = "Pře&rušit";
            btnInterrupt.UseVisualStyleBackColor = true;
            btnInterrupt.Click += btnInterrupt_Click;

            // label1
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            label1.ForeColor = Color.White;
            label1.Location = new Point(10, 9);
            label1.Margin = new Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new Size(149, 70);
            label1.TabIndex = 0;
            label1.Text = "Elektronické podání vyúčtování";

            // requestViewer
            requestViewer.AutoScroll = true;
            requestViewer.BackColor = contentColor;
            requestViewer.Dock = DockStyle.Fill;
            requestViewer.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            requestViewer.Location = new Point(10, 130);
            requestViewer.Margin = new Padding(2);
            requestViewer.Name = "requestViewer";
            requestViewer.Size = new Size(450, 193);
            requestViewer.TabIndex = 2;

            // btnBack
            btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnBack.Enabled = false;
            btnBack.Location = new Point(187, 5);
            btnBack.Margin = new Padding(2);
            btnBack.Name = "btnBack";
            btnBack.Size = new Size(102, 27);
            btnBack.TabIndex = 1;
            btnBack.Text = "&< Zpět";
            btnBack.UseVisualStyleBackColor = true;

            // btnSignAndSend
            btnSignAndSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSignAndSend.Location = new Point(294, 5);
            btnSignAndSend.Margin = new Padding(2);
            btnSignAndSend.Name = "btnSignAndSend";
            btnSignAndSend.Size = new Size(169, 27);
            btnSignAndSend.TabIndex = 0;
            btnSignAndSend.Text = "Podepsat a odeslat &>";
            btnSignAndSend.UseVisualStyleBackColor = true;
            btnSignAndSend.Click += btnSignAndSend_Click;

            // certificateViewer
            certificateViewer.CertificatePurpose = "";
            certificateViewer.Dock = DockStyle.Top;
            certificateViewer.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            certificateViewer.Location = new Point(5, 5);
            certificateViewer.Margin = new Padding(2);
            certificateViewer.MinimumSize = new Size(400, 82);
            certificateViewer.Name = "certificateViewer";
            certificateViewer.Size = new Size(440, 82);
            certificateViewer.TabIndex = 0;
            certificateViewer.WarningValidation = CertificateValidationEnum.ALL;
            certificateViewer.CertificateChanging += CertificateViewer_CertificateChanging;
            certificateViewer.CertificateChanged += CertificateViewer_CertificateChanged;

            // pnlButtons
            pnlButtons.Controls.Add(btnBack);
            pnlButtons.Controls.Add(btnSignAndSend);
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Location = new Point(7, 397);
            pnlButtons.Margin = new Padding(2);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(470, 37);
            pnlButtons.TabIndex = 0;

            // pnlAttachments
            pnlAttachments.BackColor = contentColor;
            pnlAttachments.BorderColor = borderColor;
            pnlAttachments.BorderRadius = 8;
            pnlAttachments.Controls.Add(requestViewer);
            pnlAttachments.Controls.Add(pnlWarning);
            pnlAttachments.Controls.Add(pnlCertificate);
            pnlAttachments.Controls.Add(label6);
            pnlAttachments.Dock = DockStyle.Fill;
            pnlAttachments.Location = new Point(7, 68);
            pnlAttachments.Margin = new Padding(2);
            pnlAttachments.Name = "pnlAttachments";
            pnlAttachments.Padding = new Padding(10, 6, 10, 6);
            pnlAttachments.Size = new Size(470, 329);
            pnlAttachments.TabIndex = 2;

            // pnlWarning
            pnlWarning.AutoSize = true;
            pnlWarning.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pnlWarning.Dock = DockStyle.Bottom;
            pnlWarning.Location = new Point(10, 323);
            pnlWarning.Margin = new Padding(2);
            pnlWarning.Name = "pnlWarning";
            pnlWarning.Size = new Size(450, 0);
            pnlWarning.TabIndex = 3;
            pnlWarning.TabStop = false;

            // pnlCertificate
            pnlCertificate.AutoSize = true;
            pnlCertificate.BackColor = contentColor;
            pnlCertificate.Controls.Add(chbRemembercertificate);
            pnlCertificate.Controls.Add(certificateViewer);
            pnlCertificate.Dock = DockStyle.Top;
            pnlCertificate.Location = new Point(10, 21);
            pnlCertificate.Margin = new Padding(2);
            pnlCertificate.Name = "pnlCertificate";
            pnlCertificate.Padding = new Padding(5, 5, 5, 0);
            pnlCertificate.Size = new Size(450, 109);
            pnlCertificate.TabIndex = 1;

            // chbRemembercertificate
            chbRemembercertificate.Checked = true;
            chbRemembercertificate.CheckState = CheckState.Checked;
            chbRemembercertificate.Dock = DockStyle.Top;
            chbRemembercertificate.Location = new Point(5, 87);
            chbRemembercertificate.Margin = new Padding(2);
            chbRemembercertificate.Name = "chbRemembercertificate";
            chbRemembercertificate.Padding = new Padding(10, 5, 0, 0);
            chbRemembercertificate.Size = new Size(440, 22);
            chbRemembercertificate.TabIndex = 2;
            chbRemembercertificate.Text = "Pamatovat";
            chbRemembercertificate.UseVisualStyleBackColor = true;

            // label6
            label6.BackColor = contentColor;
            label6.Dock = DockStyle.Top;
            label6.Font = new Font("Arial", 10.2F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            label6.ForeColor = Color.FromArgb(0, 64, 160);
            label6.Location = new Point(10, 6);
            label6.Margin = new Padding(2, 0, 2, 0);
            label6.Name = "label6";
            label6.Padding = new Padding(8, 0, 0, 0);
            label6.Size = new Size(450, 15);
            label6.TabIndex = 0;
            label6.Text = "Podpisový komerční certifikát";

            // pnlHeader
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Location = new Point(7, 4);
            pnlHeader.Margin = new Padding(2, 2, 2, 2);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(470, 64);
            pnlHeader.TabIndex = 1;
            pnlHeader.TabStop = false;

            // pnlRight
            pnlRight.BackColor = contentColor;
            pnlRight.BorderColor = borderColor;
            pnlRight.BorderRadius = 8;
            pnlRight.Controls.Add(pnlAttachments);
            pnlRight.Controls.Add(pnlHeader);
            pnlRight.Controls.Add(pnlButtons);
            pnlRight.Dock = DockStyle.Fill;
            pnlRight.Location = new Point(172, 0);
            pnlRight.Margin = new Padding(2);
            pnlRight.Name = "pnlRight";
            pnlRight.Padding = new Padding(7, 4, 7, 4);
            pnlRight.Size = new Size(484, 438);
            pnlRight.TabIndex = 0;

            // pnlMain
            pnlMain.BackColor = borderColor;
            pnlMain.BorderColor = borderColor;
            pnlMain.BorderRadius = 8;
            pnlMain.Controls.Add(pnlRight);
            pnlMain.Controls.Add(pnlStep);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Location = new Point(0, 0);
            pnlMain.Margin = new Padding(2);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(656, 438);
            pnlMain.TabIndex = 0;

            // AltWizzardSigningControl
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(pnlMain);
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            Margin = new Padding(0);
            Name = "AltWizzardSigningControl";
            Size = new Size(656, 438);
            pnlStep.ResumeLayout(false);
            pnlButtons.ResumeLayout(false);
            pnlAttachments.ResumeLayout(false);
            pnlAttachments.PerformLayout();
            pnlCertificate.ResumeLayout(false);
            pnlRight.ResumeLayout(false);
            pnlMain.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
