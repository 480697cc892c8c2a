namespace ECommunication.UI.PortalZP {
    partial class WizzardForm {

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
            this.tpSending = new System.Windows.Forms.TabPage();
            this.wizardSendingControl = new ECommunication.UI.PortalZP.WizzardSendingControl();
            this.tcContent = new VALVIVEX.Tools.UI.Common.MultiViewTabControl();
            this.tpSmsAuthentication = new System.Windows.Forms.TabPage();
            this.wizardSmsAuthenticationControl = new ECommunication.UI.PortalZP.WizzardSmsAuthenticationControl();
            this.tpSigning = new System.Windows.Forms.TabPage();
            this.wizardSigningControl = new ECommunication.UI.PortalZP.WizzardSigningControl();
            this.tpResponse = new System.Windows.Forms.TabPage();
            this.wizardResponseControl = new ECommunication.UI.PortalZP.WizzardResponseControl();
            this.pnlContainer.SuspendLayout();
            this.tpSending.SuspendLayout();
            this.tcContent.SuspendLayout();
            this.tpSmsAuthentication.SuspendLayout();
            this.tpSigning.SuspendLayout();
            this.tpResponse.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Controls.Add(this.tcContent);
            this.pnlContainer.Margin = new System.Windows.Forms.Padding(3);
            this.pnlContainer.Size = new System.Drawing.Size(862, 546);
            // 
            // tpSending
            // 
            this.tpSending.Controls.Add(this.wizardSendingControl);
            this.tpSending.Location = new System.Drawing.Point(0, 0);
            this.tpSending.Margin = new System.Windows.Forms.Padding(2);
            this.tpSending.Name = "tpSending";
            this.tpSending.Size = new System.Drawing.Size(896, 507);
            this.tpSending.TabIndex = 1;
            this.tpSending.Text = "Sending";
            // 
            // wizardSendingControl
            // 
            this.wizardSendingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardSendingControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardSendingControl.Location = new System.Drawing.Point(0, 0);
            this.wizardSendingControl.Margin = new System.Windows.Forms.Padding(0);
            this.wizardSendingControl.Name = "wizardSendingControl";
            this.wizardSendingControl.Size = new System.Drawing.Size(896, 507);
            this.wizardSendingControl.TabIndex = 0;
            this.wizardSendingControl.Next += new System.EventHandler(this.SendingControl_Next);
            this.wizardSendingControl.Back += new System.EventHandler(this.SendingControl_Back);
            this.wizardSendingControl.Interrupt += new System.EventHandler(this.ContentControl_Interrupt);
            // 
            // tcContent
            // 
            this.tcContent.Controls.Add(this.tpSmsAuthentication);
            this.tcContent.Controls.Add(this.tpSigning);
            this.tcContent.Controls.Add(this.tpSending);
            this.tcContent.Controls.Add(this.tpResponse);
            this.tcContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcContent.HideTabs = true;
            this.tcContent.Location = new System.Drawing.Point(0, 0);
            this.tcContent.Margin = new System.Windows.Forms.Padding(2);
            this.tcContent.Name = "tcContent";
            this.tcContent.SelectedIndex = 0;
            this.tcContent.Size = new System.Drawing.Size(862, 546);
            this.tcContent.TabIndex = 0;
            this.tcContent.TabStop = false;
            // 
            // tpSmsAuthentication
            // 
            this.tpSmsAuthentication.Controls.Add(this.wizardSmsAuthenticationControl);
            this.tpSmsAuthentication.Location = new System.Drawing.Point(0, 0);
            this.tpSmsAuthentication.Margin = new System.Windows.Forms.Padding(2);
            this.tpSmsAuthentication.Name = "tpSmsAuthentication";
            this.tpSmsAuthentication.Size = new System.Drawing.Size(862, 546);
            this.tpSmsAuthentication.TabIndex = 3;
            this.tpSmsAuthentication.Text = "Authentication";
            // 
            // wizardSmsAuthenticationControl
            // 
            this.wizardSmsAuthenticationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardSmsAuthenticationControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardSmsAuthenticationControl.Location = new System.Drawing.Point(0, 0);
            this.wizardSmsAuthenticationControl.Margin = new System.Windows.Forms.Padding(0);
            this.wizardSmsAuthenticationControl.Name = "wizardSmsAuthenticationControl";
            this.wizardSmsAuthenticationControl.Size = new System.Drawing.Size(862, 546);
            this.wizardSmsAuthenticationControl.TabIndex = 0;
            this.wizardSmsAuthenticationControl.Next += new System.EventHandler(this.SmsAuthenticationControl_Next);
            this.wizardSmsAuthenticationControl.Interrupt += new System.EventHandler(this.ContentControl_Interrupt);
            this.wizardSmsAuthenticationControl.Settings += new System.EventHandler(this.ContentControl_Settings);
            // 
            // tpSigning
            // 
            this.tpSigning.Controls.Add(this.wizardSigningControl);
            this.tpSigning.Location = new System.Drawing.Point(0, 0);
            this.tpSigning.Margin = new System.Windows.Forms.Padding(2);
            this.tpSigning.Name = "tpSigning";
            this.tpSigning.Size = new System.Drawing.Size(896, 507);
            this.tpSigning.TabIndex = 0;
            this.tpSigning.Text = "Signing";
            // 
            // wizardSigningControl
            // 
            this.wizardSigningControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardSigningControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardSigningControl.Location = new System.Drawing.Point(0, 0);
            this.wizardSigningControl.Margin = new System.Windows.Forms.Padding(0);
            this.wizardSigningControl.Name = "wizardSigningControl";
            this.wizardSigningControl.Size = new System.Drawing.Size(896, 507);
            this.wizardSigningControl.TabIndex = 0;
            this.wizardSigningControl.CertificateChanging += new ECommunication.UI.CertificateChangingEventHandler(this.SigningControl_CertificateChanging);
            this.wizardSigningControl.Next += new System.EventHandler(this.SigningControl_Next);
            this.wizardSigningControl.Interrupt += new System.EventHandler(this.ContentControl_Interrupt);
            this.wizardSigningControl.Settings += new System.EventHandler(this.ContentControl_Settings);
            // 
            // tpResponse
            // 
            this.tpResponse.Controls.Add(this.wizardResponseControl);
            this.tpResponse.Location = new System.Drawing.Point(0, 0);
            this.tpResponse.Margin = new System.Windows.Forms.Padding(2);
            this.tpResponse.Name = "tpResponse";
            this.tpResponse.Size = new System.Drawing.Size(896, 507);
            this.tpResponse.TabIndex = 2;
            this.tpResponse.Text = "Response";
            // 
            // wizardResponseControl
            // 
            this.wizardResponseControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardResponseControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardResponseControl.Location = new System.Drawing.Point(0, 0);
            this.wizardResponseControl.Margin = new System.Windows.Forms.Padding(0);
            this.wizardResponseControl.Name = "wizardResponseControl";
            this.wizardResponseControl.Size = new System.Drawing.Size(896, 507);
            this.wizardResponseControl.TabIndex = 0;
            this.wizardResponseControl.Interrupt += new System.EventHandler(this.ContentControl_Interrupt);
            this.wizardResponseControl.Next += new System.EventHandler(this.ResponseControl_Next);
            // 
            // WizzardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(862, 546);
            this.Margin = new System.Windows.Forms.Padding(3);
            this.MinimumSize = new System.Drawing.Size(866, 640);
            this.Name = "WizzardForm";
            this.Text = "eDávky - odeslání podání";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WizardForm_KeyDown);
            this.pnlContainer.ResumeLayout(false);
            this.tpSending.ResumeLayout(false);
            this.tcContent.ResumeLayout(false);
            this.tpSmsAuthentication.ResumeLayout(false);
            this.tpSigning.ResumeLayout(false);
            this.tpResponse.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion
		
		private System.ComponentModel.IContainer components;
		private VALVIVEX.Tools.UI.Common.MultiViewTabControl tcContent;
		private System.Windows.Forms.TabPage tpSmsAuthentication;
		private System.Windows.Forms.TabPage tpSigning;
		private System.Windows.Forms.TabPage tpSending;
		private System.Windows.Forms.TabPage tpResponse;
		private WizzardSmsAuthenticationControl wizardSmsAuthenticationControl;
		private WizzardSigningControl wizardSigningControl;
		private WizzardSendingControl wizardSendingControl;
		private WizzardResponseControl wizardResponseControl;
	}
}
