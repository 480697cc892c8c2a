namespace ECommunication.UI
{
    partial class CertificatePickerCtr
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ECommunication.UI.RoundCornerPanel pnlMain;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.Button btnInfo;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlCertificateInfo;
        private AutoSizeLabel labPlatiDo;
        private AutoSizeLabel labAdvanced;
        private AutoSizeLabel labName;
        private AutoSizeLabel labPurpose;
        private CertificateWarningsCtr certificateWarningsCtr1;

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
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnInfo = new System.Windows.Forms.Button();
            this.btnChange = new System.Windows.Forms.Button();
            this.pnlMain = new ECommunication.UI.RoundCornerPanel();
            this.certificateWarningsCtr1 = new ECommunication.UI.CertificateWarningsCtr();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlCertificateInfo = new System.Windows.Forms.Panel();
            this.labPlatiDo = new ECommunication.UI.AutoSizeLabel();
            this.labAdvanced = new ECommunication.UI.AutoSizeLabel();
            this.labName = new ECommunication.UI.AutoSizeLabel();
            this.labPurpose = new ECommunication.UI.AutoSizeLabel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.pnlMain.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlCertificateInfo.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRemove
            // 
            this.btnRemove.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRemove.Image = global::ECommunication.Properties.Resources.cert_remove;
            this.btnRemove.Location = new System.Drawing.Point(0, 48);
            this.btnRemove.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(24, 24);
            this.btnRemove.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnRemove, "Odebrání certifikátu.");
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnInfo
            // 
            this.btnInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnInfo.Image = global::ECommunication.Properties.Resources.cert_info;
            this.btnInfo.Location = new System.Drawing.Point(0, 24);
            this.btnInfo.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new System.Drawing.Size(24, 24);
            this.btnInfo.TabIndex = 1;
            this.toolTip1.SetToolTip(this.btnInfo, "Víc informací o zvoleném certifikátu.");
            this.btnInfo.UseVisualStyleBackColor = true;
            this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
            // 
            // btnChange
            // 
            this.btnChange.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnChange.Image = global::ECommunication.Properties.Resources.cert_select;
            this.btnChange.Location = new System.Drawing.Point(0, 0);
            this.btnChange.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(24, 24);
            this.btnChange.TabIndex = 0;
            this.toolTip1.SetToolTip(this.btnChange, "Výběr certifikátu.");
            this.btnChange.UseVisualStyleBackColor = true;
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlMain.BorderRadius = 8;
            this.pnlMain.Controls.Add(this.certificateWarningsCtr1);
            this.pnlMain.Controls.Add(this.panel1);
            this.pnlMain.Controls.Add(this.pnlButtons);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(2);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(5);
            this.pnlMain.Size = new System.Drawing.Size(415, 93);
            this.pnlMain.TabIndex = 0;
            // 
            // certificateWarningsCtr1
            // 
            this.certificateWarningsCtr1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.certificateWarningsCtr1.Location = new System.Drawing.Point(5, 70);
            this.certificateWarningsCtr1.Name = "certificateWarningsCtr1";
            this.certificateWarningsCtr1.Size = new System.Drawing.Size(378, 18);
            this.certificateWarningsCtr1.TabIndex = 2;
            this.certificateWarningsCtr1.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlCertificateInfo);
            this.panel1.Controls.Add(this.labPurpose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panel1.Size = new System.Drawing.Size(378, 83);
            this.panel1.TabIndex = 0;
            // 
            // pnlCertificateInfo
            // 
            this.pnlCertificateInfo.AutoSize = true;
            this.pnlCertificateInfo.Controls.Add(this.labPlatiDo);
            this.pnlCertificateInfo.Controls.Add(this.labAdvanced);
            this.pnlCertificateInfo.Controls.Add(this.labName);
            this.pnlCertificateInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCertificateInfo.Location = new System.Drawing.Point(2, 22);
            this.pnlCertificateInfo.Name = "pnlCertificateInfo";
            this.pnlCertificateInfo.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.pnlCertificateInfo.Size = new System.Drawing.Size(374, 42);
            this.pnlCertificateInfo.TabIndex = 6;
            // 
            // labPlatiDo
            // 
            this.labPlatiDo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labPlatiDo.Dock = System.Windows.Forms.DockStyle.Top;
            this.labPlatiDo.Location = new System.Drawing.Point(5, 29);
            this.labPlatiDo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labPlatiDo.Name = "labPlatiDo";
            this.labPlatiDo.Size = new System.Drawing.Size(369, 13);
            this.labPlatiDo.TabIndex = 2;
            this.labPlatiDo.Text = "Neznámá platnost certifikátu";
            // 
            // labAdvanced
            // 
            this.labAdvanced.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labAdvanced.Dock = System.Windows.Forms.DockStyle.Top;
            this.labAdvanced.Location = new System.Drawing.Point(5, 16);
            this.labAdvanced.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labAdvanced.Name = "labAdvanced";
            this.labAdvanced.Size = new System.Drawing.Size(369, 13);
            this.labAdvanced.TabIndex = 1;
            this.labAdvanced.Text = "Žádné další informace o certifikátu";
            // 
            // labName
            // 
            this.labName.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labName.Dock = System.Windows.Forms.DockStyle.Top;
            this.labName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labName.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labName.Location = new System.Drawing.Point(5, 0);
            this.labName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labName.Name = "labName";
            this.labName.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.labName.Size = new System.Drawing.Size(369, 16);
            this.labName.TabIndex = 0;
            this.labName.Text = "Nezadaný certifikát";
            // 
            // labPurpose
            // 
            this.labPurpose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labPurpose.Dock = System.Windows.Forms.DockStyle.Top;
            this.labPurpose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labPurpose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(160)))));
            this.labPurpose.Location = new System.Drawing.Point(2, 2);
            this.labPurpose.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labPurpose.Name = "labPurpose";
            this.labPurpose.Padding = new System.Windows.Forms.Padding(0, 3, 0, 4);
            this.labPurpose.Size = new System.Drawing.Size(374, 20);
            this.labPurpose.TabIndex = 0;
            this.labPurpose.Text = "Účel certifikátu";
            this.labPurpose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnRemove);
            this.pnlButtons.Controls.Add(this.btnInfo);
            this.pnlButtons.Controls.Add(this.btnChange);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlButtons.Location = new System.Drawing.Point(383, 5);
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.pnlButtons.Size = new System.Drawing.Size(27, 83);
            this.pnlButtons.TabIndex = 1;
            // 
            // CertificatePickerCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlMain);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MinimumSize = new System.Drawing.Size(150, 82);
            this.Name = "CertificatePickerCtr";
            this.Size = new System.Drawing.Size(415, 93);
            this.pnlMain.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlCertificateInfo.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
