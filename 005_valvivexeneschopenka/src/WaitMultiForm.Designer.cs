namespace valvivex.eNeschopenka
{
    partial class WaitMultiForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitMultiForm));
            this.pbPrubeh = new System.Windows.Forms.ProgressBar();
            this.imgWait = new System.Windows.Forms.PictureBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lbl_Prubeh = new System.Windows.Forms.Label();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOffline = new System.Windows.Forms.Button();
            this.lblTimeRemaining = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.imgWait)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbPrubeh
            // 
            this.pbPrubeh.Location = new System.Drawing.Point(162, 89);
            this.pbPrubeh.Name = "pbPrubeh";
            this.pbPrubeh.Size = new System.Drawing.Size(345, 22);
            this.pbPrubeh.TabIndex = 0;
            // 
            // imgWait
            // 
            this.imgWait.Image = global::valvivex.eNeschopenka.Properties.Resources.loader;
            this.imgWait.Location = new System.Drawing.Point(-152, -82);
            this.imgWait.Name = "imgWait";
            this.imgWait.Size = new System.Drawing.Size(298, 221);
            this.imgWait.TabIndex = 1;
            this.imgWait.TabStop = false;
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInfo.Location = new System.Drawing.Point(158, 13);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(349, 45);
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = "Probíhá sestavení případu z jednotlivých podání předaných na ČSSZ.";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Prubeh
            // 
            this.lbl_Prubeh.AutoSize = true;
            this.lbl_Prubeh.Location = new System.Drawing.Point(159, 70);
            this.lbl_Prubeh.Name = "lbl_Prubeh";
            this.lbl_Prubeh.Size = new System.Drawing.Size(98, 13);
            this.lbl_Prubeh.TabIndex = 3;
            this.lbl_Prubeh.Text = "Průběh zpracování";
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.SystemColors.Control;
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOffline);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 132);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new System.Windows.Forms.Padding(8);
            this.pnlButtons.Size = new System.Drawing.Size(534, 44);
            this.pnlButtons.TabIndex = 5;
            // 
            // btnCancel
            // 
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(131, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(189, 28);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Přerušit";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOffline
            // 
            this.btnOffline.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnOffline.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOffline.Location = new System.Drawing.Point(320, 8);
            this.btnOffline.Name = "btnOffline";
            this.btnOffline.Size = new System.Drawing.Size(206, 28);
            this.btnOffline.TabIndex = 0;
            this.btnOffline.Text = "Přerušit a přejít do Offline módu";
            this.btnOffline.UseVisualStyleBackColor = true;
            // 
            // lblTimeRemaining
            // 
            this.lblTimeRemaining.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTimeRemaining.Location = new System.Drawing.Point(407, 70);
            this.lblTimeRemaining.Name = "lblTimeRemaining";
            this.lblTimeRemaining.Size = new System.Drawing.Size(100, 14);
            this.lblTimeRemaining.TabIndex = 6;
            this.lblTimeRemaining.Text = "label1";
            this.lblTimeRemaining.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblTimeRemaining.Visible = false;
            // 
            // WaitMultiForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(534, 176);
            this.Controls.Add(this.lblTimeRemaining);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lbl_Prubeh);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.imgWait);
            this.Controls.Add(this.pbPrubeh);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitMultiForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Komunikace s ČSSZ";
            ((System.ComponentModel.ISupportInitialize)(this.imgWait)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox imgWait;
        public System.Windows.Forms.ProgressBar pbPrubeh;
        public System.Windows.Forms.Label lbl_Prubeh;
        public System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Panel pnlButtons;
        public System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.Button btnOffline;
        private System.Windows.Forms.Label lblTimeRemaining;
    }
}
