namespace ECommunication.UI.PortalZP.Mailboxes
{
    partial class MailboxCommunicatorCtl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblActions = new System.Windows.Forms.Label();
            this.pnlContent = new ECommunication.UI.RoundCornerPanel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpTasks = new System.Windows.Forms.TabPage();
            this.dataGridViewTasks = new System.Windows.Forms.DataGridView();
            this.colCurrentAction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHicCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTaskString = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPortalUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSigningCertificateString = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRememberCertificate = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mailboxTaskCollection = new ECommunication.UI.PortalZP.Mailboxes.MailboxTaskCollection();
            this.tpErrors = new System.Windows.Forms.TabPage();
            this.dataGridViewErrors = new System.Windows.Forms.DataGridView();
            this.colErrorIcon = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colErrorHicCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colErrorString = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.errorMailboxTaskCollection = new ECommunication.UI.PortalZP.Mailboxes.MailboxTaskCollection();
            this.pnlWarning = new ECommunication.UI.Warnings();
            this.pnlHeader = new ECommunication.UI.RoundCornerPanel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblActionDescription = new System.Windows.Forms.Label();
            this.lblTaskDescription = new System.Windows.Forms.Label();
            this.backgroundSender = new ECommunication.UI.PortalZP.BackgroundSender();
            this.pnlContent.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tpTasks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTasks)).BeginInit();
            this.tpErrors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewErrors)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.lblHeader.Location = new System.Drawing.Point(0, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.lblHeader.Size = new System.Drawing.Size(872, 30);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "Průběh akcí";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblActions
            // 
            this.lblActions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblActions.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblActions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.lblActions.Location = new System.Drawing.Point(0, 134);
            this.lblActions.Name = "lblActions";
            this.lblActions.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.lblActions.Size = new System.Drawing.Size(872, 30);
            this.lblActions.TabIndex = 2;
            this.lblActions.Text = "Seznam akcí";
            this.lblActions.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // pnlContent
            // 
            this.pnlContent.BackColor = System.Drawing.SystemColors.Window;
            this.pnlContent.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlContent.Controls.Add(this.tabControl);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 164);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Padding = new System.Windows.Forms.Padding(9);
            this.pnlContent.Size = new System.Drawing.Size(872, 451);
            this.pnlContent.TabIndex = 3;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tpTasks);
            this.tabControl.Controls.Add(this.tpErrors);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.HotTrack = true;
            this.tabControl.Location = new System.Drawing.Point(9, 9);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(854, 433);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabStop = false;
            // 
            // tpTasks
            // 
            this.tpTasks.Controls.Add(this.dataGridViewTasks);
            this.tpTasks.Location = new System.Drawing.Point(4, 26);
            this.tpTasks.Name = "tpTasks";
            this.tpTasks.Padding = new System.Windows.Forms.Padding(3);
            this.tpTasks.Size = new System.Drawing.Size(846, 403);
            this.tpTasks.TabIndex = 0;
            this.tpTasks.Text = "Úkoly";
            this.tpTasks.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTasks
            // 
            this.dataGridViewTasks.AllowUserToAddRows = false;
            this.dataGridViewTasks.AllowUserToOrderColumns = true;
            this.dataGridViewTasks.AllowUserToResizeRows = false;
            this.dataGridViewTasks.AutoGenerateColumns = false;
            this.dataGridViewTasks.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewTasks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTasks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCurrentAction,
            this.colHicCode,
            this.colTaskString,
            this.colPortalUrl,
            this.colSigningCertificateString,
            this.colRememberCertificate});
            this.dataGridViewTasks.DataSource = this.mailboxTaskCollection;
            this.dataGridViewTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewTasks.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewTasks.MultiSelect = false;
            this.dataGridViewTasks.Name = "dataGridViewTasks";
            this.dataGridViewTasks.RowHeadersVisible = false;
            this.dataGridViewTasks.RowTemplate.Height = 24;
            this.dataGridViewTasks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTasks.Size = new System.Drawing.Size(840, 397);
            this.dataGridViewTasks.StandardTab = true;
            this.dataGridViewTasks.TabIndex = 0;
            this.dataGridViewTasks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewTasks_MouseDoubleClick);
            this.dataGridViewTasks.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewTasks_CellFormatting);
            this.dataGridViewTasks.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewTasks_CellPainting);
            // 
            // colCurrentAction
            // 
            this.colCurrentAction.DataPropertyName = "CurrentAction";
            this.colCurrentAction.Frozen = true;
            this.colCurrentAction.HeaderText = "";
            this.colCurrentAction.Name = "colCurrentAction";
            this.colCurrentAction.ReadOnly = true;
            this.colCurrentAction.Width = 50;
            // 
            // colHicCode
            // 
            this.colHicCode.DataPropertyName = "HicCode";
            this.colHicCode.HeaderText = "Kód ZP";
            this.colHicCode.Name = "colHicCode";
            this.colHicCode.ReadOnly = true;
            this.colHicCode.Width = 80;
            // 
            // colTaskString
            // 
            this.colTaskString.DataPropertyName = "TaskString";
            this.colTaskString.HeaderText = "Akce";
            this.colTaskString.Name = "colTaskString";
            this.colTaskString.ReadOnly = true;
            this.colTaskString.Width = 250;
            // 
            // colPortalUrl
            // 
            this.colPortalUrl.DataPropertyName = "PortalUrl";
            this.colPortalUrl.HeaderText = "Url portálu";
            this.colPortalUrl.Name = "colPortalUrl";
            this.colPortalUrl.ReadOnly = true;
            this.colPortalUrl.Width = 250;
            // 
            // colSigningCertificateString
            // 
            this.colSigningCertificateString.DataPropertyName = "SigningCertificateString";
            this.colSigningCertificateString.HeaderText = "Certifikát k podpisu";
            this.colSigningCertificateString.Name = "colSigningCertificateString";
            this.colSigningCertificateString.ReadOnly = true;
            this.colSigningCertificateString.Width = 200;
            // 
            // colRememberCertificate
            // 
            this.colRememberCertificate.DataPropertyName = "RememberCertificate";
            this.colRememberCertificate.HeaderText = "Pamatovat certifikát";
            this.colRememberCertificate.Name = "colRememberCertificate";
            this.colRememberCertificate.Visible = false;
            // 
            // mailboxTaskCollection
            // 
            this.mailboxTaskCollection.AllowEdit = true;
            this.mailboxTaskCollection.AllowNew = false;
            this.mailboxTaskCollection.AllowRemove = true;
            this.mailboxTaskCollection.RaiseListChangedEvents = true;
            // 
            // tpErrors
            // 
            this.tpErrors.Controls.Add(this.dataGridViewErrors);
            this.tpErrors.Location = new System.Drawing.Point(4, 26);
            this.tpErrors.Name = "tpErrors";
            this.tpErrors.Padding = new System.Windows.Forms.Padding(3);
            this.tpErrors.Size = new System.Drawing.Size(846, 403);
            this.tpErrors.TabIndex = 1;
            this.tpErrors.Text = "Chyby";
            this.tpErrors.UseVisualStyleBackColor = true;
            // 
            // dataGridViewErrors
            // 
            this.dataGridViewErrors.AllowUserToAddRows = false;
            this.dataGridViewErrors.AllowUserToOrderColumns = true;
            this.dataGridViewErrors.AllowUserToResizeRows = false;
            this.dataGridViewErrors.AutoGenerateColumns = false;
            this.dataGridViewErrors.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewErrors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewErrors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colErrorIcon,
            this.colErrorHicCode,
            this.colErrorString});
            this.dataGridViewErrors.DataSource = this.errorMailboxTaskCollection;
            this.dataGridViewErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewErrors.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewErrors.MultiSelect = false;
            this.dataGridViewErrors.Name = "dataGridViewErrors";
            this.dataGridViewErrors.RowHeadersVisible = false;
            this.dataGridViewErrors.RowTemplate.Height = 32;
            this.dataGridViewErrors.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewErrors.Size = new System.Drawing.Size(840, 397);
            this.dataGridViewErrors.StandardTab = true;
            this.dataGridViewErrors.TabIndex = 1;
            this.dataGridViewErrors.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewErrors_MouseDoubleClick);
            this.dataGridViewErrors.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewErrors_CellFormatting);
            this.dataGridViewErrors.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewErrors_CellPainting);
            // 
            // colErrorIcon
            // 
            this.colErrorIcon.DataPropertyName = "CurrentAction";
            this.colErrorIcon.Frozen = true;
            this.colErrorIcon.HeaderText = "";
            this.colErrorIcon.Name = "colErrorIcon";
            this.colErrorIcon.ReadOnly = true;
            this.colErrorIcon.Width = 60;
            // 
            // colErrorHicCode
            // 
            this.colErrorHicCode.DataPropertyName = "HicCode";
            this.colErrorHicCode.HeaderText = "Kód ZP";
            this.colErrorHicCode.Name = "colErrorHicCode";
            this.colErrorHicCode.ReadOnly = true;
            this.colErrorHicCode.Width = 80;
            // 
            // colErrorString
            // 
            this.colErrorString.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colErrorString.DataPropertyName = "ErrorString";
            this.colErrorString.HeaderText = "Text chyby";
            this.colErrorString.Name = "colErrorString";
            this.colErrorString.ReadOnly = true;
            // 
            // errorMailboxTaskCollection
            // 
            this.errorMailboxTaskCollection.AllowEdit = true;
            this.errorMailboxTaskCollection.AllowNew = false;
            this.errorMailboxTaskCollection.AllowRemove = false;
            this.errorMailboxTaskCollection.RaiseListChangedEvents = true;
            // 
            // pnlWarning
            // 
            this.pnlWarning.AutoSize = true;
            this.pnlWarning.BackColor = System.Drawing.SystemColors.Window;
            this.pnlWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pnlWarning.Location = new System.Drawing.Point(0, 615);
            this.pnlWarning.Name = "pnlWarning";
            this.pnlWarning.Size = new System.Drawing.Size(872, 0);
            this.pnlWarning.TabIndex = 1;
            this.pnlWarning.TabStop = false;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.SystemColors.Window;
            this.pnlHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlHeader.Controls.Add(this.progressBar);
            this.pnlHeader.Controls.Add(this.lblActionDescription);
            this.pnlHeader.Controls.Add(this.lblTaskDescription);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 30);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Padding = new System.Windows.Forms.Padding(9);
            this.pnlHeader.Size = new System.Drawing.Size(872, 104);
            this.pnlHeader.TabIndex = 1;
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBar.Location = new System.Drawing.Point(9, 71);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(854, 23);
            this.progressBar.Step = 1;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 2;
            // 
            // lblActionDescription
            // 
            this.lblActionDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblActionDescription.Location = new System.Drawing.Point(9, 32);
            this.lblActionDescription.Name = "lblActionDescription";
            this.lblActionDescription.Size = new System.Drawing.Size(854, 39);
            this.lblActionDescription.TabIndex = 1;
            this.lblActionDescription.Text = "Prováděná akce";
            // 
            // lblTaskDescription
            // 
            this.lblTaskDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTaskDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTaskDescription.Location = new System.Drawing.Point(9, 9);
            this.lblTaskDescription.Name = "lblTaskDescription";
            this.lblTaskDescription.Size = new System.Drawing.Size(854, 23);
            this.lblTaskDescription.TabIndex = 0;
            this.lblTaskDescription.Text = "Průběh akcí";
            // 
            // backgroundSender
            // 
            this.backgroundSender.ProgressMessage += new VALVIVEX.Tools.UI.Common.ProgressMessageEventHandler(this.BackgroundSender_ProgressMessage);
            this.backgroundSender.HttpsCertificateTrustFailure += new ECommunication.HttpsCertificateTrustFailureEventHandler(this.BackgroundSender_HttpsCertificateTrustFailure);
            this.backgroundSender.IsAsyncProcessingChanged += new System.EventHandler(this.BackgroundSender_IsAsyncProcessingChanged);
            this.backgroundSender.Finished += new System.EventHandler(this.BackgroundSender_Finished);
            // 
            // MailboxCommunicatorCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.pnlWarning);
            this.Controls.Add(this.lblActions);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.lblHeader);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "MailboxCommunicatorCtl";
            this.Size = new System.Drawing.Size(872, 615);
            this.pnlContent.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tpTasks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTasks)).EndInit();
            this.tpErrors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewErrors)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
