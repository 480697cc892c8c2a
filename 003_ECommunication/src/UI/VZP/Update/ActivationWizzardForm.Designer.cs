using System;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI.VZP.Update
{
    partial class ActivationWizzardForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MultiViewTabControl tcContent;
        private System.Windows.Forms.TabPage tpSigning;
        private System.Windows.Forms.TabPage tpSending;
        private System.Windows.Forms.TabPage tpResponse;
        private RoundCornerPanel pnlStep;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnInterrupt;
        private System.Windows.Forms.Label lblElSubmission;
        private TaskListCtr taskListCtr;
        private WizzardAuthenticationControl wizardAuthenticationControl;
        private WizzardSendingControl wizardSendingControl;
        private WizzardResponseControl wizardResponseControl;
        private RoundCornerPanel pnlMain;
        private RoundCornerPanel pnlRight;


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tpSending = new System.Windows.Forms.TabPage();
            this.wizardSendingControl = new ECommunication.UI.VZP.Update.WizzardSendingControl();
            this.wizardResponseControl = new ECommunication.UI.VZP.Update.WizzardResponseControl();
            this.tcContent = new VALVIVEX.Tools.UI.Common.MultiViewTabControl();
            this.tpSigning = new System.Windows.Forms.TabPage();
            this.wizardAuthenticationControl = new ECommunication.UI.VZP.Update.WizzardAuthenticationControl();
            this.tpResponse = new System.Windows.Forms.TabPage();
            this.pnlStep = new ECommunication.UI.RoundCornerPanel();
            this.taskListCtr = new ECommunication.UI.TaskListCtr();
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnInterrupt = new System.Windows.Forms.Button();
            this.lblElSubmission = new System.Windows.Forms.Label();
            this.pnlMain = new ECommunication.UI.RoundCornerPanel();
            this.pnlRight = new ECommunication.UI.RoundCornerPanel();
            this.pnlContainer.SuspendLayout();
            this.tpSending.SuspendLayout();
            this.tcContent.SuspendLayout();
            this.tpSigning.SuspendLayout();
            this.tpResponse.SuspendLayout();
            this.pnlStep.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Controls.Add(this.pnlMain);
            this.pnlContainer.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.pnlContainer.Size = new System.Drawing.Size(862, 545);
            // 
            // tpSending
            // 
            this.tpSending.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpSending.Controls.Add(this.wizardSendingControl);
            this.tpSending.Location = new System.Drawing.Point(0, 0);
            this.tpSending.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tpSending.Name = "tpSending";
            this.tpSending.Size = new System.Drawing.Size(694, 489);
            this.tpSending.TabIndex = 1;
            this.tpSending.Text = "Sending";
            // 
            // wizardSendingControl
            // 
            this.wizardSendingControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.wizardSendingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardSendingControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardSendingControl.Location = new System.Drawing.Point(0, 0);
            this.wizardSendingControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.wizardSendingControl.Name = "wizardSendingControl";
            this.wizardSendingControl.Size = new System.Drawing.Size(694, 489);
            this.wizardSendingControl.TabIndex = 0;
            this.wizardSendingControl.Error += new System.EventHandler<System.Threading.ThreadExceptionEventArgs>(this.wizardSendingControl_Error);
            this.wizardSendingControl.Next += new System.EventHandler(this.SendingControl_Next);
            // 
            // wizardResponseControl
            // 
            this.wizardResponseControl.AutoScroll = true;
            this.wizardResponseControl.AutoScrollMinSize = new System.Drawing.Size(430, 210);
            this.wizardResponseControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.wizardResponseControl.CaptionText = "Výsledek odeslání žádosti o aktivaci protokolu:";
            this.wizardResponseControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardResponseControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.wizardResponseControl.Location = new System.Drawing.Point(0, 0);
            this.wizardResponseControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.wizardResponseControl.Name = "wizardResponseControl";
            this.wizardResponseControl.Size = new System.Drawing.Size(694, 489);
            this.wizardResponseControl.TabIndex = 0;
            this.wizardResponseControl.Next += new System.EventHandler(this.wizardResponseControl_Next);
            // 
            // tcContent
            // 
            this.tcContent.Controls.Add(this.tpSigning);
            this.tcContent.Controls.Add(this.tpSending);
            this.tcContent.Controls.Add(this.tpResponse);
            this.tcContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcContent.HideTabs = true;
            this.tcContent.Location = new System.Drawing.Point(9, 9);
            this.tcContent.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tcContent.Name = "tcContent";
            this.tcContent.SelectedIndex = 0;
            this.tcContent.Size = new System.Drawing.Size(660, 527);
            this.tcContent.TabIndex = 0;
            this.tcContent.TabStop = false;
            // 
            // tpSigning
            // 
            this.tpSigning.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpSigning.Controls.Add(this.wizardAuthenticationControl);
            this.tpSigning.Location = new System.Drawing.Point(0, 0);
            this.tpSigning.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tpSigning.Name = "tpSigning";
            this.tpSigning.Size = new System.Drawing.Size(660, 527);
            this.tpSigning.TabIndex = 0;
            this.tpSigning.Text = "Signing";
            // 
            // wizardAuthenticationControl
            // 
            this.wizardAuthenticationControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.wizardAuthenticationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardAuthenticationControl.InfoText = "Tento proces aktivuje na portálu VZP správný protokol, aby jste mohli využívat je" +
    "ho služeb.";
            this.wizardAuthenticationControl.Location = new System.Drawing.Point(0, 0);
            this.wizardAuthenticationControl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.wizardAuthenticationControl.Name = "wizardAuthenticationControl";
            this.wizardAuthenticationControl.Size = new System.Drawing.Size(660, 527);
            this.wizardAuthenticationControl.TabIndex = 0;
            this.wizardAuthenticationControl.Next += new System.EventHandler(this.SigningControl_Next);
            this.wizardAuthenticationControl.Back += new System.EventHandler(this.btnInterrupt_Click);
            // 
            // tpResponse
            // 
            this.tpResponse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpResponse.Controls.Add(this.wizardResponseControl);
            this.tpResponse.Location = new System.Drawing.Point(0, 0);
            this.tpResponse.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tpResponse.Name = "tpResponse";
            this.tpResponse.Size = new System.Drawing.Size(694, 489);
            this.tpResponse.TabIndex = 2;
            this.tpResponse.Text = "Response";
            // 
            // pnlStep
            // 
            this.pnlStep.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlStep.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlStep.BorderRadius = 8;
            this.pnlStep.Controls.Add(this.taskListCtr);
            this.pnlStep.Controls.Add(this.btnSettings);
            this.pnlStep.Controls.Add(this.btnInterrupt);
            this.pnlStep.Controls.Add(this.lblElSubmission);
            this.pnlStep.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlStep.Location = new System.Drawing.Point(0, 0);
            this.pnlStep.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pnlStep.Name = "pnlStep";
            this.pnlStep.Size = new System.Drawing.Size(184, 545);
            this.pnlStep.TabIndex = 1;
            // 
            // taskListCtr
            // 
            this.taskListCtr.BackColor = System.Drawing.Color.Transparent;
            this.taskListCtr.CurrentStepNumber = 0;
            this.taskListCtr.Location = new System.Drawing.Point(3, 116);
            this.taskListCtr.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.taskListCtr.Name = "taskListCtr";
            this.taskListCtr.Size = new System.Drawing.Size(178, 123);
            this.taskListCtr.Steps.Add("Parametry připojení");
            this.taskListCtr.Steps.Add("Odeslání požadavku");
            this.taskListCtr.Steps.Add("Zobrazení odpovědi");
            this.taskListCtr.TabIndex = 1;
            // 
            // btnSettings
            // 
            this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettings.Location = new System.Drawing.Point(12, 478);
            this.btnSettings.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(158, 27);
            this.btnSettings.TabIndex = 3;
            this.btnSettings.Text = "&Nastavení...";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnInterrupt
            // 
            this.btnInterrupt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInterrupt.Location = new System.Drawing.Point(13, 509);
            this.btnInterrupt.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnInterrupt.Name = "btnInterrupt";
            this.btnInterrupt.Size = new System.Drawing.Size(158, 27);
            this.btnInterrupt.TabIndex = 2;
            this.btnInterrupt.Text = "Pře&rušit";
            this.btnInterrupt.UseVisualStyleBackColor = true;
            this.btnInterrupt.Click += new System.EventHandler(this.btnInterrupt_Click);
            // 
            // lblElSubmission
            // 
            this.lblElSubmission.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblElSubmission.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblElSubmission.ForeColor = System.Drawing.Color.White;
            this.lblElSubmission.Location = new System.Drawing.Point(10, 9);
            this.lblElSubmission.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblElSubmission.Name = "lblElSubmission";
            this.lblElSubmission.Size = new System.Drawing.Size(161, 70);
            this.lblElSubmission.TabIndex = 0;
            this.lblElSubmission.Text = "Aktivace portálu";
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlMain.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlMain.Controls.Add(this.pnlRight);
            this.pnlMain.Controls.Add(this.pnlStep);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(862, 545);
            this.pnlMain.TabIndex = 1;
            // 
            // pnlRight
            // 
            this.pnlRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.pnlRight.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlRight.Controls.Add(this.tcContent);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRight.Location = new System.Drawing.Point(184, 0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(9, 9, 9, 9);
            this.pnlRight.Size = new System.Drawing.Size(678, 545);
            this.pnlRight.TabIndex = 0;
            // 
            // ActivationWizzardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(862, 545);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.MinimumSize = new System.Drawing.Size(866, 453);
            this.Name = "ActivationWizzardForm";
            this.Text = "eDávky - aktivace portálu VZP";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WizardForm_KeyDown);
            this.pnlContainer.ResumeLayout(false);
            this.tpSending.ResumeLayout(false);
            this.tcContent.ResumeLayout(false);
            this.tpSigning.ResumeLayout(false);
            this.tpResponse.ResumeLayout(false);
            this.pnlStep.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
