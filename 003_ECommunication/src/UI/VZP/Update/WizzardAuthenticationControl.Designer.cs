using System;
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI.VZP.Update
{
    partial class WizzardAuthenticationControl
    {
        private global::System.ComponentModel.IContainer components;
        private Panel pnlScroll;
        private Panel pnlButtons;
        private Button btnBack;
        private Button btnSend;
        private PortalVZPCertificatesPickerCtr portalVZPCertificatesPickerCtr1;
        private Label lblInfo;
        private AutoSizeLabel lblAuthParams;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlScroll = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.portalVZPCertificatesPickerCtr1 = new PortalVZPCertificatesPickerCtr();
            this.lblAuthParams = new AutoSizeLabel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.pnlScroll.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            this.pnlScroll.AutoScroll = true;
            this.pnlScroll.Controls.Add(this.lblInfo);
            this.pnlScroll.Controls.Add(this.portalVZPCertificatesPickerCtr1);
            this.pnlScroll.Controls.Add(this.lblAuthParams);

            this.pnlScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlScroll.Location = new System.Drawing.Point(0, 0);
            this.pnlScroll.Margin = new System.Windows.Forms.Padding(2);
            this.pnlScroll.Padding = new System.Windows.Forms.Padding(7, 4, 7, 4);
            this.pnlScroll.Name = "pnlScroll";
            this.pnlScroll.Size = new System.Drawing.Size(571, 424);
            this.pnlScroll.TabIndex = 0;
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInfo.Location = new System.Drawing.Point(7, 295);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.lblInfo.Size = new System.Drawing.Size(557, 53);
            this.lblInfo.TabIndex = 1;
            // 
            // portalVZPCertificatesPickerCtr1
            // 
            this.portalVZPCertificatesPickerCtr1.AutoSize = true;
            this.portalVZPCertificatesPickerCtr1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.portalVZPCertificatesPickerCtr1.ButtonAdvancedVisible = true;
            this.portalVZPCertificatesPickerCtr1.Dock = System.Windows.Forms.DockStyle.Top;
            this.portalVZPCertificatesPickerCtr1.Location = new System.Drawing.Point(7, 20);
            this.portalVZPCertificatesPickerCtr1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.portalVZPCertificatesPickerCtr1.Name = "portalVZPCertificatesPickerCtr1";
            this.portalVZPCertificatesPickerCtr1.Padding = new System.Windows.Forms.Padding(8, 8, 8, 4);
            this.portalVZPCertificatesPickerCtr1.Size = new System.Drawing.Size(557, 275);
            this.portalVZPCertificatesPickerCtr1.TabIndex = 0;
            this.lblAuthParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAuthParams.Font = new System.Drawing.Font("Arial", 10.2F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblAuthParams.ForeColor = System.Drawing.Color.FromArgb(0, 64, 160);
            this.lblAuthParams.Location = new System.Drawing.Point(7, 4);
            this.lblAuthParams.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAuthParams.Name = "lblAuthParams";
            this.lblAuthParams.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.lblAuthParams.Size = new System.Drawing.Size(557, 16);
            this.lblAuthParams.TabIndex = 2;
            this.lblAuthParams.Text = "Autentizační parametry...";
            this.pnlButtons.Controls.Add(this.btnBack);
            this.pnlButtons.Controls.Add(this.btnSend);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 424);
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(571, 37);
            this.pnlButtons.TabIndex = 1;
            this.btnBack.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnBack.Enabled = false;
            this.btnBack.Location = new System.Drawing.Point(342, 5);
            this.btnBack.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(102, 27);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "&< Zpět";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            this.btnSend.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnSend.Location = new System.Drawing.Point(448, 5);
            this.btnSend.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(120, 27);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "Podepsat a odeslat &>";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // WizzardAuthenticationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.pnlScroll);
            this.Controls.Add(this.pnlButtons);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.Name = "WizzardAuthenticationControl";
            this.Size = new System.Drawing.Size(571, 461);
            this.pnlScroll.ResumeLayout(false);
            this.pnlScroll.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
