namespace valvivex.eneschopenka.UI.ConfigurationUser
{
    partial class CiselnikOkresuFrm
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
            this.ctrCiselnikOkresu = new valvivex.eneschopenka.UI.ConfigurationUser.CtrCiselnikOkresu();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Location = new System.Drawing.Point(893, 487);
            this.pnlContainer.Size = new System.Drawing.Size(0, 0);
            this.pnlContainer.Visible = false;
            // 
            // ctrCiselnikOkresu
            // 
            this.ctrCiselnikOkresu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrCiselnikOkresu.Location = new System.Drawing.Point(0, 0);
            this.ctrCiselnikOkresu.Name = "ctrCiselnikOkresu";
            this.ctrCiselnikOkresu.Size = new System.Drawing.Size(616, 502);
            this.ctrCiselnikOkresu.TabIndex = 1;
            // 
            // CiselnikOkresuFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(616, 502);
            this.Controls.Add(this.ctrCiselnikOkresu);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.HelpButtonVisible = true;
            this.HelpTopic = "cgmesky_fraze.htm";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "CiselnikOkresuFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PN - pobočky ČSSZ";
            this.Controls.SetChildIndex(this.pnlContainer, 0);
            this.Controls.SetChildIndex(this.ctrCiselnikOkresu, 0);
            this.ResumeLayout(false);

        }
        #endregion

        private CtrCiselnikOkresu ctrCiselnikOkresu;
    }
}
