/*
 * A modal dialog for editing a server's request timeout, cache expiration and its unit, and
 * allowed security protocols. ShowDialog gives the form a clone of the caller's settings through
 * serverSettingsCmp, whose properties are data-bound to the timeout, expiration and unit controls.
 * AfterLoad keeps a second clone as a baseline, and RefreshData maps the protocol flags onto the
 * radio buttons and check boxes. On closing, UpdateData folds the check boxes back into one
 * SecurityProtocolType value. OK is refused if explicit mode has no protocol, and leaving with
 * changes asks for confirmation. Only after OK does ShowDialog copy four fields back to the
 * caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using ECommunicationServer.Configuration;
using Properties = ECommunication.Properties;


namespace ECommunication.UI.EKontrol
{
    /// <summary>
    /// Předává eCommunication Serveru své nastavení.
    /// </summary>
    internal class ServerAdvancedConfigurationFrm : EKontrolFormBase
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Vytvoří instanci dialogu.
        /// </summary>
        private ServerAdvancedConfigurationFrm()
        {
            
            // InitializeComponent creates the controls, so it has to run before the combo box
            // below is configured.
            InitializeComponent();

            // Inicializuje příslušné datové zdroje
            
            TimeUnits[]         timeUnitsArray  = (TimeUnits[])Enum.GetValues(typeof(TimeUnits));
            // Builds the combo box's data source with one entry per TimeUnits value, each pairing
            // the enum value with its display text from Format.
            System.Collections.ArrayList list   = new System.Collections.ArrayList(timeUnitsArray.Length);

            foreach (TimeUnits timeUnit in timeUnitsArray)
            {
                // Položce stanoví jednotky a jejich textové znění.
                list.Add(new TypedDictionaryEntry<TimeUnits, string>(timeUnit, Format(timeUnit)));
            }

            // These names refer to properties of TypedDictionaryEntry. The SelectedValue binding
            // to CacheExpirationUnits set up in InitializeComponent depends on ValueMember
            // yielding the enum value itself.
            cmbCacheExpirationUnits.DisplayMember  = "Display"; // Tj. textové znění jednotky
            cmbCacheExpirationUnits.ValueMember    = "Value";   // Tj. jednotky jako takové
            cmbCacheExpirationUnits.DataSource     = list;

        }

        #endregion


        #region PUBLIC METHODS
        
        /// <summary>
        /// Převede typ času do textové podoby.
        /// </summary>
        /// <param name="timeUnit"></param>
        /// <returns></returns>
        internal static string Format(TimeUnits timeUnit)
        {
            // The four handled units map to localized resource strings; any other value falls
            // through to default.
            switch (timeUnit)
            {
                case TimeUnits.Hours:
                    return Properties.Resources.HOURS;
                case TimeUnits.Minutes:
                    return Properties.Resources.MINUTES;
                case TimeUnits.Days:
                    return Properties.Resources.CALENDARY_DAYS;
                case TimeUnits.Years:
                    return Properties.Resources.CALENDARY_YEARS;
                default:
                    // Any unit without a resource shows its enum identifier, so a newly added unit
                    // still gets a readable entry.
                    return timeUnit.ToString();
            }
        }
        #endregion


        #region INSTANCE PROPERTIES

        /// <summary>
        /// Reflektované nastavení.
        /// </summary>
        private ServerSettings Settings
        {
            // The data bindings read and write serverSettingsCmp.InternalObject, so replacing it
            // through this setter changes what the controls edit.
            get
            {
                return serverSettingsCmp.InternalObject;
            }
            set
            {
                serverSettingsCmp.InternalObject = value;
            }
        }

        #endregion


        #region INSTANCE METHODS

        /// <summary>
        /// Provede definitivní nastavení poté, co je inicializován i úchyt okna.
        /// </summary>
        protected override void AfterLoad()
        {
            base.AfterLoad();
            // Takes a baseline copy that OnClosing compares against to detect edits. It is taken
            // before RefreshData, which only writes to the controls.
            _originalSettings = this.Settings.Clone();
            RefreshData();
        }


        /// <summary>
        /// Potvrzovací dialog, pokud uživatel uzavírá okno bez uložení změn.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // Skips all checks if base.OnClosing or another handler has already cancelled the
            // close.
            if (!e.Cancel)
            {
                // UpdateData runs before both branches, so the OK validation and the change
                // comparison both see the protocol value built from the check boxes.
                UpdateData();
                if (this.DialogResult == DialogResult.OK)
                {
                    // In explicit mode with no box checked, UpdateData leaves the value at
                    // SystemDefault (0). That is the same value as default mode, so the selection
                    // could not be stored as chosen and the close is blocked.
                    if (rbExplicit.Checked && this.Settings.SecurityProtocol == SecurityProtocolType.SystemDefault)
                    {
                        e.Cancel = true;    // Není vybrán žádný protokol, výběr je nelze uložit.
                        ShowError(Properties.Resources.NO_PROTOCOL_CHOSEN);
                    }
                }
                else
                {
                    // This branch covers Cancel and the window's close box. The question appears
                    // only if something differs from the baseline. Button2 (Cancel) is the default
                    // button, and any answer other than OK keeps the dialog open.
                    if (!this.Settings.Equals(_originalSettings) &&
                        MessageBox.Show(this, Properties.Resources.REALLY_WANT_TO_QUIT_WITHOUT_SAVING_QUESTION, Properties.Resources.WARNING, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.OK)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }


        /// <summary>
        /// Zapíná a vypíná aktivitu jednotlivých protokolů
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // CheckedChanged fires for both radio buttons, once on the button being cleared and
            // once on the one being set, so only the newly checked one acts.
            if(rb != null && rb.Checked)
            {
                // The protocol boxes are editable only in explicit mode. Disabled boxes keep their
                // checked state, but UpdateData ignores them.
                chbTLS13.Enabled    = chbTLS12.Enabled = chbTLS11.Enabled = chbTLS10.Enabled = chbSSL30.Enabled = rbExplicit.Checked;
            }
        }


        /// <summary>
        /// Zobrazí aktuální data.
        /// </summary>
        private void RefreshData()
        {
            // The server's support flag decides whether the protocol group can be edited at all.
            if (this.Settings.ServerSupportsSecurityProtocol)
            {
                // Server eCommunication podporuje nastavení protokolu

                SecurityProtocolType prt        = this.Settings.SecurityProtocol;
                if (prt == SecurityProtocolType.SystemDefault)
                {
                    // Default: nemá cenu zkoumat jednotlivé protokoly
                    rbSystemDefault.Checked     = true;
                }
                else
                {
                    // Explicitní bitový součet (typ obsahuje vícenásobné bitové flagy z nějž je poslední automatický)
                    rbExplicit.Checked          = true;
                    // Each box tests its own bit independently. For example, 15360 (Tls12 3072 |
                    // Tls13 12288) checks only the TLS 1.2 and TLS 1.3 boxes.
                    chbSSL30.Checked            = (prt & SecurityProtocolType.Ssl3) == SecurityProtocolType.Ssl3;
                    chbTLS10.Checked            = (prt & SecurityProtocolType.Tls) == SecurityProtocolType.Tls;
                    chbTLS11.Checked            = (prt & SecurityProtocolType.Tls11) == SecurityProtocolType.Tls11;
                    chbTLS12.Checked            = (prt & SecurityProtocolType.Tls12) == SecurityProtocolType.Tls12;
                    chbTLS13.Checked            = (prt & Tls13) == Tls13;
                }

                rbSystemDefault.Enabled        = rbExplicit.Enabled = true;
                lblServerTip.Visible            = false;
            }
            else
            {
                // Není k dispozici podpora pro nastavení protokolu
                rbSystemDefault.Checked         = true;
                // Setting rbSystemDefault.Checked above fires RadioButton_CheckedChanged, which
                // disables the check boxes, and disabling both radio buttons here locks the group.
                rbSystemDefault.Enabled        = rbExplicit.Enabled = false;
                lblServerTip.Visible            = true;
            }
        }

        
        /// <summary>
        /// Uloží hodnoty ovládacích prvků do hodnot tohoto objektu.
        /// </summary>
        private void UpdateData()
        {
            // The button that takes focus depends on DialogResult, but either choice moves focus
            // out of the numeric editors before values are read.
            if (this.DialogResult == DialogResult.OK)
            {
                btnOK.Focus();    // aby se určitě uložil poslední zapsaný text
            }
            else
            {
                btnCancel.Focus();
            }

            // Sestavení protokolů:
            SecurityProtocolType prt = SecurityProtocolType.SystemDefault;
            // Starts from SystemDefault (0) and ORs in each checked protocol; in default mode the
            // boxes are skipped, so 0 is stored.
            if (rbExplicit.Checked)
            {
                if (chbSSL30.Checked) prt |= SecurityProtocolType.Ssl3;
                if (chbTLS10.Checked) prt |= SecurityProtocolType.Tls;
                if (chbTLS11.Checked) prt |= SecurityProtocolType.Tls11;
                if (chbTLS12.Checked) prt |= SecurityProtocolType.Tls12;
                if (chbTLS13.Checked) prt |= Tls13;
            }
            // This is written on close whatever the DialogResult, but only to the dialog's clone;
            // the caller's object changes only in ShowDialog.
            this.Settings.SecurityProtocol = prt;
        }

        #endregion


        #region STATIC METHODS

        /// <summary>
        /// Zobrazí dialog a podle odezvy v něm potřebná data vrátí zpět.
        /// </summary>
        /// <param name="dlgOwner">Předek, z hlediska umísťování oken. Může být null.</param>
        /// <param name="settings">Data, která budou zapsána v případě jejich schválení.</param>
        /// <returns></returns>
        public static DialogResult ShowDialog(IWin32Window dlgOwner, ServerSettings settings)
        {
            // A null settings object is rejected before any form is created.
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            DialogResult result;
            using (ServerAdvancedConfigurationFrm dlg = new ServerAdvancedConfigurationFrm())
            {
                // The dialog edits a clone, so Cancel or a vetoed close leaves the caller's object
                // untouched.
                dlg.Settings    = settings.Clone();
                result          = dlg.ShowDialog(dlgOwner);
                if (result == DialogResult.OK)
                {
                    // Only these four members are copied back on OK; any other state in the
                    // caller's ServerSettings stays as it was.
                    settings.B2BServicesTimeout     = dlg.Settings.B2BServicesTimeout;
                    settings.CacheExpiration        = dlg.Settings.CacheExpiration;
                    settings.CacheExpirationUnits   = dlg.Settings.CacheExpirationUnits;
                    settings.SecurityProtocol       = dlg.Settings.SecurityProtocol;
                }
            }
            // The result is returned after the using block has disposed the form; the values have
            // already been copied out.
            return result;
        }
        #endregion


        #region PRIVATE

        /// <summary>
        /// Hodnota TLS 1.3 (v .NET Framework 4.7.2 není pojmenovaná).
        /// </summary>
        private const SecurityProtocolType Tls13 = (SecurityProtocolType)12288;

        /// <summary>
        /// Baseline for change detection, assigned in AfterLoad; it stays null until the form
        /// loads.
        /// </summary>
        private ServerSettings          _originalSettings;
        private IContainer              components;
        private Panel                   pnlMain;
        private RoundCornerPanel        pnlCertificateProperties;
        private Label                   lblCaption;
        private Panel                   pnlButtons;
        private Button                  btnOK;
        private Button                  btnCancel;
        private Label                   lblSeconds;
        private ComboBox                cmbCacheExpirationUnits;
        /// <summary>
        /// The component holding the edited ServerSettings, and the binding source for the timeout,
        /// expiration and unit controls.
        /// </summary>
        private ServerConfigurationCmp  serverSettingsCmp;
        private NumericUpDown           nudTimeout;
        private NumericUpDown           nudCacheExpiration;
        private Label                   lblTimeout;
        private Label                   lblCacheExpiration;
        private Label                   label1;
        private RoundCornerPanel        roundCornerPanel1;
        private RadioButton             rbExplicit;
        private RadioButton             rbSystemDefault;
        private CheckBox                chbTLS13;
        private CheckBox                chbTLS12;
        private CheckBox                chbTLS11;
        private CheckBox                chbTLS10;
        private CheckBox                chbSSL30;
        private Label                   lblServerTip;

        #endregion

        #region DISPOSE

        /// <summary>
        /// Dispose pattern.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is not assigned in InitializeComponent, so the null check keeps Dispose
            // from failing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Windows Form Designer generated code

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.roundCornerPanel1 = new RoundCornerPanel();
            this.lblServerTip = new System.Windows.Forms.Label();
            this.chbTLS13 = new System.Windows.Forms.CheckBox();
            this.chbTLS12 = new System.Windows.Forms.CheckBox();
            this.chbTLS11 = new System.Windows.Forms.CheckBox();
            this.chbTLS10 = new System.Windows.Forms.CheckBox();
            this.chbSSL30 = new System.Windows.Forms.CheckBox();
            this.rbExplicit = new System.Windows.Forms.RadioButton();
            this.rbSystemDefault = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlCertificateProperties = new RoundCornerPanel();
            this.lblSeconds = new System.Windows.Forms.Label();
            this.cmbCacheExpirationUnits = new System.Windows.Forms.ComboBox();
            this.serverSettingsCmp = new ServerConfigurationCmp ( );
            this.nudTimeout = new System.Windows.Forms.NumericUpDown();
            this.nudCacheExpiration = new System.Windows.Forms.NumericUpDown();
            this.lblTimeout = new System.Windows.Forms.Label();
            this.lblCacheExpiration = new System.Windows.Forms.Label();
            this.lblCaption = new System.Windows.Forms.Label();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            this.roundCornerPanel1.SuspendLayout();
            this.pnlCertificateProperties.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.nudTimeout ) ).BeginInit ( );
            ( (System.ComponentModel.ISupportInitialize)( this.nudCacheExpiration ) ).BeginInit ( );
            this.pnlButtons.SuspendLayout ( );
            this.SuspendLayout ( );
            // 
            // pnlMain
            // 
            this.pnlMain.AutoScroll = true;
            this.pnlMain.Controls.Add ( this.roundCornerPanel1 );
            this.pnlMain.Controls.Add ( this.label1 );
            this.pnlMain.Controls.Add ( this.pnlCertificateProperties );
            this.pnlMain.Controls.Add ( this.lblCaption );
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point ( 0, 0 );
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding ( 10 );
            this.pnlMain.Size = new System.Drawing.Size ( 428, 373 );
            this.pnlMain.TabIndex = 0;
            // 
            // roundCornerPanel1
            // 
            this.roundCornerPanel1.BackColor = System.Drawing.Color.White;
            this.roundCornerPanel1.BorderColor = System.Drawing.Color.FromArgb ( ( (int)( ( (byte)( 141 ) ) ) ), ( (int)( ( (byte)( 197 ) ) ) ), ( (int)( ( (byte)( 230 ) ) ) ) );
            this.roundCornerPanel1.Controls.Add ( this.lblServerTip );
            this.roundCornerPanel1.Controls.Add ( this.chbTLS13 );
            this.roundCornerPanel1.Controls.Add ( this.chbTLS12 );
            this.roundCornerPanel1.Controls.Add ( this.chbTLS11 );
            this.roundCornerPanel1.Controls.Add ( this.chbTLS10 );
            this.roundCornerPanel1.Controls.Add ( this.chbSSL30 );
            this.roundCornerPanel1.Controls.Add ( this.rbExplicit );
            this.roundCornerPanel1.Controls.Add ( this.rbSystemDefault );
            this.roundCornerPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.roundCornerPanel1.Location = new System.Drawing.Point ( 10, 146 );
            this.roundCornerPanel1.Name = "roundCornerPanel1";
            this.roundCornerPanel1.Size = new System.Drawing.Size ( 408, 220 );
            this.roundCornerPanel1.TabIndex = 3;
            // 
            // lblServerTip
            // 
            this.lblServerTip.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblServerTip.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 238 ) ) );
            this.lblServerTip.Location = new System.Drawing.Point ( 23, 176 );
            this.lblServerTip.Name = "lblServerTip";
            this.lblServerTip.Size = new System.Drawing.Size ( 370, 34 );
            this.lblServerTip.TabIndex = 7;
            this.lblServerTip.Text = "Vaše verze eCommunication Serveru neumožňuje nastavení komunikačních protokolů.";
            this.lblServerTip.Visible = false;
            // 
            // chbTLS13
            // 
            this.chbTLS13.AutoSize = true;
            this.chbTLS13.Enabled = false;
            this.chbTLS13.Location = new System.Drawing.Point ( 56, 147 );
            this.chbTLS13.Margin = new System.Windows.Forms.Padding ( 3, 3, 3, 0 );
            this.chbTLS13.Name = "chbTLS13";
            this.chbTLS13.Size = new System.Drawing.Size ( 334, 17 );
            this.chbTLS13.TabIndex = 6;
            this.chbTLS13.Text = "TLS 1.3 (funkce závisí na verzi .NET, OS a dalších okolnostech)";
            this.chbTLS13.UseVisualStyleBackColor = true;
            // 
            // chbTLS12
            // 
            this.chbTLS12.AutoSize = true;
            this.chbTLS12.Checked = true;
            this.chbTLS12.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbTLS12.Enabled = false;
            this.chbTLS12.Location = new System.Drawing.Point ( 56, 127 );
            this.chbTLS12.Margin = new System.Windows.Forms.Padding ( 3, 3, 3, 0 );
            this.chbTLS12.Name = "chbTLS12";
            this.chbTLS12.Size = new System.Drawing.Size ( 64, 17 );
            this.chbTLS12.TabIndex = 5;
            this.chbTLS12.Text = "TLS 1.2";
            this.chbTLS12.UseVisualStyleBackColor = true;
            // 
            // chbTLS11
            // 
            this.chbTLS11.AutoSize = true;
            this.chbTLS11.Enabled = false;
            this.chbTLS11.Location = new System.Drawing.Point ( 56, 107 );
            this.chbTLS11.Margin = new System.Windows.Forms.Padding ( 3, 3, 3, 0 );
            this.chbTLS11.Name = "chbTLS11";
            this.chbTLS11.Size = new System.Drawing.Size ( 64, 17 );
            this.chbTLS11.TabIndex = 4;
            this.chbTLS11.Text = "TLS 1.1";
            this.chbTLS11.UseVisualStyleBackColor = true;
            // 
            // chbTLS10
            // 
            this.chbTLS10.AutoSize = true;
            this.chbTLS10.Enabled = false;
            this.chbTLS10.Location = new System.Drawing.Point ( 56, 87 );
            this.chbTLS10.Margin = new System.Windows.Forms.Padding ( 3, 3, 3, 0 );
            this.chbTLS10.Name = "chbTLS10";
            this.chbTLS10.Size = new System.Drawing.Size ( 142, 17 );
            this.chbTLS10.TabIndex = 3;
            this.chbTLS10.Text = "TLS 1.0 (nedoporučeno)";
            this.chbTLS10.UseVisualStyleBackColor = true;
            // 
            // chbSSL30
            // 
            this.chbSSL30.AutoSize = true;
            this.chbSSL30.Enabled = false;
            this.chbSSL30.Location = new System.Drawing.Point ( 56, 67 );
            this.chbSSL30.Margin = new System.Windows.Forms.Padding ( 3, 3, 3, 0 );
            this.chbSSL30.Name = "chbSSL30";
            this.chbSSL30.Size = new System.Drawing.Size ( 183, 17 );
            this.chbSSL30.TabIndex = 2;
            this.chbSSL30.Text = "SSL 3.0 (důrazně nedoporučeno)";
            this.chbSSL30.UseVisualStyleBackColor = true;
            // 
            // rbExplicit
            // 
            this.rbExplicit.AutoSize = true;
            this.rbExplicit.Location = new System.Drawing.Point ( 26, 44 );
            this.rbExplicit.Name = "rbExplicit";
            this.rbExplicit.Size = new System.Drawing.Size ( 227, 17 );
            this.rbExplicit.TabIndex = 1;
            this.rbExplicit.Text = "Explicitně zadané (jen v případě problémů)";
            this.rbExplicit.UseVisualStyleBackColor = true;
            this.rbExplicit.CheckedChanged += new System.EventHandler ( this.RadioButton_CheckedChanged );
            // 
            // rbSystemDefault
            // 
            this.rbSystemDefault.AutoSize = true;
            this.rbSystemDefault.Checked = true;
            this.rbSystemDefault.Location = new System.Drawing.Point ( 26, 18 );
            this.rbSystemDefault.Name = "rbSystemDefault";
            this.rbSystemDefault.Size = new System.Drawing.Size ( 258, 17 );
            this.rbSystemDefault.TabIndex = 0;
            this.rbSystemDefault.TabStop = true;
            this.rbSystemDefault.Text = "Výchozí podle operačního systému (doporučeno)";
            this.rbSystemDefault.UseVisualStyleBackColor = true;
            this.rbSystemDefault.CheckedChanged += new System.EventHandler ( this.RadioButton_CheckedChanged );
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font ( "Arial", 10F, ( (System.Drawing.FontStyle)( ( System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic ) ) ), System.Drawing.GraphicsUnit.Point, ( (byte)( 238 ) ) );
            this.label1.ForeColor = System.Drawing.Color.FromArgb ( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 64 ) ) ) ), ( (int)( ( (byte)( 160 ) ) ) ) );
            this.label1.Location = new System.Drawing.Point ( 10, 118 );
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding ( 10, 0, 0, 0 );
            this.label1.Size = new System.Drawing.Size ( 408, 28 );
            this.label1.TabIndex = 2;
            this.label1.Text = "Povolené komunikační protokoly";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlCertificateProperties
            // 
            this.pnlCertificateProperties.BackColor = System.Drawing.Color.White;
            this.pnlCertificateProperties.BorderColor = System.Drawing.Color.FromArgb ( ( (int)( ( (byte)( 141 ) ) ) ), ( (int)( ( (byte)( 197 ) ) ) ), ( (int)( ( (byte)( 230 ) ) ) ) );
            this.pnlCertificateProperties.Controls.Add ( this.lblSeconds );
            this.pnlCertificateProperties.Controls.Add ( this.cmbCacheExpirationUnits );
            this.pnlCertificateProperties.Controls.Add ( this.nudTimeout );
            this.pnlCertificateProperties.Controls.Add ( this.nudCacheExpiration );
            this.pnlCertificateProperties.Controls.Add ( this.lblTimeout );
            this.pnlCertificateProperties.Controls.Add ( this.lblCacheExpiration );
            this.pnlCertificateProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCertificateProperties.Location = new System.Drawing.Point ( 10, 38 );
            this.pnlCertificateProperties.Name = "pnlCertificateProperties";
            this.pnlCertificateProperties.Size = new System.Drawing.Size ( 408, 80 );
            this.pnlCertificateProperties.TabIndex = 1;
            // 
            // lblSeconds
            // 
            this.lblSeconds.AutoSize = true;
            this.lblSeconds.Location = new System.Drawing.Point ( 259, 18 );
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new System.Drawing.Size ( 42, 13 );
            this.lblSeconds.TabIndex = 2;
            this.lblSeconds.Text = "sekund";
            // 
            // cmbCacheExpirationUnits
            // 
            this.cmbCacheExpirationUnits.DataBindings.Add ( new System.Windows.Forms.Binding ( "SelectedValue", this.serverSettingsCmp, "CacheExpirationUnits", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged ) );
            this.cmbCacheExpirationUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCacheExpirationUnits.FormattingEnabled = true;
            this.cmbCacheExpirationUnits.Location = new System.Drawing.Point ( 262, 41 );
            this.cmbCacheExpirationUnits.Name = "cmbCacheExpirationUnits";
            this.cmbCacheExpirationUnits.Size = new System.Drawing.Size ( 121, 21 );
            this.cmbCacheExpirationUnits.TabIndex = 5;
            // 
            // nudTimeout
            // 
            this.nudTimeout.DataBindings.Add ( new System.Windows.Forms.Binding ( "Value", this.serverSettingsCmp, "B2BServicesTimeout", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged ) );
            this.nudTimeout.Location = new System.Drawing.Point ( 216, 16 );
            this.nudTimeout.Name = "nudTimeout";
            this.nudTimeout.Size = new System.Drawing.Size ( 40, 20 );
            this.nudTimeout.TabIndex = 1;
            // 
            // nudCacheExpiration
            // 
            this.nudCacheExpiration.DataBindings.Add ( new System.Windows.Forms.Binding ( "Value", this.serverSettingsCmp, "CacheExpiration", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged ) );
            this.nudCacheExpiration.Location = new System.Drawing.Point ( 216, 42 );
            this.nudCacheExpiration.Name = "nudCacheExpiration";
            this.nudCacheExpiration.Size = new System.Drawing.Size ( 40, 20 );
            this.nudCacheExpiration.TabIndex = 4;
            // 
            // lblTimeout
            // 
            this.lblTimeout.AutoSize = true;
            this.lblTimeout.Location = new System.Drawing.Point ( 23, 18 );
            this.lblTimeout.Name = "lblTimeout";
            this.lblTimeout.Size = new System.Drawing.Size ( 175, 13 );
            this.lblTimeout.TabIndex = 0;
            this.lblTimeout.Text = "Timeout požadavku na server VZP:";
            // 
            // lblCacheExpiration
            // 
            this.lblCacheExpiration.AutoSize = true;
            this.lblCacheExpiration.Location = new System.Drawing.Point ( 23, 44 );
            this.lblCacheExpiration.Name = "lblCacheExpiration";
            this.lblCacheExpiration.Size = new System.Drawing.Size ( 148, 13 );
            this.lblCacheExpiration.TabIndex = 3;
            this.lblCacheExpiration.Text = "Expirace záznamů v databázi:";
            // 
            // lblCaption
            // 
            this.lblCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCaption.Font = new System.Drawing.Font ( "Arial", 10F, ( (System.Drawing.FontStyle)( ( System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic ) ) ), System.Drawing.GraphicsUnit.Point, ( (byte)( 238 ) ) );
            this.lblCaption.ForeColor = System.Drawing.Color.FromArgb ( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 64 ) ) ) ), ( (int)( ( (byte)( 160 ) ) ) ) );
            this.lblCaption.Location = new System.Drawing.Point ( 10, 10 );
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Padding = new System.Windows.Forms.Padding ( 10, 0, 0, 0 );
            this.lblCaption.Size = new System.Drawing.Size ( 408, 28 );
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "Obecné";
            this.lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add ( this.btnCancel );
            this.pnlButtons.Controls.Add ( this.btnOK );
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point ( 0, 373 );
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size ( 428, 48 );
            this.pnlButtons.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point ( 341, 8 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size ( 75, 28 );
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point ( 260, 8 );
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size ( 75, 28 );
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // ServerAdvancedConfigurationFrm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF ( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb ( ( (int)( ( (byte)( 237 ) ) ) ), ( (int)( ( (byte)( 244 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size ( 428, 421 );
            this.Controls.Add ( this.pnlMain );
            this.Controls.Add ( this.pnlButtons );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size ( 444, 460 );
            this.Name = "ServerAdvancedConfigurationFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pokročilé nastavení";
            this.pnlMain.ResumeLayout ( false );
            this.roundCornerPanel1.ResumeLayout ( false );
            this.roundCornerPanel1.PerformLayout ( );
            this.pnlCertificateProperties.ResumeLayout ( false );
            this.pnlCertificateProperties.PerformLayout ( );
            ( (System.ComponentModel.ISupportInitialize)( this.nudTimeout ) ).EndInit ( );
            ( (System.ComponentModel.ISupportInitialize)( this.nudCacheExpiration ) ).EndInit ( );
            this.pnlButtons.ResumeLayout ( false );
            this.ResumeLayout ( false );

        }
        #endregion
    }
}
