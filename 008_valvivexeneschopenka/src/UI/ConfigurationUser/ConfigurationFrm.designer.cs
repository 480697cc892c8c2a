namespace valvivex.eneschopenka.UI.ConfigurationUser
{
    partial class ConfigurationFrm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region * Windows Form Designer generated code *
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrConfig = new valvivex.eneschopenka.UI.ConfigurationUser.CtrConfig();
            this.SuspendLayout();
            // 
            // ctrConfig
            // 
            this.ctrConfig.BackColor = System.Drawing.Color.White;
            this.ctrConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrConfig.Location = new System.Drawing.Point(0, 0);
            this.ctrConfig.Name = "ctrConfig";
            this.ctrConfig.Size = new System.Drawing.Size(435, 537);
            this.ctrConfig.TabIndex = 2;
            // 
            // ConfigurationFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(435, 537);
            this.Controls.Add(this.ctrConfig);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.HelpButtonVisible = true;
            this.HelpTopic = "cgmesky_aktivace.htm";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(469, 635);
            this.Name = "ConfigurationFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PN - konfigurace";
            this.Controls.SetChildIndex(this.pnlContainer, 0);
            this.Controls.SetChildIndex(this.ctrConfig, 0);
            this.ResumeLayout(false);
        }
        #endregion

        private CtrConfig ctrConfig;
    }
}
