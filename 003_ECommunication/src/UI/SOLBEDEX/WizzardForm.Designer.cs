namespace ECommunication.UI.SOLBEDEX
{
    partial class WizzardForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.tpLogin = new System.Windows.Forms.TabPage();
            this.wizardLoginControl = new WizzardLoginControl();
            this.tcContent = new VALVIVEX.Tools.UI.Common.MultiViewTabControl();
            this.tpRequestView = new System.Windows.Forms.TabPage();
            this.wizardRequestViewControl = new WizzardRequestViewControl();
            this.tpResolveConflicts = new System.Windows.Forms.TabPage();
            this.wizardConflictResolvingControl = new WizzardConflictResolvingControl();
            this.tpOrgUnit = new System.Windows.Forms.TabPage();
            this.wizardOrgUnitControl = new WizzardOrgUnitControl();
            this.tpSending = new System.Windows.Forms.TabPage();
            this.wizardSendingControl = new WizzardSendingControl();
            this.tpResponse = new System.Windows.Forms.TabPage();
            this.wizardResponseControl = new WizzardResponseControl();
            this.pnlContainer.SuspendLayout();
            this.tpLogin.SuspendLayout();
            this.tcContent.SuspendLayout();
            this.tpRequestView.SuspendLayout();
            this.tpResolveConflicts.SuspendLayout();
            this.tpOrgUnit.SuspendLayout();
            this.tpSending.SuspendLayout();
            this.tpResponse.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Controls.Add(this.tcContent);
            this.pnlContainer.Margin = new System.Windows.Forms.Padding(3);
            this.pnlContainer.Size = new System.Drawing.Size(862, 546);
            // 
            // tpLogin
            // 
            this.tpLogin.Controls.Add(this.wizardLoginControl);
            this.tpLogin.Location = new System.Drawing.Point(0, 0);
            this.tpLogin.Margin = new System.Windows.Forms.Padding(2);
            this.tpLogin.Name = "tpLogin";
            this.tpLogin.Size = new System.Drawing.Size(862, 546);
            this.tpLogin.TabIndex = 1;
            this.tpLogin.Text = "Login";
            // 
            // wizardLoginControl
            // 
            this.wizardLoginControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardLoginControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardLoginControl.Location = new System.Drawing.Point(0, 0);
            this.wizardLoginControl.Margin = new System.Windows.Forms.Padding(0);
            this.wizardLoginControl.Name = "wizardLoginControl";
            this.wizardLoginControl.Size = new System.Drawing.Size(862, 546);
            this.wizardLoginControl.TabIndex = 0;
            this.wizardLoginControl.DeletePasswordClicked += new System.ComponentModel.CancelEventHandler(this.LoginControl_DeletePasswordClicked);
            this.wizardLoginControl.Next += new System.EventHandler(this.LoginControl_Next);
            this.wizardLoginControl.Back += new System.EventHandler(this.LoginControl_Back);
            this.wizardLoginControl.Interrupt += new System.EventHandler(this.ContentControl_Interrupt);
            this.wizardLoginControl.Settings += new System.EventHandler(this.ContentControl_Settings);
            // 
            // tcContent
            // 
            this.tcContent.Controls.Add(this.tpRequestView);
            this.tcContent.Controls.Add(this.tpLogin);
            this.tcContent.Controls.Add(this.tpResolveConflicts);
            this.tcContent.Controls.Add(this.tpOrgUnit);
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
            // tpRequestView
            // 
            this.tpRequestView.Controls.Add(this.wizardRequestViewControl);
            this.tpRequestView.Location = new System.Drawing.Point(0, 0);
            this.tpRequestView.Margin = new System.Windows.Forms.Padding(2);
            this.tpRequestView.Name = "tpRequestView";
            this.tpRequestView.Size = new System.Drawing.Size(862, 546);
            this.tpRequestView.TabIndex = 0;
            this.tpRequestView.Text = "View request";
            // 
            // wizardRequestViewControl
            // 
            this.wizardRequestViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardRequestViewControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardRequestViewControl.Location = new System.Drawing.Point(0, 0);
            this.wizardRequestViewControl.Margin = new System.Windows.Forms.Padding(0);
            this.wizardRequestViewControl.Name = "wizardRequestViewControl";
            this.wizardRequestViewControl.Size = new System.Drawing.Size(862, 546);
            this.wizardRequestViewControl.TabIndex = 0;
            this.wizardRequestViewControl.Next += new System.EventHandler(this.RequestViewControl_Next);
            this.wizardRequestViewControl.Interrupt += new System.EventHandler(this.ContentControl_Interrupt);
            this.wizardRequestViewControl.Settings += new System.EventHandler(this.ContentControl_Settings);
            // 
            // tpResolveConflicts
            // 
            this.tpResolveConflicts.Controls.Add(this.wizardConflictResolvingControl);
            this.tpResolveConflicts.Location = new System.Drawing.Point(0, 0);
            this.tpResolveConflicts.Margin = new System.Windows.Forms.Padding(2);
            this.tpResolveConflicts.Name = "tpResolveConflicts";
            this.tpResolveConflicts.Size = new System.Drawing.Size(896, 508);
            this.tpResolveConflicts.TabIndex = 3;
            this.tpResolveConflicts.Text = "Resolve conflicts";
            // 
            // wizardConflictResolvingControl
            // 
            this.wizardConflictResolvingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardConflictResolvingControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardConflictResolvingControl.Location = new System.Drawing.Point(0, 0);
            this.wizardConflictResolvingControl.Margin = new System.Windows.Forms.Padding(0);
            this.wizardConflictResolvingControl.Name = "wizardConflictResolvingControl";
            this.wizardConflictResolvingControl.Size = new System.Drawing.Size(896, 508);
            this.wizardConflictResolvingControl.TabIndex = 0;
            this.wizardConflictResolvingControl.Next += new System.EventHandler(this.ConflictResolvingControl_Next);
            this.wizardConflictResolvingControl.Back += new System.EventHandler(this.ConflictResolvingControl_Back);
            this.wizardConflictResolvingControl.Interrupt += new System.EventHandler(this.ContentControl_Interrupt);
            // 
            // tpOrgUnit
            // 
            this.tpOrgUnit.Controls.Add(this.wizardOrgUnitControl);
            this.tpOrgUnit.Location = new System.Drawing.Point(0, 0);
            this.tpOrgUnit.Margin = new System.Windows.Forms.Padding(2);
            this.tpOrgUnit.Name = "tpOrgUnit";
            this.tpOrgUnit.Size = new System.Drawing.Size(896, 508);
            this.tpOrgUnit.TabIndex = 3;
            this.tpOrgUnit.Text = "Organization unit choice";
            // 
            // wizardOrgUnitControl
            // 
            this.wizardOrgUnitControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardOrgUnitControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardOrgUnitControl.Location = new System.Drawing.Point(0, 0);
            this.wizardOrgUnitControl.Margin = new System.Windows.Forms.Padding(0);
            this.wizardOrgUnitControl.Name = "wizardOrgUnitControl";
            this.wizardOrgUnitControl.Size = new System.Drawing.Size(896, 508);
            this.wizardOrgUnitControl.TabIndex = 0;
            this.wizardOrgUnitControl.Next += new System.EventHandler(this.wizardOrgUnitControl_Next);
            this.wizardOrgUnitControl.Back += new System.EventHandler(this.wizardOrgUnitControl_Back);
            this.wizardOrgUnitControl.Interrupt += new System.EventHandler(this.ContentControl_Interrupt);
            // 
            // tpSending
            // 
            this.tpSending.Controls.Add(this.wizardSendingControl);
            this.tpSending.Location = new System.Drawing.Point(0, 0);
            this.tpSending.Margin = new System.Windows.Forms.Padding(2);
            this.tpSending.Name = "tpSending";
            this.tpSending.Size = new System.Drawing.Size(896, 508);
            this.tpSending.TabIndex = 4;
            this.tpSending.Text = "Sending";
            // 
            // wizardSendingControl
            // 
            this.wizardSendingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardSendingControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardSendingControl.Location = new System.Drawing.Point(0, 0);
            this.wizardSendingControl.Margin = new System.Windows.Forms.Padding(0);
            this.wizardSendingControl.Name = "wizardSendingControl";
            this.wizardSendingControl.Size = new System.Drawing.Size(896, 508);
            this.wizardSendingControl.TabIndex = 0;
            this.wizardSendingControl.Next += new System.EventHandler(this.SendingControl_Next);
            this.wizardSendingControl.Back += new System.EventHandler(this.SendingControl_Back);
            this.wizardSendingControl.Interrupt += new System.EventHandler(this.ContentControl_Interrupt);
            // 
            // tpResponse
            // 
            this.tpResponse.Controls.Add(this.wizardResponseControl);
            this.tpResponse.Location = new System.Drawing.Point(0, 0);
            this.tpResponse.Margin = new System.Windows.Forms.Padding(2);
            this.tpResponse.Name = "tpResponse";
            this.tpResponse.Size = new System.Drawing.Size(896, 508);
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
            this.wizardResponseControl.Size = new System.Drawing.Size(896, 508);
            this.wizardResponseControl.TabIndex = 0;
            this.wizardResponseControl.Next += new System.EventHandler(this.ResponseControl_Next);
            this.wizardResponseControl.Interrupt += new System.EventHandler(this.ContentControl_Interrupt);
            // 
            // WizzardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(862, 546);
            this.Margin = new System.Windows.Forms.Padding(3);
            this.MinimumSize = new System.Drawing.Size(866, 454);
            this.Name = "WizzardForm";
            this.Text = "eDávky - odeslání podání";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WizzardForm_KeyDown);
            this.pnlContainer.ResumeLayout(false);
            this.tpLogin.ResumeLayout(false);
            this.tcContent.ResumeLayout(false);
            this.tpRequestView.ResumeLayout(false);
            this.tpResolveConflicts.ResumeLayout(false);
            this.tpOrgUnit.ResumeLayout(false);
            this.tpSending.ResumeLayout(false);
            this.tpResponse.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private VALVIVEX.Tools.UI.Common.MultiViewTabControl tcContent;
        private System.Windows.Forms.TabPage tpRequestView;
        private System.Windows.Forms.TabPage tpResponse;
        private System.Windows.Forms.TabPage tpLogin;
        private System.Windows.Forms.TabPage tpResolveConflicts;
        private System.Windows.Forms.TabPage tpOrgUnit;
        private System.Windows.Forms.TabPage tpSending;
        private WizzardRequestViewControl wizardRequestViewControl;
        private WizzardLoginControl wizardLoginControl;
        private WizzardConflictResolvingControl wizardConflictResolvingControl;
        private WizzardOrgUnitControl wizardOrgUnitControl;
        private WizzardSendingControl wizardSendingControl;
        private WizzardResponseControl wizardResponseControl;
    }
}
