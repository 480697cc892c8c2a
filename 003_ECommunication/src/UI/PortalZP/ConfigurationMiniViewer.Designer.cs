namespace ECommunication.UI.PortalZP
{
    partial class ConfigurationMiniViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblCertificate;
        private CertificatePickerCtr certificateViewer;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCertificate = new System.Windows.Forms.Label();
            this.certificateViewer = new CertificatePickerCtr();
            this.SuspendLayout();
            // 
            // lblCertificate
            // 
            this.lblCertificate.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCertificate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.lblCertificate.Location = new System.Drawing.Point(0, 0);
            this.lblCertificate.Name = "lblCertificate";
            this.lblCertificate.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.lblCertificate.Size = new System.Drawing.Size(286, 18);
            this.lblCertificate.TabIndex = 1;
            this.lblCertificate.Text = "Certifikát k podpisu:";
            // 
            // certificateViewer
            // 
            this.certificateViewer.ButtonRemoveVisible = false;
            this.certificateViewer.ButtonSelectVisible = false;
            this.certificateViewer.CertificatePurpose = "";
            this.certificateViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.certificateViewer.Location = new System.Drawing.Point(0, 18);
            this.certificateViewer.Margin = new System.Windows.Forms.Padding(2);
            this.certificateViewer.MinimumSize = new System.Drawing.Size(150, 82);
            this.certificateViewer.Name = "certificateViewer";
            this.certificateViewer.Size = new System.Drawing.Size(286, 93);
            this.certificateViewer.TabIndex = 2;
            this.certificateViewer.TabStop = false;
            // 
            // ConfigurationMiniViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.certificateViewer);
            this.Controls.Add(this.lblCertificate);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "ConfigurationMiniViewer";
            this.Size = new System.Drawing.Size(286, 111);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
