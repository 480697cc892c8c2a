using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI.VZP.AlternativePortal
  {
  partial class AltWizzardControl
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
      this.tpResponse = new System.Windows.Forms.TabPage();
      this.wizardResponseControl = new AltWizzardResponseControl();
      this.tpSending = new System.Windows.Forms.TabPage();
      this.wizardSendingControl = new AltWizzardSendingControl();
      this.tpSigning = new System.Windows.Forms.TabPage();
      this.wizardSigningControl = new AltWizzardSigningControl();
      this.tcContent = new MultiViewTabControl();
      this.tpResponse.SuspendLayout();
      this.tpSending.SuspendLayout();
      this.tpSigning.SuspendLayout();
      this.tcContent.SuspendLayout();
      this.SuspendLayout();
      // 
      // tpResponse
      // 
      this.tpResponse.Controls.Add(this.wizardResponseControl);
      this.tpResponse.Location = new System.Drawing.Point(0, 0);
      this.tpResponse.Margin = new System.Windows.Forms.Padding(2);
      this.tpResponse.Name = "tpResponse";
      this.tpResponse.Size = new System.Drawing.Size(862, 546);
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
      this.wizardResponseControl.Size = new System.Drawing.Size(862, 546);
      this.wizardResponseControl.TabIndex = 0;
      this.wizardResponseControl.Next += new System.EventHandler(this.ResponseControl_Next);
      // 
      // tpSending
      // 
      this.tpSending.Controls.Add(this.wizardSendingControl);
      this.tpSending.Location = new System.Drawing.Point(0, 0);
      this.tpSending.Margin = new System.Windows.Forms.Padding(2);
      this.tpSending.Name = "tpSending";
      this.tpSending.Size = new System.Drawing.Size(862, 546);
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
      this.wizardSendingControl.Size = new System.Drawing.Size(862, 546);
      this.wizardSendingControl.TabIndex = 0;
      this.wizardSendingControl.Next += new System.EventHandler(this.SendingControl_Next);
      this.wizardSendingControl.Back += new System.EventHandler(this.SendingControl_Back);
      // 
      // tpSigning
      // 
      this.tpSigning.Controls.Add(this.wizardSigningControl);
      this.tpSigning.Location = new System.Drawing.Point(0, 0);
      this.tpSigning.Margin = new System.Windows.Forms.Padding(2);
      this.tpSigning.Name = "tpSigning";
      this.tpSigning.Size = new System.Drawing.Size(862, 546);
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
      this.wizardSigningControl.Size = new System.Drawing.Size(862, 546);
      this.wizardSigningControl.TabIndex = 0;
      this.wizardSigningControl.Next += new System.EventHandler(this.SigningControl_Next);
      this.wizardSigningControl.Interrupt += new System.EventHandler(this.SigningControl_Interrupt);
      this.wizardSigningControl.Settings += new System.EventHandler(this.ContentControl_Settings);
      // 
      // tcContent
      // 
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
      this.tcContent.TabIndex = 1;
      this.tcContent.TabStop = false;
      // 
      // AltWizzardControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.tcContent);
      this.Name = "AltWizzardControl";
      this.Size = new System.Drawing.Size(862, 546);
      this.tpResponse.ResumeLayout(false);
      this.tpSending.ResumeLayout(false);
      this.tpSigning.ResumeLayout(false);
      this.tcContent.ResumeLayout(false);
      this.ResumeLayout(false);
      }

    #endregion

    private System.Windows.Forms.TabPage tpResponse;
    private AltWizzardResponseControl wizardResponseControl;
    private System.Windows.Forms.TabPage tpSending;
    private AltWizzardSendingControl wizardSendingControl;
    private System.Windows.Forms.TabPage tpSigning;
    private AltWizzardSigningControl wizardSigningControl;
    private MultiViewTabControl tcContent;
    }
  }
