using VALVIVEX.Tools;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI.PortalZP.Mailboxes
{
    partial class MailboxesConfigurationCtl
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.pnlMain = new RoundCornerPanel();
            this.lblMaxCount = new System.Windows.Forms.Label();
            this.nudMaxCount = new System.Windows.Forms.NumericUpDown();
            this.chbRestrictMaxCount = new System.Windows.Forms.CheckBox();
            this.chbPouzivatSchranky = new System.Windows.Forms.CheckBox();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxCount)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.BorderColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.pnlMain.BorderRadius = 8;
            this.pnlMain.Controls.Add(this.lblMaxCount);
            this.pnlMain.Controls.Add(this.nudMaxCount);
            this.pnlMain.Controls.Add(this.chbRestrictMaxCount);
            this.pnlMain.Controls.Add(this.chbPouzivatSchranky);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(2);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(7);
            this.pnlMain.Size = new System.Drawing.Size(471, 194);
            this.pnlMain.TabIndex = 0;
            // 
            // lblMaxCount
            // 
            this.lblMaxCount.AutoSize = true;
            this.lblMaxCount.Enabled = false;
            this.lblMaxCount.Location = new System.Drawing.Point(28, 55);
            this.lblMaxCount.Name = "lblMaxCount";
            this.lblMaxCount.Size = new System.Drawing.Size(117, 13);
            this.lblMaxCount.TabIndex = 2;
            this.lblMaxCount.Text = "Maximální počet zpráv:";
            // 
            // nudMaxCount
            // 
            this.nudMaxCount.Enabled = false;
            this.nudMaxCount.Location = new System.Drawing.Point(151, 53);
            this.nudMaxCount.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudMaxCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudMaxCount.Name = "nudMaxCount";
            this.nudMaxCount.Size = new System.Drawing.Size(96, 20);
            this.nudMaxCount.TabIndex = 3;
            this.nudMaxCount.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // chbRestrictMaxCount
            // 
            this.chbRestrictMaxCount.AutoSize = true;
            this.chbRestrictMaxCount.Enabled = false;
            this.chbRestrictMaxCount.Location = new System.Drawing.Point(10, 31);
            this.chbRestrictMaxCount.Margin = new System.Windows.Forms.Padding(2);
            this.chbRestrictMaxCount.Name = "chbRestrictMaxCount";
            this.chbRestrictMaxCount.Size = new System.Drawing.Size(294, 17);
            this.chbRestrictMaxCount.TabIndex = 1;
            this.chbRestrictMaxCount.Text = "Omezit maximální počet zpráv stažených v jednom kroku";
            this.chbRestrictMaxCount.UseVisualStyleBackColor = true;
            this.chbRestrictMaxCount.CheckedChanged += new System.EventHandler(this.chbRestrictMaxCount_CheckedChanged);
            // 
            // chbPouzivatSchranky
            // 
            this.chbPouzivatSchranky.AutoSize = true;
            this.chbPouzivatSchranky.Location = new System.Drawing.Point(10, 10);
            this.chbPouzivatSchranky.Margin = new System.Windows.Forms.Padding(2);
            this.chbPouzivatSchranky.Name = "chbPouzivatSchranky";
            this.chbPouzivatSchranky.Size = new System.Drawing.Size(115, 17);
            this.chbPouzivatSchranky.TabIndex = 0;
            this.chbPouzivatSchranky.Text = "Používat schránky";
            this.chbPouzivatSchranky.UseVisualStyleBackColor = true;
            this.chbPouzivatSchranky.CheckedChanged += new System.EventHandler(this.chbPouzivatSchranky_CheckedChanged);
            // 
            // MailboxesConfigurationCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            this.Controls.Add(this.pnlMain);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "MailboxesConfigurationCtl";
            this.Size = new System.Drawing.Size(471, 194);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxCount)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private RoundCornerPanel pnlMain;
        private System.Windows.Forms.CheckBox chbPouzivatSchranky;
        private System.Windows.Forms.CheckBox chbRestrictMaxCount;
        private System.Windows.Forms.Label lblMaxCount;
        private System.Windows.Forms.NumericUpDown nudMaxCount;
    }
}
