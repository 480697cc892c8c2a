namespace ECommunication.UI.PortalZP.Mailboxes
{
    partial class PortalZPMessageRawContentCtr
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
            this.pnlAttachments = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.p = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlSaveButton = new System.Windows.Forms.Panel();
            this.btSaveAttachments = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.pnlDescription = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rcpDescription = new ECommunication.UI.RoundCornerPanel();
            this.txtNote = new ECommunication.UI.AutoSizeLabel();
            this.label21 = new System.Windows.Forms.Label();
            this.pnlMessageText = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rcpText = new ECommunication.UI.RoundCornerPanel();
            this.txtText = new ECommunication.UI.AutoSizeLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlAttachments.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlSaveButton.SuspendLayout();
            this.pnlDescription.SuspendLayout();
            this.panel3.SuspendLayout();
            this.rcpDescription.SuspendLayout();
            this.pnlMessageText.SuspendLayout();
            this.panel5.SuspendLayout();
            this.rcpText.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlAttachments
            // 
            this.pnlAttachments.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.pnlAttachments.Controls.Add(this.panel1);
            this.pnlAttachments.Controls.Add(this.label6);
            this.pnlAttachments.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAttachments.Location = new System.Drawing.Point(0, 73);
            this.pnlAttachments.Name = "pnlAttachments";
            this.pnlAttachments.Padding = new System.Windows.Forms.Padding(8, 0, 8, 3);
            this.pnlAttachments.Size = new System.Drawing.Size(530, 47);
            this.pnlAttachments.TabIndex = 0;
            this.pnlAttachments.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.p);
            this.panel1.Controls.Add(this.pnlSaveButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(8, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(514, 30);
            this.panel1.TabIndex = 0;
            // 
            // p
            // 
            this.p.AutoScroll = true;
            this.p.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p.Location = new System.Drawing.Point(0, 0);
            this.p.Name = "p";
            this.p.Size = new System.Drawing.Size(425, 30);
            this.p.TabIndex = 0;
            // 
            // pnlSaveButton
            // 
            this.pnlSaveButton.Controls.Add(this.btSaveAttachments);
            this.pnlSaveButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlSaveButton.Location = new System.Drawing.Point(425, 0);
            this.pnlSaveButton.Name = "pnlSaveButton";
            this.pnlSaveButton.Size = new System.Drawing.Size(89, 30);
            this.pnlSaveButton.TabIndex = 1;
            // 
            // btSaveAttachments
            // 
            this.btSaveAttachments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSaveAttachments.Location = new System.Drawing.Point(5, 0);
            this.btSaveAttachments.Name = "btSaveAttachments";
            this.btSaveAttachments.Size = new System.Drawing.Size(84, 27);
            this.btSaveAttachments.TabIndex = 0;
            this.btSaveAttachments.Text = "&Ulož přílohy";
            this.btSaveAttachments.UseVisualStyleBackColor = true;
            this.btSaveAttachments.Click += new System.EventHandler(this.btSaveAttachments_Click);
            // 
            // label6
            // 
            this.label6.Dock = System.Windows.Forms.DockStyle.Top;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.label6.Location = new System.Drawing.Point(8, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(514, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Přílohy";
            // 
            // pnlDescription
            // 
            this.pnlDescription.AutoSize = true;
            this.pnlDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.pnlDescription.Controls.Add(this.panel3);
            this.pnlDescription.Controls.Add(this.label21);
            this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescription.Location = new System.Drawing.Point(0, 37);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Padding = new System.Windows.Forms.Padding(8, 0, 8, 3);
            this.pnlDescription.Size = new System.Drawing.Size(530, 36);
            this.pnlDescription.TabIndex = 1;
            this.pnlDescription.Visible = false;
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.Controls.Add(this.rcpDescription);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(8, 13);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(514, 20);
            this.panel3.TabIndex = 5;
            // 
            // rcpDescription
            // 
            this.rcpDescription.AutoSize = true;
            this.rcpDescription.BackColor = System.Drawing.Color.White;
            this.rcpDescription.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.rcpDescription.Controls.Add(this.txtNote);
            this.rcpDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.rcpDescription.Location = new System.Drawing.Point(0, 0);
            this.rcpDescription.Name = "rcpDescription";
            this.rcpDescription.Padding = new System.Windows.Forms.Padding(10, 4, 5, 2);
            this.rcpDescription.Size = new System.Drawing.Size(514, 20);
            this.rcpDescription.TabIndex = 3;
            // 
            // txtNote
            // 
            this.txtNote.BackColor = System.Drawing.SystemColors.Window;
            this.txtNote.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtNote.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.txtNote.Location = new System.Drawing.Point(10, 4);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(499, 14);
            this.txtNote.TabIndex = 0;
            // 
            // label21
            // 
            this.label21.Dock = System.Windows.Forms.DockStyle.Top;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label21.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.label21.Location = new System.Drawing.Point(8, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(514, 13);
            this.label21.TabIndex = 0;
            this.label21.Text = "Poznámka";
            // 
            // pnlMessageText
            // 
            this.pnlMessageText.AutoSize = true;
            this.pnlMessageText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.pnlMessageText.Controls.Add(this.panel5);
            this.pnlMessageText.Controls.Add(this.label5);
            this.pnlMessageText.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMessageText.Location = new System.Drawing.Point(0, 0);
            this.pnlMessageText.Name = "pnlMessageText";
            this.pnlMessageText.Padding = new System.Windows.Forms.Padding(8, 0, 8, 3);
            this.pnlMessageText.Size = new System.Drawing.Size(530, 37);
            this.pnlMessageText.TabIndex = 0;
            this.pnlMessageText.Visible = false;
            // 
            // panel5
            // 
            this.panel5.AutoSize = true;
            this.panel5.Controls.Add(this.rcpText);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(8, 13);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(514, 21);
            this.panel5.TabIndex = 5;
            // 
            // rcpText
            // 
            this.rcpText.AutoSize = true;
            this.rcpText.BackColor = System.Drawing.Color.White;
            this.rcpText.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.rcpText.Controls.Add(this.txtText);
            this.rcpText.Dock = System.Windows.Forms.DockStyle.Top;
            this.rcpText.Location = new System.Drawing.Point(0, 0);
            this.rcpText.Name = "rcpText";
            this.rcpText.Padding = new System.Windows.Forms.Padding(10, 4, 5, 2);
            this.rcpText.Size = new System.Drawing.Size(514, 21);
            this.rcpText.TabIndex = 3;
            // 
            // txtText
            // 
            this.txtText.BackColor = System.Drawing.SystemColors.Window;
            this.txtText.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.txtText.Location = new System.Drawing.Point(10, 4);
            this.txtText.Name = "txtText";
            this.txtText.Size = new System.Drawing.Size(499, 15);
            this.txtText.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.Dock = System.Windows.Forms.DockStyle.Top;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.label5.Location = new System.Drawing.Point(8, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(514, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Text zprávy";
            // 
            // PortalZPMessageRawContentCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.pnlAttachments);
            this.Controls.Add(this.pnlDescription);
            this.Controls.Add(this.pnlMessageText);
            this.Name = "PortalZPMessageRawContentCtr";
            this.Size = new System.Drawing.Size(530, 123);
            this.pnlAttachments.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlSaveButton.ResumeLayout(false);
            this.pnlDescription.ResumeLayout(false);
            this.pnlDescription.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.rcpDescription.ResumeLayout(false);
            this.pnlMessageText.ResumeLayout(false);
            this.pnlMessageText.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.rcpText.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlAttachments;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel p;
        private System.Windows.Forms.Panel pnlSaveButton;
        private System.Windows.Forms.Button btSaveAttachments;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel pnlDescription;
        private System.Windows.Forms.Panel panel3;
        private RoundCornerPanel rcpDescription;
        private AutoSizeLabel txtNote;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Panel pnlMessageText;
        private System.Windows.Forms.Panel panel5;
        private RoundCornerPanel rcpText;
        private AutoSizeLabel txtText;
        private System.Windows.Forms.Label label5;
    }
}
