namespace ECommunication.UI.Mailboxes
{
    partial class MailboxMessageRecordCtr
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.portalVZPMessageViewer = new ECommunication.UI.VZP.Mailboxes.PortalVZPMailboxMessageRecordCtr();
            this.portalZPMessageViewer = new ECommunication.UI.PortalZP.Mailboxes.PortalZPMailboxMessageRecordCtr();
            this.SuspendLayout();
            // 
            // portalVZPMessageViewer
            // 
            this.portalVZPMessageViewer.AutoScroll = true;
            this.portalVZPMessageViewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.portalVZPMessageViewer.Dock = System.Windows.Forms.DockStyle.Top;
            this.portalVZPMessageViewer.Location = new System.Drawing.Point(0, 78);
            this.portalVZPMessageViewer.Name = "portalVZPMessageViewer";
            this.portalVZPMessageViewer.ParentSubmissionID = null;
            this.portalVZPMessageViewer.Size = new System.Drawing.Size(644, 243);
            this.portalVZPMessageViewer.TabIndex = 3;
            this.portalVZPMessageViewer.Visible = false;
            // 
            // portalZPMessageViewer
            // 
            this.portalZPMessageViewer.AutoScroll = true;
            this.portalZPMessageViewer.AutoSize = true;
            this.portalZPMessageViewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.portalZPMessageViewer.Dock = System.Windows.Forms.DockStyle.Top;
            this.portalZPMessageViewer.Location = new System.Drawing.Point(0, 0);
            this.portalZPMessageViewer.Name = "portalZPMessageViewer";
            this.portalZPMessageViewer.Size = new System.Drawing.Size(644, 78);
            this.portalZPMessageViewer.TabIndex = 2;
            this.portalZPMessageViewer.Visible = false;
            // 
            // MailboxMessageRecordCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.portalVZPMessageViewer);
            this.Controls.Add(this.portalZPMessageViewer);
            this.Name = "MailboxMessageRecordCtr";
            this.Size = new System.Drawing.Size(644, 336);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ECommunication.UI.PortalZP.Mailboxes.PortalZPMailboxMessageRecordCtr portalZPMessageViewer;
        private ECommunication.UI.VZP.Mailboxes.PortalVZPMailboxMessageRecordCtr portalVZPMessageViewer;
    }
}
