namespace ECommunication.UI
{
    partial class TaskStatusCtr
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pnlImage;
        private System.Windows.Forms.Label labTaskName;
        private System.Windows.Forms.CheckBox chb;
        private System.Windows.Forms.Label lab;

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
            this.pnlImage = new System.Windows.Forms.Panel();
            this.lab = new System.Windows.Forms.Label();
            this.chb = new System.Windows.Forms.CheckBox();
            this.labTaskName = new System.Windows.Forms.Label();
            this.pnlImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlImage
            // 
            this.pnlImage.BackColor = System.Drawing.Color.Transparent;
            this.pnlImage.Controls.Add(this.lab);
            this.pnlImage.Controls.Add(this.chb);
            this.pnlImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlImage.Location = new System.Drawing.Point(0, 0);
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.Size = new System.Drawing.Size(18, 35);
            this.pnlImage.TabIndex = 0;
            //
            // lab
            //
            this.lab.AutoSize = true;
            this.lab.ForeColor = System.Drawing.Color.Yellow;
            this.lab.Location = new System.Drawing.Point(3, 11);
            this.lab.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lab.Name = "lab";
            this.lab.Size = new System.Drawing.Size(13, 13);
            this.lab.TabIndex = 4;
            this.lab.Text = ">";
            this.lab.Visible = false;
            // 
            // chb
            // 
            this.chb.AutoSize = true;
            this.chb.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(210)))), ((int)(((byte)(227)))));
            this.chb.Checked = true;
            this.chb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb.Enabled = false;
            this.chb.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.chb.FlatAppearance.BorderSize = 0;
            this.chb.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(210)))), ((int)(((byte)(227)))));
            this.chb.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chb.Location = new System.Drawing.Point(3, 12);
            this.chb.Margin = new System.Windows.Forms.Padding(2);
            this.chb.Name = "chb";
            this.chb.Size = new System.Drawing.Size(12, 11);
            this.chb.TabIndex = 2;
            this.chb.TabStop = false;
            this.chb.UseVisualStyleBackColor = false;
            this.chb.Visible = false;
            // 
            // labTaskName
            // 
            this.labTaskName.BackColor = System.Drawing.Color.Transparent;
            this.labTaskName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labTaskName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labTaskName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(160)))));
            this.labTaskName.Location = new System.Drawing.Point(18, 0);
            this.labTaskName.Name = "labTaskName";
            this.labTaskName.Size = new System.Drawing.Size(198, 35);
            this.labTaskName.TabIndex = 2;
            this.labTaskName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TaskStatusCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labTaskName);
            this.Controls.Add(this.pnlImage);
            this.Name = "TaskStatusCtr";
            this.Size = new System.Drawing.Size(216, 35);
            this.pnlImage.ResumeLayout(false);
            this.pnlImage.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
