namespace ECommunication.UI.Settings {
	partial class HicSettingsViewer {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlBottomLeft = new System.Windows.Forms.Panel();
            this.pnlPodrobnosti = new ECommunication.UI.RoundCornerPanel();
            this.txtPortalType = new System.Windows.Forms.TextBox();
            this.dataGridView = new ECommunication.UI.Grid();
            this.hicCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hicNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.portalUrlDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UseMailboxes = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.portalTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hicSettingsCol = new ECommunication.UI.Settings.HicSettingsCol();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.txtHicName = new System.Windows.Forms.TextBox();
            this.txtHicCode = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblPortalDescription = new System.Windows.Forms.Label();
            this.pnlBottomRight = new System.Windows.Forms.Panel();
            this.pnlMiniViewers = new ECommunication.UI.RoundCornerPanel();
            this.tcMiniViewers = new VALVIVEX.Tools.UI.Common.MultiViewTabControl();
            this.tpNoPortal = new System.Windows.Forms.TabPage();
            this.tpVZP = new System.Windows.Forms.TabPage();
            this.cmvVZP = new ECommunication.UI.VZP.ConfigurationMiniViewer();
            this.tpPortalZP = new System.Windows.Forms.TabPage();
            this.cmvPortalZP = new ECommunication.UI.PortalZP.ConfigurationMiniViewer();
            this.tpSOLBEDEX = new System.Windows.Forms.TabPage();
            this.cmvSOLBEDEX = new ECommunication.UI.SOLBEDEX.ConfigurationMiniViewer();
            this.pnlDetailButton = new System.Windows.Forms.Panel();
            this.btDetail = new System.Windows.Forms.Button();
            this.labCaption = new System.Windows.Forms.Label();
            this.gbGrid = new ECommunication.UI.RoundCornerPanel();
            this.tpPVZP = new System.Windows.Forms.TabPage();
            this.cmvPVZP = new ECommunication.UI.PVZP.ConfigurationMiniViewer();
            this.pnlBottom.SuspendLayout();
            this.pnlBottomLeft.SuspendLayout();
            this.pnlPodrobnosti.SuspendLayout();
            this.pnlBottomRight.SuspendLayout();
            this.pnlMiniViewers.SuspendLayout();
            this.tcMiniViewers.SuspendLayout();
            this.tpVZP.SuspendLayout();
            this.tpPortalZP.SuspendLayout();
            this.tpSOLBEDEX.SuspendLayout();
            this.pnlDetailButton.SuspendLayout();
            this.gbGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.tpPVZP.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.pnlBottomLeft);
            this.pnlBottom.Controls.Add(this.pnlBottomRight);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(2, 159);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new System.Windows.Forms.Padding(0, 12, 0, 0);
            this.pnlBottom.Size = new System.Drawing.Size(592, 158);
            this.pnlBottom.TabIndex = 2;
            // 
            // pnlBottomLeft
            // 
            this.pnlBottomLeft.Controls.Add(this.pnlPodrobnosti);
            this.pnlBottomLeft.Controls.Add(this.lblPortalDescription);
            this.pnlBottomLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottomLeft.Location = new System.Drawing.Point(0, 12);
            this.pnlBottomLeft.Margin = new System.Windows.Forms.Padding(2);
            this.pnlBottomLeft.Name = "pnlBottomLeft";
            this.pnlBottomLeft.Padding = new System.Windows.Forms.Padding(0, 0, 16, 0);
            this.pnlBottomLeft.Size = new System.Drawing.Size(347, 146);
            this.pnlBottomLeft.TabIndex = 2;
            // 
            // pnlPodrobnosti
            // 
            this.pnlPodrobnosti.BackColor = System.Drawing.SystemColors.Window;
            this.pnlPodrobnosti.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlPodrobnosti.Controls.Add(this.txtPortalType);
            this.pnlPodrobnosti.Controls.Add(this.txtUrl);
            this.pnlPodrobnosti.Controls.Add(this.txtHicName);
            this.pnlPodrobnosti.Controls.Add(this.txtHicCode);
            this.pnlPodrobnosti.Controls.Add(this.label3);
            this.pnlPodrobnosti.Controls.Add(this.label4);
            this.pnlPodrobnosti.Controls.Add(this.label2);
            this.pnlPodrobnosti.Controls.Add(this.label1);
            this.pnlPodrobnosti.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPodrobnosti.Location = new System.Drawing.Point(0, 18);
            this.pnlPodrobnosti.Name = "pnlPodrobnosti";
            this.pnlPodrobnosti.Size = new System.Drawing.Size(331, 128);
            this.pnlPodrobnosti.TabIndex = 1;
            // 
            // txtPortalType
            // 
            this.txtPortalType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPortalType.BackColor = System.Drawing.SystemColors.Window;
            this.txtPortalType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPortalType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.hicSettingsCol, "PortalTypeText", true));
            this.txtPortalType.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtPortalType.Location = new System.Drawing.Point(111, 50);
            this.txtPortalType.Margin = new System.Windows.Forms.Padding(2);
            this.txtPortalType.Name = "txtPortalType";
            this.txtPortalType.ReadOnly = true;
            this.txtPortalType.Size = new System.Drawing.Size(206, 12);
            this.txtPortalType.TabIndex = 5;
            this.txtPortalType.TabStop = false;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToOrderColumns = true;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.AutoGenerateColumns = false;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.hicCodeDataGridViewTextBoxColumn,
            this.hicNameDataGridViewTextBoxColumn,
            this.portalUrlDataGridViewTextBoxColumn,
            this.UseMailboxes,
            this.portalTypeDataGridViewTextBoxColumn});
            this.dataGridView.DataSource = this.hicSettingsCol;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView.Location = new System.Drawing.Point(7, 7);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(578, 119);
            this.dataGridView.StandardTab = true;
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView_CellPainting);
            this.dataGridView.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridView_DataBindingComplete);
            this.dataGridView.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_RowEnter);
            this.dataGridView.DoubleClick += new System.EventHandler(this.dataGridView_DoubleClick);
            this.dataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView_KeyDown);
            // 
            // hicCodeDataGridViewTextBoxColumn
            // 
            this.hicCodeDataGridViewTextBoxColumn.DataPropertyName = "HicCode";
            this.hicCodeDataGridViewTextBoxColumn.HeaderText = "ZP";
            this.hicCodeDataGridViewTextBoxColumn.Name = "hicCodeDataGridViewTextBoxColumn";
            this.hicCodeDataGridViewTextBoxColumn.ReadOnly = true;
            this.hicCodeDataGridViewTextBoxColumn.Width = 70;
            // 
            // hicNameDataGridViewTextBoxColumn
            // 
            this.hicNameDataGridViewTextBoxColumn.DataPropertyName = "HicName";
            this.hicNameDataGridViewTextBoxColumn.HeaderText = "Název ZP";
            this.hicNameDataGridViewTextBoxColumn.Name = "hicNameDataGridViewTextBoxColumn";
            this.hicNameDataGridViewTextBoxColumn.ReadOnly = true;
            this.hicNameDataGridViewTextBoxColumn.Width = 250;
            // 
            // portalUrlDataGridViewTextBoxColumn
            // 
            this.portalUrlDataGridViewTextBoxColumn.DataPropertyName = "PortalUrl";
            this.portalUrlDataGridViewTextBoxColumn.HeaderText = "Adresa podání";
            this.portalUrlDataGridViewTextBoxColumn.Name = "portalUrlDataGridViewTextBoxColumn";
            this.portalUrlDataGridViewTextBoxColumn.ReadOnly = true;
            this.portalUrlDataGridViewTextBoxColumn.Width = 300;
            // 
            // UseMailboxes
            // 
            this.UseMailboxes.DataPropertyName = "UseMailboxes";
            this.UseMailboxes.HeaderText = "Používá schránky";
            this.UseMailboxes.Name = "UseMailboxes";
            this.UseMailboxes.ReadOnly = true;
            // 
            // portalTypeDataGridViewTextBoxColumn
            // 
            this.portalTypeDataGridViewTextBoxColumn.DataPropertyName = "PortalTypeText";
            this.portalTypeDataGridViewTextBoxColumn.HeaderText = "Typ portálu";
            this.portalTypeDataGridViewTextBoxColumn.Name = "portalTypeDataGridViewTextBoxColumn";
            this.portalTypeDataGridViewTextBoxColumn.ReadOnly = true;
            this.portalTypeDataGridViewTextBoxColumn.Visible = false;
            this.portalTypeDataGridViewTextBoxColumn.Width = 64;
            // 
            // hicSettingsCol
            // 
            this.hicSettingsCol.AllowEdit = true;
            this.hicSettingsCol.AllowNew = true;
            this.hicSettingsCol.AllowRemove = true;
            this.hicSettingsCol.RaiseListChangedEvents = true;
            this.hicSettingsCol.Sort =  "HicCode";
            // 
            // txtUrl
            // 
            this.txtUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUrl.BackColor = System.Drawing.SystemColors.Window;
            this.txtUrl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtUrl.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.hicSettingsCol, "PortalUrl", true));
            this.txtUrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtUrl.Location = new System.Drawing.Point(111, 67);
            this.txtUrl.Margin = new System.Windows.Forms.Padding(2);
            this.txtUrl.Multiline = true;
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.ReadOnly = true;
            this.txtUrl.Size = new System.Drawing.Size(206, 51);
            this.txtUrl.TabIndex = 7;
            this.txtUrl.TabStop = false;
            // 
            // txtHicName
            // 
            this.txtHicName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtHicName.BackColor = System.Drawing.SystemColors.Window;
            this.txtHicName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtHicName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.hicSettingsCol, "HicName", true));
            this.txtHicName.Location = new System.Drawing.Point(111, 33);
            this.txtHicName.Margin = new System.Windows.Forms.Padding(2);
            this.txtHicName.Name = "txtHicName";
            this.txtHicName.ReadOnly = true;
            this.txtHicName.Size = new System.Drawing.Size(206, 13);
            this.txtHicName.TabIndex = 3;
            this.txtHicName.TabStop = false;
            // 
            // txtHicCode
            // 
            this.txtHicCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtHicCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtHicCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtHicCode.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.hicSettingsCol, "HicCode", true));
            this.txtHicCode.Location = new System.Drawing.Point(111, 15);
            this.txtHicCode.Margin = new System.Windows.Forms.Padding(2);
            this.txtHicCode.Name = "txtHicCode";
            this.txtHicCode.ReadOnly = true;
            this.txtHicCode.Size = new System.Drawing.Size(206, 13);
            this.txtHicCode.TabIndex = 1;
            this.txtHicCode.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.label3.Location = new System.Drawing.Point(5, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Typ portálu:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.label4.Location = new System.Drawing.Point(5, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(94, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Adresa podání:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.label2.Location = new System.Drawing.Point(5, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Název ZP:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.label1.Location = new System.Drawing.Point(5, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Kód ZP:";
            // 
            // lblPortalDescription
            // 
            this.lblPortalDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPortalDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.lblPortalDescription.Location = new System.Drawing.Point(0, 0);
            this.lblPortalDescription.Name = "lblPortalDescription";
            this.lblPortalDescription.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.lblPortalDescription.Size = new System.Drawing.Size(331, 18);
            this.lblPortalDescription.TabIndex = 0;
            this.lblPortalDescription.Text = "Popis portálu:";
            // 
            // pnlBottomRight
            // 
            this.pnlBottomRight.Controls.Add(this.pnlMiniViewers);
            this.pnlBottomRight.Controls.Add(this.pnlDetailButton);
            this.pnlBottomRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlBottomRight.Location = new System.Drawing.Point(347, 12);
            this.pnlBottomRight.Name = "pnlBottomRight";
            this.pnlBottomRight.Size = new System.Drawing.Size(245, 146);
            this.pnlBottomRight.TabIndex = 1;
            // 
            // pnlMiniViewers
            // 
            this.pnlMiniViewers.Controls.Add(this.tcMiniViewers);
            this.pnlMiniViewers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMiniViewers.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pnlMiniViewers.Location = new System.Drawing.Point(0, 0);
            this.pnlMiniViewers.Name = "pnlMiniViewers";
            this.pnlMiniViewers.Size = new System.Drawing.Size(245, 115);
            this.pnlMiniViewers.TabIndex = 1;
            // 
            // tcMiniViewers
            // 
            this.tcMiniViewers.Controls.Add(this.tpNoPortal);
            this.tcMiniViewers.Controls.Add(this.tpVZP);
            this.tcMiniViewers.Controls.Add(this.tpPortalZP);
            this.tcMiniViewers.Controls.Add(this.tpSOLBEDEX);
            this.tcMiniViewers.Controls.Add(this.tpPVZP);
            this.tcMiniViewers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMiniViewers.HideTabs = true;
            this.tcMiniViewers.Location = new System.Drawing.Point(0, 0);
            this.tcMiniViewers.Name = "tcMiniViewers";
            this.tcMiniViewers.Padding = new System.Drawing.Point(0, 0);
            this.tcMiniViewers.SelectedIndex = 0;
            this.tcMiniViewers.Size = new System.Drawing.Size(245, 115);
            this.tcMiniViewers.TabIndex = 0;
            this.tcMiniViewers.TabStop = false;
            // 
            // tpNoPortal
            // 
            this.tpNoPortal.AutoScroll = true;
            this.tpNoPortal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpNoPortal.Location = new System.Drawing.Point(0, 0);
            this.tpNoPortal.Margin = new System.Windows.Forms.Padding(0);
            this.tpNoPortal.Name = "tpNoPortal";
            this.tpNoPortal.Size = new System.Drawing.Size(245, 115);
            this.tpNoPortal.TabIndex = 3;
            this.tpNoPortal.Text = "No portal";
            // 
            // tpVZP
            // 
            this.tpVZP.AutoScroll = true;
            this.tpVZP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpVZP.Controls.Add(this.cmvVZP);
            this.tpVZP.Location = new System.Drawing.Point(4, 22);
            this.tpVZP.Margin = new System.Windows.Forms.Padding(0);
            this.tpVZP.Name = "tpVZP";
            this.tpVZP.Size = new System.Drawing.Size(237, 89);
            this.tpVZP.TabIndex = 0;
            this.tpVZP.Text = "VZP";
            // 
            // cmvVZP
            // 
            this.cmvVZP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.cmvVZP.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmvVZP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmvVZP.Location = new System.Drawing.Point(0, 0);
            this.cmvVZP.Name = "cmvVZP";
            this.cmvVZP.Size = new System.Drawing.Size(220, 111);
            this.cmvVZP.TabIndex = 0;
            this.cmvVZP.TabStop = false;
            // 
            // tpPortalZP
            // 
            this.tpPortalZP.AutoScroll = true;
            this.tpPortalZP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpPortalZP.Controls.Add(this.cmvPortalZP);
            this.tpPortalZP.Location = new System.Drawing.Point(4, 22);
            this.tpPortalZP.Margin = new System.Windows.Forms.Padding(0);
            this.tpPortalZP.Name = "tpPortalZP";
            this.tpPortalZP.Size = new System.Drawing.Size(237, 89);
            this.tpPortalZP.TabIndex = 1;
            this.tpPortalZP.Text = "PortalZP";
            // 
            // cmvPortalZP
            // 
            this.cmvPortalZP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.cmvPortalZP.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmvPortalZP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmvPortalZP.Location = new System.Drawing.Point(0, 0);
            this.cmvPortalZP.Name = "cmvPortalZP";
            this.cmvPortalZP.Size = new System.Drawing.Size(220, 111);
            this.cmvPortalZP.TabIndex = 1;
            this.cmvPortalZP.TabStop = false;
            // 
            // tpSOLBEDEX
            // 
            this.tpSOLBEDEX.AutoScroll = true;
            this.tpSOLBEDEX.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpSOLBEDEX.Controls.Add(this.cmvSOLBEDEX);
            this.tpSOLBEDEX.Location = new System.Drawing.Point(4, 22);
            this.tpSOLBEDEX.Margin = new System.Windows.Forms.Padding(0);
            this.tpSOLBEDEX.Name = "tpSOLBEDEX";
            this.tpSOLBEDEX.Size = new System.Drawing.Size(237, 89);
            this.tpSOLBEDEX.TabIndex = 2;
            this.tpSOLBEDEX.Text = "SOLBEDEX";
            // 
            // cmvSOLBEDEX
            // 
            this.cmvSOLBEDEX.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.cmvSOLBEDEX.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmvSOLBEDEX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmvSOLBEDEX.Location = new System.Drawing.Point(0, 0);
            this.cmvSOLBEDEX.Name = "cmvSOLBEDEX";
            this.cmvSOLBEDEX.Size = new System.Drawing.Size(220, 111);
            this.cmvSOLBEDEX.TabIndex = 1;
            this.cmvSOLBEDEX.TabStop = false;
            // 
            // pnlDetailButton
            // 
            this.pnlDetailButton.Controls.Add(this.btDetail);
            this.pnlDetailButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlDetailButton.Location = new System.Drawing.Point(0, 115);
            this.pnlDetailButton.Margin = new System.Windows.Forms.Padding(2);
            this.pnlDetailButton.Name = "pnlDetailButton";
            this.pnlDetailButton.Size = new System.Drawing.Size(245, 31);
            this.pnlDetailButton.TabIndex = 0;
            // 
            // btDetail
            // 
            this.btDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btDetail.Location = new System.Drawing.Point(108, 3);
            this.btDetail.Name = "btDetail";
            this.btDetail.Size = new System.Drawing.Size(137, 28);
            this.btDetail.TabIndex = 0;
            this.btDetail.Text = "&Detail nastavení...";
            this.btDetail.UseVisualStyleBackColor = true;
            this.btDetail.Click += new System.EventHandler(this.btDetail_Click);
            // 
            // labCaption
            // 
            this.labCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.labCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.labCaption.Location = new System.Drawing.Point(2, 2);
            this.labCaption.Name = "labCaption";
            this.labCaption.Padding = new System.Windows.Forms.Padding(8, 0, 0, 2);
            this.labCaption.Size = new System.Drawing.Size(592, 24);
            this.labCaption.TabIndex = 0;
            this.labCaption.Text = "Nastavení pojišťoven";
            // 
            // gbGrid
            // 
            this.gbGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.gbGrid.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.gbGrid.BorderRadius = 8;
            this.gbGrid.Controls.Add(this.dataGridView);
            this.gbGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.gbGrid.Location = new System.Drawing.Point(2, 26);
            this.gbGrid.Name = "gbGrid";
            this.gbGrid.Padding = new System.Windows.Forms.Padding(7);
            this.gbGrid.Size = new System.Drawing.Size(592, 133);
            this.gbGrid.TabIndex = 1;
            // 
            // tpPVZP
            // 
            this.tpPVZP.AutoScroll = true;
            this.tpPVZP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.tpPVZP.Controls.Add(this.cmvPVZP);
            this.tpPVZP.Location = new System.Drawing.Point(4, 22);
            this.tpPVZP.Margin = new System.Windows.Forms.Padding(0);
            this.tpPVZP.Name = "tpPVZP";
            this.tpPVZP.Size = new System.Drawing.Size(237, 89);
            this.tpPVZP.TabIndex = 4;
            this.tpPVZP.Text = "PVZP";
            // 
            // cmvPVZP
            // 
            this.cmvPVZP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.cmvPVZP.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmvPVZP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cmvPVZP.Location = new System.Drawing.Point(0, 0);
            this.cmvPVZP.Name = "cmvPVZP";
            this.cmvPVZP.Size = new System.Drawing.Size(220, 111);
            this.cmvPVZP.TabIndex = 2;
            this.cmvPVZP.TabStop = false;
            // 
            // HicSettingsViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.gbGrid);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.labCaption);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "HicSettingsViewer";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(596, 319);
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottomLeft.ResumeLayout(false);
            this.pnlPodrobnosti.ResumeLayout(false);
            this.pnlPodrobnosti.PerformLayout();
            this.pnlBottomRight.ResumeLayout(false);
            this.pnlMiniViewers.ResumeLayout(false);
            this.tcMiniViewers.ResumeLayout(false);
            this.tpVZP.ResumeLayout(false);
            this.tpPortalZP.ResumeLayout(false);
            this.tpSOLBEDEX.ResumeLayout(false);
            this.pnlDetailButton.ResumeLayout(false);
            this.gbGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.tpPVZP.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label labCaption;
        private RoundCornerPanel gbGrid;
		private ECommunication.UI.Grid dataGridView;
		private System.Windows.Forms.Label lblPortalDescription;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.DataGridViewTextBoxColumn hicCodeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn hicNameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn portalUrlDataGridViewTextBoxColumn;
        private HicSettingsCol hicSettingsCol;
		private System.Windows.Forms.Panel pnlBottomRight;
		private RoundCornerPanel pnlPodrobnosti;
		private System.Windows.Forms.TextBox txtPortalType;
		private System.Windows.Forms.TextBox txtUrl;
		private System.Windows.Forms.TextBox txtHicName;
		private System.Windows.Forms.TextBox txtHicCode;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private VALVIVEX.Tools.UI.Common.MultiViewTabControl tcMiniViewers;
		private System.Windows.Forms.TabPage tpVZP;
		private System.Windows.Forms.TabPage tpPortalZP;
		private System.Windows.Forms.TabPage tpSOLBEDEX;
		private System.Windows.Forms.TabPage tpNoPortal;
		private UI.VZP.ConfigurationMiniViewer cmvVZP;
		private UI.PortalZP.ConfigurationMiniViewer cmvPortalZP;
		private UI.SOLBEDEX.ConfigurationMiniViewer cmvSOLBEDEX;
		private RoundCornerPanel pnlMiniViewers;
		private System.Windows.Forms.Panel pnlDetailButton;
        private System.Windows.Forms.Button btDetail;
        private System.Windows.Forms.Panel pnlBottomLeft;
		private System.Windows.Forms.DataGridViewCheckBoxColumn UseMailboxes;
        private System.Windows.Forms.DataGridViewTextBoxColumn portalTypeDataGridViewTextBoxColumn;
		private System.Windows.Forms.TabPage tpPVZP;
		private UI.PVZP.ConfigurationMiniViewer cmvPVZP;
	}
}
