/*
 * Builds a user control for choosing two certificates (cpPodpisovy for signing, cpPristupovy for
 * authentication), entering a user ID, setting a remember flag and opening an advanced dialog. Its
 * public properties mostly read and write these child controls directly, so the control itself
 * holds little state. CertificateChanged from each picker is re-raised as
 * SigningCertificateChanged or AuthenticationCertificateChanged. The constructor runs
 * InitializeComponent before reading the pickers' purpose texts, and those texts become the
 * defaults that the designer's ShouldSerialize/Reset methods compare against. SecurityProtocol is
 * separate state, changed only by callers or by the advanced dialog.
 */
using VALVIVEX.Tools;
using VALVIVEX.Tools.UI.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using valvivex.lib.Certificates;
using System.Net;

namespace ECommunication.UI.VZP
{
    internal class PortalVZPCertificatesPickerCtr : UserControl
    {
        #region Private members

        /// <summary>
        /// Backs ButtonAdvancedVisible; the constructor sets it to false, so the button starts
        /// hidden unless a host sets it to true.
        /// </summary>
        private bool _buttonAdvancedVisible;
        /// <summary>
        /// Purpose text that InitializeComponent gave cpPristupovy, captured in the constructor as
        /// the baseline for designer serialization and reset.
        /// </summary>
        private string _defaultAuthenticationCertificatePurpose;
        private string _defaultSigningCertificatePurpose;
        /// <summary>
        /// These flags are stored apart from the children because a child's Visible getter reports
        /// false while any parent is hidden, so the getters return the value that was set rather
        /// than the current on-screen state.
        /// </summary>
        private bool _signingCertificateVisible = true;
        private bool _accessCertificateVisible = true;
        private bool _userIDVisible = true;
        private bool _rememberCertificateVisible = true;

        #endregion

        public PortalVZPCertificatesPickerCtr()
        {
            // Must run first: every property setter below touches child controls that exist only
            // after this call.
            InitializeComponent();
            // Going through the property also makes txtUID span two columns, filling the cell of
            // the hidden button.
            this.ButtonAdvancedVisible = false;
            // Read after InitializeComponent so the stored defaults equal the purpose strings set
            // there.
            _defaultAuthenticationCertificatePurpose = this.AuthenticationCertificatePurpose;
            _defaultSigningCertificatePurpose = this.SigningCertificatePurpose;
        }

        #region Overrides/Events
        #region Designer props

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICertificateInfo AuthenticationCertificate
        {
            get { return cpPristupovy.Certificate; }
            set { cpPristupovy.Certificate = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICertificateInfo SigningCertificate
        {
            get { return cpPodpisovy.Certificate; }
            set { cpPodpisovy.Certificate = value; }
        }

        [DefaultValue(true)]
        public bool SigningCertificateVisible
        {
            get { return _signingCertificateVisible; }
            set
            {
                _signingCertificateVisible = value;
                cpPodpisovy.Visible = value;
            }
        }

        [DefaultValue(true)]
        public bool AccessCertificateVisible
        {
            get { return _accessCertificateVisible; }
            set
            {
                _accessCertificateVisible = value;
                cpPristupovy.Visible = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string UserID
        {
            get { return txtUID.Text; }
            set { txtUID.Text = value; }
        }

        /// <summary>
        /// Hides both the label and the text box; their table row stays in the layout.
        /// </summary>
        [DefaultValue(true)]
        public bool UserIDVisible
        {
            get { return _userIDVisible; }
            set
            {
                _userIDVisible = value;
                lblUID.Visible = value;
                txtUID.Visible = value;
            }
        }

        /// <summary>
        /// Not tied to any child control; btnAdvanced_Click edits it through the dialog.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SecurityProtocolType SecurityProtocol { get; set; }

        /// <summary>
        /// The default matches the Checked = true set in InitializeComponent, so the designer does
        /// not serialize the initial state.
        /// </summary>
        [DefaultValue(true)]
        public bool RememberCertificate
        {
            get { return chbRemembercertificate.Checked; }
            set { chbRemembercertificate.Checked = value; }
        }

        [DefaultValue(true)]
        public bool RememberCertificateVisible
        {
            get { return _rememberCertificateVisible; }
            set
            {
                _rememberCertificateVisible = value;
                chbRemembercertificate.Visible = value;
            }
        }

        [DefaultValue(false)]
        public bool ButtonAdvancedVisible
        {
            get { return this._buttonAdvancedVisible; }
            set
            {
                _buttonAdvancedVisible = value;
                btnAdvanced.Visible = value;
                // Example: true gives txtUID span 1 (column 1 only) next to the button in column
                // 2; false gives span 2, covering both columns.
                tableLayoutPanel1.SetColumnSpan(txtUID, value ? 1 : 2);
            }
        }

        public string AuthenticationCertificatePurpose
        {
            get { return cpPristupovy.CertificatePurpose; }
            set { cpPristupovy.CertificatePurpose = value; }
        }

        private bool ShouldSerializeAuthenticationCertificatePurpose()
        {
            //This method is called by the designer to know if the PropertyName property
            //  should be serialized; the PropertyName's default value is defined for the Control
            return (this.AuthenticationCertificatePurpose != _defaultAuthenticationCertificatePurpose);
        }

        /// <summary>
        /// The designer calls this for its Reset command; it restores the value captured in the
        /// constructor.
        /// </summary>
        private void ResetAuthenticationCertificatePurpose()
        {
            this.AuthenticationCertificatePurpose = _defaultAuthenticationCertificatePurpose;
        }

        public string SigningCertificatePurpose
        {
            get { return cpPodpisovy.CertificatePurpose; }
            set { cpPodpisovy.CertificatePurpose = value; }
        }

        private bool ShouldSerializeSigningCertificatePurpose()
        {
            //This method is called by the designer to know if the PropertyName property
            //  should be serialized; the PropertyName's default value is defined for the Control
            return (this.SigningCertificatePurpose != _defaultSigningCertificatePurpose);
        }

        private void ResetSigningCertificatePurpose()
        {
            this.SigningCertificatePurpose = _defaultSigningCertificatePurpose;
        }

        #endregion
        #region Designer events

        public event EventHandler SigningCertificateChanged;

        protected virtual void OnSigningCertificateChanged(EventArgs e)
        {
            // Raises only when a handler is attached; the child's EventArgs are passed through
            // unchanged.
            if (this.SigningCertificateChanged != null)
                this.SigningCertificateChanged(this, e);
        }

        public event EventHandler AuthenticationCertificateChanged;

        protected virtual void OnAuthenticationCertificateChanged(EventArgs e)
        {
            if (this.AuthenticationCertificateChanged != null)
                this.AuthenticationCertificateChanged(this, e);
        }

        #endregion
        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// The mode is assigned before ValidateCertificate runs, so the certificate already in the
        /// picker is checked again under the new mode.
        /// </summary>
        public void SetCertificateValidationForSigningCertificate(CertificateValidationEnum warningValidation)
        {
            cpPodpisovy.WarningValidation = warningValidation;
            cpPodpisovy.ValidateCertificate();
        }

        public void SetCertificateValidationForAccessCertificate(CertificateValidationEnum warningValidation)
        {
            cpPristupovy.WarningValidation = warningValidation;
            cpPristupovy.ValidateCertificate();
        }

        #region Certificates

        /// <summary>
        /// Delegates to the picker; any certificate change it causes comes back through
        /// cpPodpisovy_CertificateChanged as SigningCertificateChanged.
        /// </summary>
        public void SelectSigningCertificate()
        {
            cpPodpisovy.SelectCertificate();
        }

        public void SelectAuthenticationCertificate()
        {
            cpPristupovy.SelectCertificate();
        }

        #endregion

        #endregion

        #region Private methods

        private void cpPodpisovy_CertificateChanged(object sender, EventArgs e)
        {
            this.OnSigningCertificateChanged(e);
        }

        private void cpPristupovy_CertificateChanged(object sender, EventArgs e)
        {
            this.OnAuthenticationCertificateChanged(e);
        }

        /// <summary>
        /// Opens the advanced dialog under a wait cursor and writes the protocol back only on OK,
        /// so Cancel leaves SecurityProtocol unchanged. Errors go to ShowError, and the cursor
        /// reset follows the try/catch so it also runs after a handled error.
        /// </summary>
        private void btnAdvanced_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Copied to a local because a property cannot be passed by ref.
                SecurityProtocolType securityProtocol = SecurityProtocol;
                if (PortalVZPAdvancedConfigurationFrm.ShowDialog(this, ref securityProtocol) == DialogResult.OK)
                {
                    SecurityProtocol = securityProtocol;
                }
            }
            catch (Exception ex)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region Component Designer generated code

        private IContainer components = null;
        private CertificatePickerCtr cpPodpisovy;
        private CertificatePickerCtr cpPristupovy;
        private CheckBox chbRemembercertificate;
        private TextBox txtUID;
        private Label lblUID;
        private TableLayoutPanel tableLayoutPanel1;
        private Button btnAdvanced;

        /// <summary>
        /// Table layout: row 0 holds cpPodpisovy, row 1 cpPristupovy, row 2 the label, text box and
        /// button in columns 0 to 2, and row 3 the check box. The pickers and the check box span
        /// all three columns, and only the middle column stretches at 100 percent. Both pickers
        /// start with ExpirationAndTest validation.
        /// </summary>
        private void InitializeComponent()
        {
            this.chbRemembercertificate = new CheckBox();
            this.txtUID = new TextBox();
            this.lblUID = new Label();
            this.cpPristupovy = new CertificatePickerCtr();
            this.cpPodpisovy = new CertificatePickerCtr();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.btnAdvanced = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chbRemembercertificate
            // 
            this.chbRemembercertificate.AutoSize = true;
            this.chbRemembercertificate.Checked = true;
            this.chbRemembercertificate.CheckState = CheckState.Checked;
            this.tableLayoutPanel1.SetColumnSpan(this.chbRemembercertificate, 3);
            this.chbRemembercertificate.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.chbRemembercertificate.ForeColor = Color.FromArgb(0, 64, 160);
            this.chbRemembercertificate.Location = new Point(0, 244);
            this.chbRemembercertificate.Margin = new Padding(0, 2, 2, 2);
            this.chbRemembercertificate.Name = "chbRemembercertificate";
            this.chbRemembercertificate.Padding = new Padding(4, 0, 0, 0);
            this.chbRemembercertificate.Size = new Size(81, 17);
            this.chbRemembercertificate.TabIndex = 5;
            this.chbRemembercertificate.Text = "Pamatovat";
            this.chbRemembercertificate.UseVisualStyleBackColor = true;
            // 
            // txtUID
            // 
            this.txtUID.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtUID.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.txtUID.Location = new Point(158, 216);
            this.txtUID.Margin = new Padding(0, 0, 3, 0);
            this.txtUID.Name = "txtUID";
            this.txtUID.Size = new Size(142, 23);
            this.txtUID.TabIndex = 3;
            // 
            // lblUID
            // 
            this.lblUID.Anchor = AnchorStyles.Left;
            this.lblUID.AutoSize = true;
            this.lblUID.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lblUID.ForeColor = Color.FromArgb(0, 64, 160);
            this.lblUID.Location = new Point(0, 221);
            this.lblUID.Margin = new Padding(0);
            this.lblUID.Name = "lblUID";
            this.lblUID.Size = new Size(158, 13);
            this.lblUID.TabIndex = 2;
            this.lblUID.Text = "UID pro přístup ke službě:";
            // 
            // cpPristupovy
            // 
            this.cpPristupovy.CertificatePurpose = "Přístupový komerční certifikát";
            this.tableLayoutPanel1.SetColumnSpan(this.cpPristupovy, 3);
            this.cpPristupovy.Dock = DockStyle.Top;
            this.cpPristupovy.Location = new Point(0, 111);
            this.cpPristupovy.Margin = new Padding(0, 3, 0, 3);
            this.cpPristupovy.MinimumSize = new Size(188, 100);
            this.cpPristupovy.Name = "cpPristupovy";
            this.cpPristupovy.Size = new Size(384, 100);
            this.cpPristupovy.TabIndex = 1;
            this.cpPristupovy.WarningValidation = CertificateValidationEnum.ExpirationAndTest;
            this.cpPristupovy.CertificateChanged += new EventHandler(this.cpPristupovy_CertificateChanged);
            // 
            // cpPodpisovy
            // 
            this.cpPodpisovy.CertificatePurpose = "Podpisový komerční certifikát";
            this.tableLayoutPanel1.SetColumnSpan(this.cpPodpisovy, 3);
            this.cpPodpisovy.Dock = DockStyle.Top;
            this.cpPodpisovy.Location = new Point(0, 3);
            this.cpPodpisovy.Margin = new Padding(0, 3, 0, 5);
            this.cpPodpisovy.MinimumSize = new Size(188, 100);
            this.cpPodpisovy.Name = "cpPodpisovy";
            this.cpPodpisovy.Size = new Size(384, 100);
            this.cpPodpisovy.TabIndex = 0;
            this.cpPodpisovy.WarningValidation = CertificateValidationEnum.ExpirationAndTest;
            this.cpPodpisovy.CertificateChanged += new EventHandler(this.cpPodpisovy_CertificateChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.txtUID, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.cpPodpisovy, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cpPristupovy, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.chbRemembercertificate, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblUID, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnAdvanced, 2, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Top;
            this.tableLayoutPanel1.Location = new Point(8, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(384, 263);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnAdvanced
            // 
            this.btnAdvanced.Location = new Point(306, 214);
            this.btnAdvanced.Margin = new Padding(3, 0, 3, 0);
            this.btnAdvanced.Name = "btnAdvanced";
            this.btnAdvanced.Size = new Size(75, 28);
            this.btnAdvanced.TabIndex = 4;
            this.btnAdvanced.Text = "Pokročilé...";
            this.btnAdvanced.UseVisualStyleBackColor = true;
            this.btnAdvanced.Visible = false;
            this.btnAdvanced.Click += new EventHandler(this.btnAdvanced_Click);
            // 
            // PortalVZPCertificatesPickerCtr
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = Color.FromArgb(237, 244, 255);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new Padding(2);
            this.Name = "PortalVZPCertificatesPickerCtr";
            this.Padding = new Padding(8, 5, 8, 4);
            this.Size = new Size(400, 279);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
