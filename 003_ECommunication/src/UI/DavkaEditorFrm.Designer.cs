namespace ECommunication.UI
{
    partial class DavkaEditorFrm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.davkaEditorCtr1 = new ECommunication.UI.DavkaEditorCtr();
            this.pnlContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Controls.Add(this.davkaEditorCtr1);
            this.pnlContainer.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.pnlContainer.Size = new System.Drawing.Size(856, 508);
            // 
            // davkaEditorCtr1
            // 
            this.davkaEditorCtr1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.davkaEditorCtr1.Location = new System.Drawing.Point(0, 0);
            this.davkaEditorCtr1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.davkaEditorCtr1.Name = "davkaEditorCtr1";
            this.davkaEditorCtr1.Size = new System.Drawing.Size(856, 508);
            this.davkaEditorCtr1.TabIndex = 0;
            // 
            // DavkaEditorFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(856, 508);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.MinimumSize = new System.Drawing.Size(643, 487);
            this.Name = "DavkaEditorFrm";
            this.ShowInTaskbar = false;
            this.Text = "eDávky - prohlížeč dávek";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DavkaEditorFrm_KeyDown);
            this.pnlContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DavkaEditorCtr davkaEditorCtr1;
    }
}
