namespace ECommunication.UI.PVZP
{
    partial class ZPConfigurationForPortalPVZPFrm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpKomunikacia;
        private ConfigurationControl configurationControl;
        private System.Windows.Forms.TabPage tpExport;
        private RoundCornerPanel pnlBatchSettings;
        private ECommunication.UI.BatchExport.ZPBatchExporterSettingsCtr batchExporterSettingsCtr1;
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Panel pnlExportContent;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpKomunikacia = new System.Windows.Forms.TabPage();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.configurationControl = new ECommunication.UI.PVZP.ConfigurationControl();
            this.tpExport = new System.Windows.Forms.TabPage();
            this.pnlExportContent = new System.Windows.Forms.Panel();
            this.pnlBatchSettings = new ECommunication.UI.RoundCornerPanel();
            this.batchExporterSettingsCtr1 = new ECommunication.UI.BatchExport.ZPBatchExporterSettingsCtr();
            this.pnlButtons.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpKomunikacia.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.tpExport.SuspendLayout();
            this.pnlExportContent.SuspendLayout();
            this.pnlBatchSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(12, 327);
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(2);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(522, 44);
            this.pnlButtons.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(450, 10);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(373, 10);
            this.btnOK.Margin = new System.Windows.Forms.Padding(2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 24);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpKomunikacia);
            this.tabControl1.Controls.Add(this.tpExport);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(522, 315);
            this.tabControl1.TabIndex = 2;
            // 
            // tpKomunikacia
            // 
            this.tpKomunikacia.AutoScroll = true;
            this.tpKomunikacia.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpKomunikacia.Controls.Add(this.pnlContent);
            this.tpKomunikacia.Location = new System.Drawing.Point(4, 22);
            this.tpKomunikacia.Margin = new System.Windows.Forms.Padding(0);
            this.tpKomunikacia.Name = "tpKomunikacia";
            this.tpKomunikacia.Size = new System.Drawing.Size(514, 289);
            this.tpKomunikacia.TabIndex = 0;
            this.tpKomunikacia.Text = "Komunikace";
            // 
            // pnlContent
            // 
            this.pnlContent.AutoScroll = true;
            this.pnlContent.Controls.Add(this.configurationControl);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 0);
            this.pnlContent.Margin = new System.Windows.Forms.Padding(0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Padding = new System.Windows.Forms.Padding(2);
            this.pnlContent.Size = new System.Drawing.Size(514, 289);
            this.pnlContent.TabIndex = 2;
            // 
            // configurationControl
            // 
            this.configurationControl.AutoSize = true;
            this.configurationControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.configurationControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.configurationControl.Location = new System.Drawing.Point(2, 2);
            this.configurationControl.Margin = new System.Windows.Forms.Padding(2);
            this.configurationControl.Name = "configurationControl";
            this.configurationControl.PasswordEnabled = false;
            this.configurationControl.Size = new System.Drawing.Size(510, 277);
            this.configurationControl.TabIndex = 1;
            // 
            // tpExport
            // 
            this.tpExport.AutoScroll = true;
            this.tpExport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpExport.Controls.Add(this.pnlExportContent);
            this.tpExport.Location = new System.Drawing.Point(4, 22);
            this.tpExport.Margin = new System.Windows.Forms.Padding(0);
            this.tpExport.Name = "tpExport";
            this.tpExport.Size = new System.Drawing.Size(514, 467);
            this.tpExport.TabIndex = 1;
            this.tpExport.Text = "Export";
            // 
            // pnlExportContent
            // 
            this.pnlExportContent.AutoScroll = true;
            this.pnlExportContent.Controls.Add(this.pnlBatchSettings);
            this.pnlExportContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlExportContent.Location = new System.Drawing.Point(0, 0);
            this.pnlExportContent.Margin = new System.Windows.Forms.Padding(0);
            this.pnlExportContent.Name = "pnlExportContent";
            this.pnlExportContent.Padding = new System.Windows.Forms.Padding(10);
            this.pnlExportContent.Size = new System.Drawing.Size(514, 467);
            this.pnlExportContent.TabIndex = 4;
            // 
            // pnlBatchSettings
            // 
            this.pnlBatchSettings.AutoSize = true;
            this.pnlBatchSettings.BackColor = System.Drawing.Color.White;
            this.pnlBatchSettings.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlBatchSettings.BorderRadius = 8;
            this.pnlBatchSettings.Controls.Add(this.batchExporterSettingsCtr1);
            this.pnlBatchSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBatchSettings.Location = new System.Drawing.Point(10, 10);
            this.pnlBatchSettings.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.pnlBatchSettings.Name = "pnlBatchSettings";
            this.pnlBatchSettings.Size = new System.Drawing.Size(494, 258);
            this.pnlBatchSettings.TabIndex = 2;
            // 
            // batchExporterSettingsCtr1
            // 
            this.batchExporterSettingsCtr1.AutoSize = true;
            this.batchExporterSettingsCtr1.BackColor = System.Drawing.Color.Transparent;
            this.batchExporterSettingsCtr1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.batchExporterSettingsCtr1.Location = new System.Drawing.Point(0, 0);
            this.batchExporterSettingsCtr1.Margin = new System.Windows.Forms.Padding(4);
            this.batchExporterSettingsCtr1.Name = "batchExporterSettingsCtr1";
            this.batchExporterSettingsCtr1.Padding = new System.Windows.Forms.Padding(10);
            this.batchExporterSettingsCtr1.Size = new System.Drawing.Size(494, 258);
            this.batchExporterSettingsCtr1.TabIndex = 0;
            // 
            // ZPConfigurationForPortalPVZPFrm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(546, 371);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.pnlButtons);
            this.Margin = new System.Windows.Forms.Padding(3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 410);
            this.Name = "ZPConfigurationForPortalPVZPFrm";
            this.Padding = new System.Windows.Forms.Padding(12, 12, 12, 0);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "eDávky - nastavení pro ZP {0}";
            this.pnlButtons.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpKomunikacia.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.pnlContent.PerformLayout();
            this.tpExport.ResumeLayout(false);
            this.pnlExportContent.ResumeLayout(false);
            this.pnlExportContent.PerformLayout();
            this.pnlBatchSettings.ResumeLayout(false);
            this.pnlBatchSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
