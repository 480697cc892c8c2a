namespace EDokument {
    partial class eDokumentFrn {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.btnZavri = new System.Windows.Forms.Button();
            this.pnlMain = new EDokument.Tools.UI.Common.RoundCornerPanel();
            this.pnlFill = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.panelPDFViewControl = new EDokument.PanelPDFViewControl();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.btnEPbezTS = new System.Windows.Forms.Button();
            this.btnEPaTS = new System.Windows.Forms.Button();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlInfo = new EDokument.Tools.UI.Common.RoundCornerPanel();
            this.certificateViewer1 = new EDokument.Tools.UI.Certifikaty.CertificateViewer();
            this.labPodrobnyPopis = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.pnlFill.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlContainer.Enabled = false;
            this.pnlContainer.Location = new System.Drawing.Point(934, 649);
            this.pnlContainer.Size = new System.Drawing.Size(45, 10);
            this.pnlContainer.Visible = false;
            // 
            // btnZavri
            // 
            this.btnZavri.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZavri.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnZavri.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnZavri.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnZavri.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnZavri.Location = new System.Drawing.Point(5, 4);
            this.btnZavri.Margin = new System.Windows.Forms.Padding(2);
            this.btnZavri.Name = "btnZavri";
            this.btnZavri.Size = new System.Drawing.Size(105, 42);
            this.btnZavri.TabIndex = 0;
            this.btnZavri.Text = "&Zavři";
            this.btnZavri.UseVisualStyleBackColor = true;
            this.btnZavri.Click += new System.EventHandler(this.btnZavri_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.pnlMain.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlMain.Controls.Add(this.pnlFill);
            this.pnlMain.Controls.Add(this.pnlRight);
            this.pnlMain.Controls.Add(this.pnlBottom);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(8);
            this.pnlMain.Size = new System.Drawing.Size(990, 670);
            this.pnlMain.TabIndex = 102;
            // 
            // pnlFill
            // 
            this.pnlFill.Controls.Add(this.lblInfo);
            this.pnlFill.Controls.Add(this.panelPDFViewControl);
            this.pnlFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFill.Location = new System.Drawing.Point(8, 8);
            this.pnlFill.Name = "pnlFill";
            this.pnlFill.Size = new System.Drawing.Size(863, 609);
            this.pnlFill.TabIndex = 103;
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfo.BackColor = System.Drawing.Color.White;
            this.lblInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInfo.ForeColor = System.Drawing.Color.Red;
            this.lblInfo.Location = new System.Drawing.Point(542, 15);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new System.Windows.Forms.Padding(2);
            this.lblInfo.Size = new System.Drawing.Size(298, 21);
            this.lblInfo.TabIndex = 102;
            this.lblInfo.Text = "Čekejte prosím, běží podepsání PDF dokumentu.";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblInfo.Visible = false;
            // 
            // panelPDFViewControl
            // 
            this.panelPDFViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPDFViewControl.Location = new System.Drawing.Point(0, 0);
            this.panelPDFViewControl.Name = "panelPDFViewControl";
            this.panelPDFViewControl.Size = new System.Drawing.Size(863, 609);
            this.panelPDFViewControl.TabIndex = 101;
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.btnEPbezTS);
            this.pnlRight.Controls.Add(this.btnZavri);
            this.pnlRight.Controls.Add(this.btnEPaTS);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRight.Location = new System.Drawing.Point(871, 8);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.pnlRight.Size = new System.Drawing.Size(111, 609);
            this.pnlRight.TabIndex = 104;
            // 
            // btnEPbezTS
            // 
            this.btnEPbezTS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEPbezTS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnEPbezTS.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnEPbezTS.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnEPbezTS.Location = new System.Drawing.Point(5, 96);
            this.btnEPbezTS.Margin = new System.Windows.Forms.Padding(2);
            this.btnEPbezTS.Name = "btnEPbezTS";
            this.btnEPbezTS.Size = new System.Drawing.Size(105, 42);
            this.btnEPbezTS.TabIndex = 2;
            this.btnEPbezTS.Text = "P&odepsat";
            this.btnEPbezTS.UseVisualStyleBackColor = true;
            this.btnEPbezTS.Click += new System.EventHandler(this.btnEPbezTS_Click);
            // 
            // btnEPaTS
            // 
            this.btnEPaTS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEPaTS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnEPaTS.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnEPaTS.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnEPaTS.Location = new System.Drawing.Point(5, 50);
            this.btnEPaTS.Margin = new System.Windows.Forms.Padding(2);
            this.btnEPaTS.Name = "btnEPaTS";
            this.btnEPaTS.Size = new System.Drawing.Size(105, 42);
            this.btnEPaTS.TabIndex = 1;
            this.btnEPaTS.Text = "&Podepsat && čas. razítko";
            this.btnEPaTS.UseVisualStyleBackColor = true;
            this.btnEPaTS.Click += new System.EventHandler(this.btnEPaTS_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.pnlInfo);
            this.pnlBottom.Controls.Add(this.labPodrobnyPopis);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(8, 617);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.pnlBottom.Size = new System.Drawing.Size(974, 45);
            this.pnlBottom.TabIndex = 103;
            // 
            // pnlInfo
            // 
            this.pnlInfo.BackColor = System.Drawing.Color.White;
            this.pnlInfo.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlInfo.Controls.Add(this.certificateViewer1);
            this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInfo.Location = new System.Drawing.Point(0, 17);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.pnlInfo.Size = new System.Drawing.Size(974, 28);
            this.pnlInfo.TabIndex = 0;
            // 
            // certificateViewer1
            // 
            this.certificateViewer1.Certificate = null;
            this.certificateViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.certificateViewer1.Location = new System.Drawing.Point(6, 4);
            this.certificateViewer1.Margin = new System.Windows.Forms.Padding(2);
            this.certificateViewer1.Name = "certificateViewer1";
            this.certificateViewer1.Size = new System.Drawing.Size(962, 20);
            this.certificateViewer1.TabIndex = 8;
            // 
            // labPodrobnyPopis
            // 
            this.labPodrobnyPopis.Dock = System.Windows.Forms.DockStyle.Top;
            this.labPodrobnyPopis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.labPodrobnyPopis.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.labPodrobnyPopis.Location = new System.Drawing.Point(0, 4);
            this.labPodrobnyPopis.Name = "labPodrobnyPopis";
            this.labPodrobnyPopis.Size = new System.Drawing.Size(974, 13);
            this.labPodrobnyPopis.TabIndex = 2;
            this.labPodrobnyPopis.Text = "Předvolený certifikát:";
            // 
            // eDokumentFrn
            // 
            this.AcceptButton = this.btnZavri;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnZavri;
            this.ClientSize = new System.Drawing.Size(990, 670);
            this.Controls.Add(this.pnlMain);
            this.HelpButtonVisible = true;
            this.HelpTopic = "eparafa_podpis_dekurzu.htm";
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "eDokumentFrn";
            this.SettingsButtonVisible = true;
            this.Text = "eParafa";
            this.SettingsClick += new System.ComponentModel.HandledEventHandler(this.eDokumentFrn_SettingsClick);
            this.Shown += new System.EventHandler(this.eDokumentFrn_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.eDokumentFrn_KeyDown);
            this.Controls.SetChildIndex(this.pnlContainer, 0);
            this.Controls.SetChildIndex(this.pnlMain, 0);
            this.pnlMain.ResumeLayout(false);
            this.pnlFill.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnZavri;
        private PanelPDFViewControl panelPDFViewControl;
        private EDokument.Tools.UI.Common.RoundCornerPanel pnlMain;
        private System.Windows.Forms.Button btnEPbezTS;
        private System.Windows.Forms.Button btnEPaTS;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Panel pnlFill;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Panel pnlBottom;
        private EDokument.Tools.UI.Common.RoundCornerPanel pnlInfo;
        private EDokument.Tools.UI.Certifikaty.CertificateViewer certificateViewer1;
        private System.Windows.Forms.Label labPodrobnyPopis;
    }
}
