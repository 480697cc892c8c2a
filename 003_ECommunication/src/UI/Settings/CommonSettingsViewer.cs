/*
 * Binds one PortalSettings object to the controls of a settings page. The Settings setter copies
 * its values into the controls, and each control's CheckedChanged or Validated handler writes
 * straight back into that same object, so edits change the assigned instance directly with no
 * separate apply step. The two paged-grid check boxes depend on the persistor types found in
 * ApplicationSettings; when unsupported they are disabled and shown unchecked, and their handlers
 * then write nothing. The two mark-as-read options are kept mutually exclusive by their handlers.
 */
using VALVIVEX.Tools.UI.Common;
using ECommunication.BookOfSubmissions;
using ECommunication.Mailboxes;
using ECommunication.Properties;
using ECommunication.UI.BatchExport;
using ECommunication.UI.BookOfSubmissions;
using ECommunication.UI.Mailboxes;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI.Settings {
    /// <summary>
    /// User control for viewing common settings
    /// </summary>
    internal class CommonSettingsViewer : UserControl {
        /// <summary>
        /// Starts with a default object so handlers firing before Settings is assigned never
        /// dereference null.
        /// </summary>
        private PortalSettings _settings = new PortalSettings();

        /// <summary>
        /// Creates new instance of <see cref="CommonSettingsViewer"/>
        /// </summary>
        public CommonSettingsViewer() {
            InitializeComponent();

            // Enabled is cleared before Checked, so the CheckedChanged handler, which writes only
            // when enabled, leaves the settings untouched.
            if (!CanUsePagedGridInBookOfSubmissions) {
                chbUsePagedGridInBookOfSubmissions.Enabled = false;
                chbUsePagedGridInBookOfSubmissions.Checked = false;
            }

            if (!CanUsePagedGridInMailboxMessages) {
                chbUsePagedGridInMailboxMessages.Enabled = false;
                chbUsePagedGridInMailboxMessages.Checked = false;
            }
        }

        /// <summary>
        /// Gets or sets <see cref="PortalSettings"/> that this control works with
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PortalSettings Settings {
            get { return _settings; }
            set {
                if (value == null) { throw new ArgumentNullException("value"); }

                // The field is replaced first because the control assignments below raise handlers
                // that write into Settings, and those writes must reach the new object.
                _settings = value;

                // batch exports
                batchExporterSettingsCtr.BatchExporterSettings = Settings.CommonSettings.BatchExportSettings;

                // ZP specific
                chbSuppressCngProviderWarning.Checked = Settings.PortalZpSettings.SuppressCngProviderWarning;
                // Keeps the picker's date part and sets its time of day to the timeout in seconds;
                // for example 90 seconds becomes 00:01:30, shown as 01:30 by the mm:ss format.
                dtpMailboxRequestTimeout.Value = dtpMailboxRequestTimeout.Value.Date + TimeSpan.FromSeconds(Settings.PortalZpSettings.MailboxRequestTimeout);

                // other
                chbMarkViewedItemAsRead.Checked = Settings.CommonSettings.MailboxMessageSettings.MarkViewedItemAsRead;
                // No Minimum or Maximum is set in the designer, so the NumericUpDown defaults of 0
                // to 100 apply and a stored value outside them makes this assignment throw
                // ArgumentOutOfRangeException.
                nudMarkViewedItemAsReadTimeout.Value = Settings.CommonSettings.MailboxMessageSettings.MarkViewedItemAsReadTimeout;
                chbMarkViewedItemAsReadWhenSelectionChanges.Checked = Settings.CommonSettings.MailboxMessageSettings.MarkViewedItemAsReadWhenSelectionChanges;
                // A stored true is shown unchecked when the persistor cannot page.
                chbUsePagedGridInBookOfSubmissions.Checked = Settings.CommonSettings.BookOfSubmissionsSettings.UsePagedGrid && CanUsePagedGridInBookOfSubmissions;
                chbUsePagedGridInMailboxMessages.Checked = Settings.CommonSettings.MailboxMessageSettings.UsePagedGrid && CanUsePagedGridInMailboxMessages;

                // The wait label, timeout box and seconds label are usable only while marking on
                // view is checked.
                lblWait.Enabled = nudMarkViewedItemAsReadTimeout.Enabled = lblSeconds.Enabled = chbMarkViewedItemAsRead.Checked;
            }
        }

        private bool CanUsePagedGridInBookOfSubmissions {
            get {
                // Because && binds tighter than ||, any IBookOfSubmissionsPersistor2 qualifies,
                // while an IBookOfSubmissionsPersistor3 qualifies only when it reports
                // PagedGridSupport.
                return ApplicationSettings.Instance.BookOfSubmissionsPersistor is IBookOfSubmissionsPersistor2 ||
                    ApplicationSettings.Instance.BookOfSubmissionsPersistor is IBookOfSubmissionsPersistor3 persistor && persistor.PagedGridSupport;
            }
        }

        private bool CanUsePagedGridInMailboxMessages {
            get {
                return ApplicationSettings.Instance.MailboxMessagePersistor is IMailboxMessagePersistor2;
            }
        }

        #region Event processing handlers

        private void chbSuppressCngProviderWarning_CheckedChanged(object sender, EventArgs e) {
            Settings.PortalZpSettings.SuppressCngProviderWarning = chbSuppressCngProviderWarning.Checked;
        }

        private void dtpMailboxRequestTimeout_Validated(object sender, EventArgs e) {
            // Only the time of day counts; for example 02:15 is 135 seconds. It is under 86400, so
            // the checked cast fits in int.
            Settings.PortalZpSettings.MailboxRequestTimeout = checked((int)dtpMailboxRequestTimeout.Value.TimeOfDay.TotalSeconds);
        }

        private void chbMarkViewedItemAsRead_CheckedChanged(object sender, EventArgs e) {
            Settings.CommonSettings.MailboxMessageSettings.MarkViewedItemAsRead = chbMarkViewedItemAsRead.Checked;
            lblWait.Enabled = nudMarkViewedItemAsReadTimeout.Enabled = lblSeconds.Enabled = chbMarkViewedItemAsRead.Checked;
            // Checking this option clears the selection-change option, and that box's handler does
            // the reverse, so at most one stays checked.
            if (chbMarkViewedItemAsRead.Checked) {
                chbMarkViewedItemAsReadWhenSelectionChanges.Checked = false;
            }
        }

        private void nudMarkViewedItemAsReadTimeout_Validated(object sender, EventArgs e) {
            // The decimal value is truncated toward zero when stored as whole seconds.
            Settings.CommonSettings.MailboxMessageSettings.MarkViewedItemAsReadTimeout = (int)nudMarkViewedItemAsReadTimeout.Value;
        }

        private void chbMarkViewedItemAsReadWhenSelectionChanges_CheckedChanged(object sender, EventArgs e) {
            Settings.CommonSettings.MailboxMessageSettings.MarkViewedItemAsReadWhenSelectionChanges = chbMarkViewedItemAsReadWhenSelectionChanges.Checked;
            if (chbMarkViewedItemAsReadWhenSelectionChanges.Checked) {
                chbMarkViewedItemAsRead.Checked = false;
            }
        }

        private void chbUsePagedGridInBookOfSubmissions_CheckedChanged(object sender, EventArgs e) {
            // Skipped while disabled so the forced unchecked state never overwrites the stored
            // preference.
            if (chbUsePagedGridInBookOfSubmissions.Enabled) {
                Settings.CommonSettings.BookOfSubmissionsSettings.UsePagedGrid = chbUsePagedGridInBookOfSubmissions.Checked;
            }
        }

        private void chbUsePagedGridInMailboxMessages_CheckedChanged(object sender, EventArgs e) {
            if (chbUsePagedGridInMailboxMessages.Enabled) {
                Settings.CommonSettings.MailboxMessageSettings.UsePagedGrid = chbUsePagedGridInMailboxMessages.Checked;
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labCaption;
        private ECommunication.UI.BatchExport.BatchExporterSettingsCtr batchExporterSettingsCtr;
        private RoundCornerPanel pnlOtherSettings;
        private RoundCornerPanel pnlBatchExporterSettings;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chbSuppressCngProviderWarning;
        private System.Windows.Forms.DateTimePicker dtpMailboxRequestTimeout;
        private System.Windows.Forms.Label lblMailboxRequestTimeout;
        private System.Windows.Forms.CheckBox chbMarkViewedItemAsRead;
        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.Label lblSeconds;
        private System.Windows.Forms.NumericUpDown nudMarkViewedItemAsReadTimeout;
        private System.Windows.Forms.CheckBox chbMarkViewedItemAsReadWhenSelectionChanges;
        private System.Windows.Forms.CheckBox chbUsePagedGridInBookOfSubmissions;
        private System.Windows.Forms.CheckBox chbUsePagedGridInMailboxMessages;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.labCaption = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlOtherSettings = new RoundCornerPanel();
            this.chbUsePagedGridInBookOfSubmissions = new System.Windows.Forms.CheckBox();
            this.chbMarkViewedItemAsReadWhenSelectionChanges = new System.Windows.Forms.CheckBox();
            this.nudMarkViewedItemAsReadTimeout = new System.Windows.Forms.NumericUpDown();
            this.lblWait = new System.Windows.Forms.Label();
            this.lblSeconds = new System.Windows.Forms.Label();
            this.chbMarkViewedItemAsRead = new System.Windows.Forms.CheckBox();
            this.dtpMailboxRequestTimeout = new System.Windows.Forms.DateTimePicker();
            this.lblMailboxRequestTimeout = new System.Windows.Forms.Label();
            this.chbSuppressCngProviderWarning = new System.Windows.Forms.CheckBox();
            this.pnlBatchExporterSettings = new RoundCornerPanel();
            this.batchExporterSettingsCtr = new ECommunication.UI.BatchExport.BatchExporterSettingsCtr();
            this.chbUsePagedGridInMailboxMessages = new System.Windows.Forms.CheckBox();
            this.pnlOtherSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMarkViewedItemAsReadTimeout)).BeginInit();
            this.pnlBatchExporterSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // labCaption
            // 
            this.labCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.labCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labCaption.ForeColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.labCaption.Location = new System.Drawing.Point(2, 2);
            this.labCaption.Name = "labCaption";
            this.labCaption.Padding = new System.Windows.Forms.Padding(8, 0, 0, 2);
            this.labCaption.Size = new System.Drawing.Size(454, 24);
            this.labCaption.TabIndex = 0;
            this.labCaption.Text = "Obecné nastavení exportu";
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.label1.Location = new System.Drawing.Point(2, 175);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(8, 8, 0, 2);
            this.label1.Size = new System.Drawing.Size(454, 32);
            this.label1.TabIndex = 2;
            this.label1.Text = "Ostatní nastavení";
            // 
            // pnlOtherSettings
            // 
            this.pnlOtherSettings.BorderColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.pnlOtherSettings.BorderRadius = 8;
            this.pnlOtherSettings.Controls.Add(this.chbUsePagedGridInMailboxMessages);
            this.pnlOtherSettings.Controls.Add(this.chbUsePagedGridInBookOfSubmissions);
            this.pnlOtherSettings.Controls.Add(this.chbMarkViewedItemAsReadWhenSelectionChanges);
            this.pnlOtherSettings.Controls.Add(this.nudMarkViewedItemAsReadTimeout);
            this.pnlOtherSettings.Controls.Add(this.lblWait);
            this.pnlOtherSettings.Controls.Add(this.lblSeconds);
            this.pnlOtherSettings.Controls.Add(this.chbMarkViewedItemAsRead);
            this.pnlOtherSettings.Controls.Add(this.dtpMailboxRequestTimeout);
            this.pnlOtherSettings.Controls.Add(this.lblMailboxRequestTimeout);
            this.pnlOtherSettings.Controls.Add(this.chbSuppressCngProviderWarning);
            this.pnlOtherSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlOtherSettings.Location = new System.Drawing.Point(2, 207);
            this.pnlOtherSettings.Margin = new System.Windows.Forms.Padding(2);
            this.pnlOtherSettings.Name = "pnlOtherSettings";
            this.pnlOtherSettings.Padding = new System.Windows.Forms.Padding(8);
            this.pnlOtherSettings.Size = new System.Drawing.Size(454, 192);
            this.pnlOtherSettings.TabIndex = 3;
            // 
            // chbUsePagedGridInBookOfSubmissions
            // 
            this.chbUsePagedGridInBookOfSubmissions.AutoSize = true;
            this.chbUsePagedGridInBookOfSubmissions.Location = new System.Drawing.Point(23, 140);
            this.chbUsePagedGridInBookOfSubmissions.Margin = new System.Windows.Forms.Padding(2);
            this.chbUsePagedGridInBookOfSubmissions.Name = "chbUsePagedGridInBookOfSubmissions";
            this.chbUsePagedGridInBookOfSubmissions.Size = new System.Drawing.Size(217, 17);
            this.chbUsePagedGridInBookOfSubmissions.TabIndex = 8;
            this.chbUsePagedGridInBookOfSubmissions.Text = "Použít kráčející seznam v Knize &podání";
            this.chbUsePagedGridInBookOfSubmissions.UseVisualStyleBackColor = true;
            this.chbUsePagedGridInBookOfSubmissions.CheckedChanged += new System.EventHandler(this.chbUsePagedGridInBookOfSubmissions_CheckedChanged);
            // 
            // chbMarkViewedItemAsReadWhenSelectionChanges
            // 
            this.chbMarkViewedItemAsReadWhenSelectionChanges.AutoSize = true;
            this.chbMarkViewedItemAsReadWhenSelectionChanges.Location = new System.Drawing.Point(23, 115);
            this.chbMarkViewedItemAsReadWhenSelectionChanges.Margin = new System.Windows.Forms.Padding(2);
            this.chbMarkViewedItemAsReadWhenSelectionChanges.Name = "chbMarkViewedItemAsReadWhenSelectionChanges";
            this.chbMarkViewedItemAsReadWhenSelectionChanges.Size = new System.Drawing.Size(272, 17);
            this.chbMarkViewedItemAsReadWhenSelectionChanges.TabIndex = 7;
            this.chbMarkViewedItemAsReadWhenSelectionChanges.Text = "Označovat zprávu jako přečtenou při změně &výběru";
            this.chbMarkViewedItemAsReadWhenSelectionChanges.UseVisualStyleBackColor = true;
            this.chbMarkViewedItemAsReadWhenSelectionChanges.CheckedChanged += new System.EventHandler(this.chbMarkViewedItemAsReadWhenSelectionChanges_CheckedChanged);
            // 
            // nudMarkViewedItemAsReadTimeout
            // 
            this.nudMarkViewedItemAsReadTimeout.Location = new System.Drawing.Point(111, 90);
            this.nudMarkViewedItemAsReadTimeout.Name = "nudMarkViewedItemAsReadTimeout";
            this.nudMarkViewedItemAsReadTimeout.Size = new System.Drawing.Size(44, 20);
            this.nudMarkViewedItemAsReadTimeout.TabIndex = 5;
            this.nudMarkViewedItemAsReadTimeout.Validated += new System.EventHandler(this.nudMarkViewedItemAsReadTimeout_Validated);
            // 
            // lblWait
            // 
            this.lblWait.AutoSize = true;
            this.lblWait.Location = new System.Drawing.Point(65, 92);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(40, 13);
            this.lblWait.TabIndex = 4;
            this.lblWait.Text = "V&yčkat";
            // 
            // lblSeconds
            // 
            this.lblSeconds.AutoSize = true;
            this.lblSeconds.Location = new System.Drawing.Point(161, 92);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new System.Drawing.Size(226, 13);
            this.lblSeconds.TabIndex = 6;
            this.lblSeconds.Text = "sekund před označením zprávy jako přečtené";
            // 
            // chbMarkViewedItemAsRead
            // 
            this.chbMarkViewedItemAsRead.AutoSize = true;
            this.chbMarkViewedItemAsRead.Location = new System.Drawing.Point(23, 68);
            this.chbMarkViewedItemAsRead.Margin = new System.Windows.Forms.Padding(2);
            this.chbMarkViewedItemAsRead.Name = "chbMarkViewedItemAsRead";
            this.chbMarkViewedItemAsRead.Size = new System.Drawing.Size(341, 17);
            this.chbMarkViewedItemAsRead.TabIndex = 3;
            this.chbMarkViewedItemAsRead.Text = "Oz&načovat zprávy jako přečtené při zobrazení v podokně náhledu";
            this.chbMarkViewedItemAsRead.UseVisualStyleBackColor = true;
            this.chbMarkViewedItemAsRead.CheckedChanged += new System.EventHandler(this.chbMarkViewedItemAsRead_CheckedChanged);
            // 
            // dtpMailboxRequestTimeout
            // 
            this.dtpMailboxRequestTimeout.CustomFormat = "mm:ss";
            this.dtpMailboxRequestTimeout.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpMailboxRequestTimeout.Location = new System.Drawing.Point(321, 40);
            this.dtpMailboxRequestTimeout.Name = "dtpMailboxRequestTimeout";
            this.dtpMailboxRequestTimeout.ShowUpDown = true;
            this.dtpMailboxRequestTimeout.Size = new System.Drawing.Size(68, 20);
            this.dtpMailboxRequestTimeout.TabIndex = 2;
            this.dtpMailboxRequestTimeout.Validated += new System.EventHandler(this.dtpMailboxRequestTimeout_Validated);
            // 
            // lblMailboxRequestTimeout
            // 
            this.lblMailboxRequestTimeout.AutoSize = true;
            this.lblMailboxRequestTimeout.Location = new System.Drawing.Point(20, 43);
            this.lblMailboxRequestTimeout.Name = "lblMailboxRequestTimeout";
            this.lblMailboxRequestTimeout.Size = new System.Drawing.Size(295, 13);
            this.lblMailboxRequestTimeout.TabIndex = 1;
            this.lblMailboxRequestTimeout.Text = "Čas če&kání na odpověď portálu při stahování zpráv (mm:ss):";
            // 
            // chbSuppressCngProviderWarning
            // 
            this.chbSuppressCngProviderWarning.AutoSize = true;
            this.chbSuppressCngProviderWarning.Location = new System.Drawing.Point(23, 18);
            this.chbSuppressCngProviderWarning.Margin = new System.Windows.Forms.Padding(2);
            this.chbSuppressCngProviderWarning.Name = "chbSuppressCngProviderWarning";
            this.chbSuppressCngProviderWarning.Size = new System.Drawing.Size(340, 17);
            this.chbSuppressCngProviderWarning.TabIndex = 0;
            this.chbSuppressCngProviderWarning.Text = "Potlačit hlášení o &zastaralém poskytovateli kryptografických služeb";
            this.chbSuppressCngProviderWarning.UseVisualStyleBackColor = true;
            this.chbSuppressCngProviderWarning.CheckedChanged += new System.EventHandler(this.chbSuppressCngProviderWarning_CheckedChanged);
            // 
            // pnlBatchExporterSettings
            // 
            this.pnlBatchExporterSettings.AutoSize = true;
            this.pnlBatchExporterSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlBatchExporterSettings.BorderColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.pnlBatchExporterSettings.BorderRadius = 8;
            this.pnlBatchExporterSettings.Controls.Add(this.batchExporterSettingsCtr);
            this.pnlBatchExporterSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBatchExporterSettings.Location = new System.Drawing.Point(2, 26);
            this.pnlBatchExporterSettings.Margin = new System.Windows.Forms.Padding(2);
            this.pnlBatchExporterSettings.Name = "pnlBatchExporterSettings";
            this.pnlBatchExporterSettings.Padding = new System.Windows.Forms.Padding(8);
            this.pnlBatchExporterSettings.Size = new System.Drawing.Size(454, 149);
            this.pnlBatchExporterSettings.TabIndex = 1;
            // 
            // batchExporterSettingsCtr
            // 
            this.batchExporterSettingsCtr.AutoScroll = true;
            this.batchExporterSettingsCtr.AutoSize = true;
            this.batchExporterSettingsCtr.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.batchExporterSettingsCtr.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            this.batchExporterSettingsCtr.Dock = System.Windows.Forms.DockStyle.Top;
            this.batchExporterSettingsCtr.Location = new System.Drawing.Point(8, 8);
            this.batchExporterSettingsCtr.MinimumSize = new System.Drawing.Size(320, 0);
            this.batchExporterSettingsCtr.Name = "batchExporterSettingsCtr";
            this.batchExporterSettingsCtr.Size = new System.Drawing.Size(438, 133);
            this.batchExporterSettingsCtr.SubfolderVisible = false;
            this.batchExporterSettingsCtr.TabIndex = 0;
            // 
            // chbUsePagedGridInMailboxMessages
            // 
            this.chbUsePagedGridInMailboxMessages.AutoSize = true;
            this.chbUsePagedGridInMailboxMessages.Location = new System.Drawing.Point(23, 165);
            this.chbUsePagedGridInMailboxMessages.Margin = new System.Windows.Forms.Padding(2);
            this.chbUsePagedGridInMailboxMessages.Name = "chbUsePagedGridInMailboxMessages";
            this.chbUsePagedGridInMailboxMessages.Size = new System.Drawing.Size(227, 17);
            this.chbUsePagedGridInMailboxMessages.TabIndex = 9;
            this.chbUsePagedGridInMailboxMessages.Text = "Použít kráčející seznam v Seznamu zp&ráv";
            this.chbUsePagedGridInMailboxMessages.UseVisualStyleBackColor = true;
            this.chbUsePagedGridInMailboxMessages.CheckedChanged += new System.EventHandler(this.chbUsePagedGridInMailboxMessages_CheckedChanged);
            // 
            // CommonSettingsViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            this.Controls.Add(this.pnlOtherSettings);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pnlBatchExporterSettings);
            this.Controls.Add(this.labCaption);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "CommonSettingsViewer";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(458, 405);
            this.pnlOtherSettings.ResumeLayout(false);
            this.pnlOtherSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMarkViewedItemAsReadTimeout)).EndInit();
            this.pnlBatchExporterSettings.ResumeLayout(false);
            this.pnlBatchExporterSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
