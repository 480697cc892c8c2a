namespace ECommunication.UI
{
	partial class CertRegistrationRequestCtr
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			this.labText = new System.Windows.Forms.Label();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.cpSignCertificate = new ECommunication.UI.CertificatePickerCtr();
			this.cpAuthCertificate = new ECommunication.UI.CertificatePickerCtr();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// labText
			// 
			this.labText.Dock = System.Windows.Forms.DockStyle.Top;
			this.labText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.labText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(185)))), ((int)(((byte)(234)))));
			this.labText.Location = new System.Drawing.Point(3, 0);
			this.labText.Name = "labText";
			this.labText.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.labText.Size = new System.Drawing.Size(589, 29);
			this.labText.TabIndex = 0;
			this.labText.Text = "Obsah žádosti o registraci certifikátů";
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.AutoSize = true;
			this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel.ColumnCount = 1;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel.Controls.Add(this.labText, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.cpSignCertificate, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.cpAuthCertificate, 0, 2);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 4;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.Size = new System.Drawing.Size(595, 209);
			this.tableLayoutPanel.TabIndex = 0;
			// 
			// cpSignCertificate
			// 
			this.cpSignCertificate.AutoSize = true;
			this.cpSignCertificate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
			this.cpSignCertificate.ButtonRemoveVisible = false;
			this.cpSignCertificate.ButtonSelectVisible = false;
			this.cpSignCertificate.CertificatePurpose = "Nový podpisový certifikát";
			this.cpSignCertificate.Dock = System.Windows.Forms.DockStyle.Top;
			this.cpSignCertificate.ForeColor = System.Drawing.Color.Black;
			this.cpSignCertificate.Location = new System.Drawing.Point(4, 33);
			this.cpSignCertificate.Margin = new System.Windows.Forms.Padding(4);
			this.cpSignCertificate.MinimumSize = new System.Drawing.Size(150, 82);
			this.cpSignCertificate.Name = "cpSignCertificate";
			this.cpSignCertificate.Padding = new System.Windows.Forms.Padding(3);
			this.cpSignCertificate.Size = new System.Drawing.Size(587, 82);
			this.cpSignCertificate.SuppressCertificateNotFoundMessage = true;
			this.cpSignCertificate.TabIndex = 1;
			this.cpSignCertificate.TabStop = false;
			// 
			// cpAuthCertificate
			// 
			this.cpAuthCertificate.AutoSize = true;
			this.cpAuthCertificate.ButtonRemoveVisible = false;
			this.cpAuthCertificate.ButtonSelectVisible = false;
			this.cpAuthCertificate.CertificatePurpose = "Nový přístupový certifikát";
			this.cpAuthCertificate.Dock = System.Windows.Forms.DockStyle.Top;
			this.cpAuthCertificate.ForeColor = System.Drawing.Color.Black;
			this.cpAuthCertificate.Location = new System.Drawing.Point(4, 123);
			this.cpAuthCertificate.Margin = new System.Windows.Forms.Padding(4);
			this.cpAuthCertificate.MinimumSize = new System.Drawing.Size(150, 82);
			this.cpAuthCertificate.Name = "cpAuthCertificate";
			this.cpAuthCertificate.Padding = new System.Windows.Forms.Padding(3);
			this.cpAuthCertificate.Size = new System.Drawing.Size(587, 82);
			this.cpAuthCertificate.SuppressCertificateNotFoundMessage = true;
			this.cpAuthCertificate.TabIndex = 2;
			this.cpAuthCertificate.TabStop = false;
			// 
			// CertRegistrationRequestCtr
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "CertRegistrationRequestCtr";
			this.Size = new System.Drawing.Size(595, 214);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labText;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private CertificatePickerCtr cpSignCertificate;
		private CertificatePickerCtr cpAuthCertificate;
	}
}
