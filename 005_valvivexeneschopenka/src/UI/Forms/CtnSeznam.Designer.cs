namespace valvivex.eNeschopenka.UI.Forms
{
    partial class CtnSeznam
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlZalozky = new System.Windows.Forms.Panel();
            this.lblCsszInfo = new System.Windows.Forms.Label();
            this.lblFrontaInfo = new System.Windows.Forms.Label();
            this.lblNeodeslanych = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlInfoForm = new System.Windows.Forms.Panel();
            this.lblAboutDll = new System.Windows.Forms.Label();
            this.timeGetStatusCssz = new System.Windows.Forms.Timer(this.components);
            this.pnlPage = new valvivex.eneschopenka.UI.Tools.UI.Common.RoundCornerPanel();
            this.roundCornerPanel1 = new valvivex.eneschopenka.UI.Tools.UI.Common.RoundCornerPanel();
            this.pbLoad = new System.Windows.Forms.ProgressBar();
            this.pnlLoadInfo = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.gridFronta = new valvivex.eNeschopenka.UI.Components.Grid();
            this.idProtokolColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stavId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typPodaniDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cinnost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stavDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rcDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pacient = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.datumPodaniDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cisloDPNDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.csszEvidCisloDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.icoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.icpeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.uzivatel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.idAisUzivateleDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.datumOdeslaniDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.csszXml = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dsNeschopenka = new DsNeschopenka();
            this.plnGridInfo = new System.Windows.Forms.Panel();
            this.lblGridCount = new System.Windows.Forms.Label();
            this.pnlInfo = new valvivex.eneschopenka.UI.Tools.UI.Common.RoundCornerPanel();
            this.ctnFrontaSummary = new CtnSeznamSummary();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOdeslat = new System.Windows.Forms.Button();
            this.btn_BisImport = new System.Windows.Forms.Button();
            this.btn_BisExport = new System.Windows.Forms.Button();
            this.btnVypnoutOfflineMod = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnZablokovat = new System.Windows.Forms.Button();
            this.pnlFiltr = new CtnSeznamFiltr();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnDetail = new System.Windows.Forms.Button();
            this.pnlZalozky.SuspendLayout();
            this.pnlInfoForm.SuspendLayout();
            this.pnlPage.SuspendLayout();
            this.roundCornerPanel1.SuspendLayout();
            this.pnlLoadInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFronta)).BeginInit();
            this.plnGridInfo.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlZalozky
            // 
            this.pnlZalozky.Controls.Add(this.lblCsszInfo);
            this.pnlZalozky.Controls.Add(this.lblFrontaInfo);
            this.pnlZalozky.Controls.Add(this.lblNeodeslanych);
            this.pnlZalozky.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlZalozky.Location = new System.Drawing.Point(0, 0);
            this.pnlZalozky.Name = "pnlZalozky";
            this.pnlZalozky.Padding = new System.Windows.Forms.Padding(2);
            this.pnlZalozky.Size = new System.Drawing.Size(783, 36);
            this.pnlZalozky.TabIndex = 0;
            // 
            // lblCsszInfo
            // 
            this.lblCsszInfo.AutoSize = true;
            this.lblCsszInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblCsszInfo.ForeColor = System.Drawing.Color.Red;
            this.lblCsszInfo.Location = new System.Drawing.Point(2, 21);
            this.lblCsszInfo.Name = "lblCsszInfo";
            this.lblCsszInfo.Size = new System.Drawing.Size(60, 13);
            this.lblCsszInfo.TabIndex = 2;
            this.lblCsszInfo.Text = "Stav ČSSZ";
            // 
            // lblFrontaInfo
            // 
            this.lblFrontaInfo.AutoSize = true;
            this.lblFrontaInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblFrontaInfo.Location = new System.Drawing.Point(2, 2);
            this.lblFrontaInfo.Name = "lblFrontaInfo";
            this.lblFrontaInfo.Size = new System.Drawing.Size(76, 13);
            this.lblFrontaInfo.TabIndex = 1;
            this.lblFrontaInfo.Text = "fRONTA INFO";
            this.lblFrontaInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFrontaInfo.DoubleClick += new System.EventHandler(this.lblFrontaInfo_DoubleClick);
            // 
            // lblNeodeslanych
            // 
            this.lblNeodeslanych.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblNeodeslanych.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNeodeslanych.ForeColor = System.Drawing.Color.Blue;
            this.lblNeodeslanych.Location = new System.Drawing.Point(469, 2);
            this.lblNeodeslanych.Name = "lblNeodeslanych";
            this.lblNeodeslanych.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
            this.lblNeodeslanych.Size = new System.Drawing.Size(312, 32);
            this.lblNeodeslanych.TabIndex = 0;
            this.lblNeodeslanych.Text = "Neodeslaných eNeschopenek 0 / 0";
            this.lblNeodeslanych.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblNeodeslanych.Visible = false;
            // 
            // pnlMain
            // 
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(783, 727);
            this.pnlMain.TabIndex = 0;
            // 
            // pnlInfoForm
            // 
            this.pnlInfoForm.BackColor = System.Drawing.Color.White;
            this.pnlInfoForm.Controls.Add(this.lblAboutDll);
            this.pnlInfoForm.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlInfoForm.Location = new System.Drawing.Point(0, 702);
            this.pnlInfoForm.Name = "pnlInfoForm";
            this.pnlInfoForm.Size = new System.Drawing.Size(783, 25);
            this.pnlInfoForm.TabIndex = 3;
            // 
            // lblAboutDll
            // 
            this.lblAboutDll.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblAboutDll.ForeColor = System.Drawing.Color.Gray;
            this.lblAboutDll.Location = new System.Drawing.Point(634, 0);
            this.lblAboutDll.Name = "lblAboutDll";
            this.lblAboutDll.Size = new System.Drawing.Size(149, 25);
            this.lblAboutDll.TabIndex = 0;
            this.lblAboutDll.Text = "{0}  ";
            this.lblAboutDll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // timeGetStatusCssz
            // 
            this.timeGetStatusCssz.Interval = 30000;
            this.timeGetStatusCssz.Tick += new System.EventHandler(this.timeGetCsszStatus);
            // 
            // pnlPage
            // 
            this.pnlPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.pnlPage.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlPage.Controls.Add(this.roundCornerPanel1);
            this.pnlPage.Controls.Add(this.pnlInfo);
            this.pnlPage.Controls.Add(this.pnlButtons);
            this.pnlPage.Location = new System.Drawing.Point(0, 36);
            this.pnlPage.Margin = new System.Windows.Forms.Padding(8);
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.Padding = new System.Windows.Forms.Padding(10);
            this.pnlPage.Size = new System.Drawing.Size(783, 666);
            this.pnlPage.TabIndex = 1;
            // 
            // roundCornerPanel1
            // 
            this.roundCornerPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.roundCornerPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.roundCornerPanel1.BorderWidth = 10;
            this.roundCornerPanel1.Controls.Add(this.pbLoad);
            this.roundCornerPanel1.Controls.Add(this.pnlLoadInfo);
            this.roundCornerPanel1.Controls.Add(this.gridFronta);
            this.roundCornerPanel1.Controls.Add(this.plnGridInfo);
            this.roundCornerPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundCornerPanel1.Location = new System.Drawing.Point(10, 10);
            this.roundCornerPanel1.Name = "roundCornerPanel1";
            this.roundCornerPanel1.Padding = new System.Windows.Forms.Padding(10);
            this.roundCornerPanel1.Size = new System.Drawing.Size(619, 493);
            this.roundCornerPanel1.TabIndex = 1;
            // 
            // pbLoad
            // 
            this.pbLoad.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbLoad.Location = new System.Drawing.Point(10, 348);
            this.pbLoad.Name = "pbLoad";
            this.pbLoad.Size = new System.Drawing.Size(599, 6);
            this.pbLoad.TabIndex = 3;
            this.pbLoad.Visible = false;
            // 
            // pnlLoadInfo
            // 
            this.pnlLoadInfo.BackColor = System.Drawing.Color.White;
            this.pnlLoadInfo.Controls.Add(this.label1);
            this.pnlLoadInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlLoadInfo.ForeColor = System.Drawing.Color.Gray;
            this.pnlLoadInfo.Location = new System.Drawing.Point(10, 354);
            this.pnlLoadInfo.Name = "pnlLoadInfo";
            this.pnlLoadInfo.Size = new System.Drawing.Size(599, 129);
            this.pnlLoadInfo.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(599, 129);
            this.label1.TabIndex = 0;
            this.label1.Text = "Načítání dat";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gridFronta
            // 
            this.gridFronta.AllowUserToAddRows = false;
            this.gridFronta.AllowUserToDeleteRows = false;
            this.gridFronta.AllowUserToResizeRows = false;
            this.gridFronta.AutoGenerateColumns = false;
            this.gridFronta.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridFronta.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridFronta.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridFronta.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFronta.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idProtokolColumn,
            this.stavId,
            this.typPodaniDataGridViewTextBoxColumn,
            this.cinnost,
            this.stavDataGridViewTextBoxColumn,
            this.rcDataGridViewTextBoxColumn,
            this.pacient,
            this.datumPodaniDataGridViewTextBoxColumn,
            this.cisloDPNDataGridViewTextBoxColumn,
            this.csszEvidCisloDataGridViewTextBoxColumn,
            this.icoDataGridViewTextBoxColumn,
            this.icpeDataGridViewTextBoxColumn,
            this.uzivatel,
            this.idAisUzivateleDataGridViewTextBoxColumn,
            this.datumOdeslaniDataGridViewTextBoxColumn,
            this.csszXml});
            this.gridFronta.DataSource = this.dsNeschopenka;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridFronta.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridFronta.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFronta.Location = new System.Drawing.Point(10, 28);
            this.gridFronta.Margin = new System.Windows.Forms.Padding(3, 22, 3, 3);
            this.gridFronta.MultiSelect = false;
            this.gridFronta.Name = "gridFronta";
            this.gridFronta.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridFronta.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridFronta.RowHeadersWidth = 25;
            this.gridFronta.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridFronta.Size = new System.Drawing.Size(599, 455);
            this.gridFronta.StandardTab = true;
            this.gridFronta.TabIndex = 0;
            this.gridFronta.Visible = false;
            this.gridFronta.DataSourceChanged += new System.EventHandler(this.gridFronta_DataSourceChanged);
            this.gridFronta.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridFronta_CellMouseDoubleClick);
            this.gridFronta.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridFronta_RowEnter);
            this.gridFronta.Sorted += new System.EventHandler(this.gridFronta_Sorted);
            // 
            // idProtokolColumn
            // 
            this.idProtokolColumn.DataPropertyName = "idProtokol";
            this.idProtokolColumn.HeaderText = "idProtokol";
            this.idProtokolColumn.Name = "idProtokolColumn";
            this.idProtokolColumn.ReadOnly = true;
            this.idProtokolColumn.Visible = false;
            this.idProtokolColumn.Width = 79;
            // 
            // stavId
            // 
            this.stavId.DataPropertyName = "stavId";
            this.stavId.HeaderText = "stavId";
            this.stavId.Name = "stavId";
            this.stavId.ReadOnly = true;
            this.stavId.Visible = false;
            this.stavId.Width = 61;
            // 
            // typPodaniDataGridViewTextBoxColumn
            // 
            this.typPodaniDataGridViewTextBoxColumn.DataPropertyName = "typPodani";
            this.typPodaniDataGridViewTextBoxColumn.HeaderText = "Typ podání";
            this.typPodaniDataGridViewTextBoxColumn.Name = "typPodaniDataGridViewTextBoxColumn";
            this.typPodaniDataGridViewTextBoxColumn.ReadOnly = true;
            this.typPodaniDataGridViewTextBoxColumn.Width = 80;
            // 
            // cinnost
            // 
            this.cinnost.DataPropertyName = "cinnost";
            this.cinnost.HeaderText = "Činnost";
            this.cinnost.Name = "cinnost";
            this.cinnost.ReadOnly = true;
            this.cinnost.Width = 67;
            // 
            // stavDataGridViewTextBoxColumn
            // 
            this.stavDataGridViewTextBoxColumn.DataPropertyName = "stav";
            this.stavDataGridViewTextBoxColumn.HeaderText = "Stav protokolu";
            this.stavDataGridViewTextBoxColumn.Name = "stavDataGridViewTextBoxColumn";
            this.stavDataGridViewTextBoxColumn.ReadOnly = true;
            this.stavDataGridViewTextBoxColumn.Width = 93;
            // 
            // rcDataGridViewTextBoxColumn
            // 
            this.rcDataGridViewTextBoxColumn.DataPropertyName = "rc";
            this.rcDataGridViewTextBoxColumn.HeaderText = "Rodné číslo, Datum narození";
            this.rcDataGridViewTextBoxColumn.Name = "rcDataGridViewTextBoxColumn";
            this.rcDataGridViewTextBoxColumn.ReadOnly = true;
            this.rcDataGridViewTextBoxColumn.Width = 119;
            // 
            // pacient
            // 
            this.pacient.DataPropertyName = "pacient";
            this.pacient.HeaderText = "Příjmení, jméno";
            this.pacient.Name = "pacient";
            this.pacient.ReadOnly = true;
            this.pacient.Width = 98;
            // 
            // datumPodaniDataGridViewTextBoxColumn
            // 
            this.datumPodaniDataGridViewTextBoxColumn.DataPropertyName = "datumPodani";
            this.datumPodaniDataGridViewTextBoxColumn.FillWeight = 120F;
            this.datumPodaniDataGridViewTextBoxColumn.HeaderText = "Datum podání";
            this.datumPodaniDataGridViewTextBoxColumn.Name = "datumPodaniDataGridViewTextBoxColumn";
            this.datumPodaniDataGridViewTextBoxColumn.ReadOnly = true;
            this.datumPodaniDataGridViewTextBoxColumn.Width = 92;
            // 
            // cisloDPNDataGridViewTextBoxColumn
            // 
            this.cisloDPNDataGridViewTextBoxColumn.DataPropertyName = "cisloDPN";
            this.cisloDPNDataGridViewTextBoxColumn.FillWeight = 120F;
            this.cisloDPNDataGridViewTextBoxColumn.HeaderText = "Číslo DPN";
            this.cisloDPNDataGridViewTextBoxColumn.Name = "cisloDPNDataGridViewTextBoxColumn";
            this.cisloDPNDataGridViewTextBoxColumn.ReadOnly = true;
            this.cisloDPNDataGridViewTextBoxColumn.Width = 76;
            // 
            // csszEvidCisloDataGridViewTextBoxColumn
            // 
            this.csszEvidCisloDataGridViewTextBoxColumn.DataPropertyName = "csszEvidCislo";
            this.csszEvidCisloDataGridViewTextBoxColumn.HeaderText = "Evidenční číslo ČSSZ";
            this.csszEvidCisloDataGridViewTextBoxColumn.Name = "csszEvidCisloDataGridViewTextBoxColumn";
            this.csszEvidCisloDataGridViewTextBoxColumn.ReadOnly = true;
            this.csszEvidCisloDataGridViewTextBoxColumn.Width = 101;
            // 
            // icoDataGridViewTextBoxColumn
            // 
            this.icoDataGridViewTextBoxColumn.DataPropertyName = "ico";
            this.icoDataGridViewTextBoxColumn.HeaderText = "IČO";
            this.icoDataGridViewTextBoxColumn.Name = "icoDataGridViewTextBoxColumn";
            this.icoDataGridViewTextBoxColumn.ReadOnly = true;
            this.icoDataGridViewTextBoxColumn.Width = 50;
            // 
            // icpeDataGridViewTextBoxColumn
            // 
            this.icpeDataGridViewTextBoxColumn.DataPropertyName = "icpe";
            this.icpeDataGridViewTextBoxColumn.HeaderText = "IČPE";
            this.icpeDataGridViewTextBoxColumn.Name = "icpeDataGridViewTextBoxColumn";
            this.icpeDataGridViewTextBoxColumn.ReadOnly = true;
            this.icpeDataGridViewTextBoxColumn.Width = 56;
            // 
            // uzivatel
            // 
            this.uzivatel.DataPropertyName = "uzivatel";
            this.uzivatel.HeaderText = "Uživatel";
            this.uzivatel.Name = "uzivatel";
            this.uzivatel.ReadOnly = true;
            this.uzivatel.Width = 70;
            // 
            // idAisUzivateleDataGridViewTextBoxColumn
            // 
            this.idAisUzivateleDataGridViewTextBoxColumn.DataPropertyName = "idAisUzivatele";
            this.idAisUzivateleDataGridViewTextBoxColumn.HeaderText = "idAisUzivatele";
            this.idAisUzivateleDataGridViewTextBoxColumn.Name = "idAisUzivateleDataGridViewTextBoxColumn";
            this.idAisUzivateleDataGridViewTextBoxColumn.ReadOnly = true;
            this.idAisUzivateleDataGridViewTextBoxColumn.Visible = false;
            this.idAisUzivateleDataGridViewTextBoxColumn.Width = 98;
            // 
            // datumOdeslaniDataGridViewTextBoxColumn
            // 
            this.datumOdeslaniDataGridViewTextBoxColumn.DataPropertyName = "datumOdeslani";
            this.datumOdeslaniDataGridViewTextBoxColumn.HeaderText = "Datum poslední změny stavu";
            this.datumOdeslaniDataGridViewTextBoxColumn.Name = "datumOdeslaniDataGridViewTextBoxColumn";
            this.datumOdeslaniDataGridViewTextBoxColumn.ReadOnly = true;
            this.datumOdeslaniDataGridViewTextBoxColumn.Width = 131;
            // 
            // csszXml
            // 
            this.csszXml.DataPropertyName = "csszXml";
            this.csszXml.HeaderText = "csszXml";
            this.csszXml.Name = "csszXml";
            this.csszXml.ReadOnly = true;
            this.csszXml.Visible = false;
            this.csszXml.Width = 70;
            // 
            // dsNeschopenka
            // 
            this.dsNeschopenka.AllowEdit = true;
            this.dsNeschopenka.AllowNew = false;
            this.dsNeschopenka.AllowRemove = true;
            this.dsNeschopenka.RaiseListChangedEvents = true;
            // 
            // plnGridInfo
            // 
            this.plnGridInfo.Controls.Add(this.lblGridCount);
            this.plnGridInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.plnGridInfo.Location = new System.Drawing.Point(10, 10);
            this.plnGridInfo.Name = "plnGridInfo";
            this.plnGridInfo.Size = new System.Drawing.Size(599, 18);
            this.plnGridInfo.TabIndex = 2;
            // 
            // lblGridCount
            // 
            this.lblGridCount.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblGridCount.ForeColor = System.Drawing.Color.Gray;
            this.lblGridCount.Location = new System.Drawing.Point(450, 0);
            this.lblGridCount.Name = "lblGridCount";
            this.lblGridCount.Size = new System.Drawing.Size(149, 18);
            this.lblGridCount.TabIndex = 1;
            this.lblGridCount.Text = "{0} / {1}";
            this.lblGridCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlInfo
            // 
            this.pnlInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.pnlInfo.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlInfo.BorderWidth = 10;
            this.pnlInfo.Controls.Add(this.ctnFrontaSummary);
            this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlInfo.Location = new System.Drawing.Point(10, 503);
            this.pnlInfo.MinimumSize = new System.Drawing.Size(0, 140);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Padding = new System.Windows.Forms.Padding(10, 15, 10, 10);
            this.pnlInfo.Size = new System.Drawing.Size(619, 153);
            this.pnlInfo.TabIndex = 0;
            // 
            // ctnFrontaSummary
            // 
            this.ctnFrontaSummary.AutoScroll = true;
            this.ctnFrontaSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctnFrontaSummary.Location = new System.Drawing.Point(10, 15);
            this.ctnFrontaSummary.Name = "ctnFrontaSummary";
            this.ctnFrontaSummary.Size = new System.Drawing.Size(599, 128);
            this.ctnFrontaSummary.TabIndex = 0;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOdeslat);
            this.pnlButtons.Controls.Add(this.btn_BisImport);
            this.pnlButtons.Controls.Add(this.btn_BisExport);
            this.pnlButtons.Controls.Add(this.btnVypnoutOfflineMod);
            this.pnlButtons.Controls.Add(this.btnPrint);
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Controls.Add(this.btnZablokovat);
            this.pnlButtons.Controls.Add(this.pnlFiltr);
            this.pnlButtons.Controls.Add(this.panel1);
            this.pnlButtons.Controls.Add(this.btnDetail);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlButtons.Location = new System.Drawing.Point(629, 10);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.pnlButtons.Size = new System.Drawing.Size(144, 646);
            this.pnlButtons.TabIndex = 0;
            // 
            // btnOdeslat
            // 
            this.btnOdeslat.Location = new System.Drawing.Point(6, 54);
            this.btnOdeslat.Name = "btnOdeslat";
            this.btnOdeslat.Size = new System.Drawing.Size(133, 24);
            this.btnOdeslat.TabIndex = 9;
            this.btnOdeslat.Text = "Odeslat podání";
            this.btnOdeslat.UseVisualStyleBackColor = true;
            this.btnOdeslat.Click += new System.EventHandler(this.SendPodaniToCsszClick);
            // 
            // btn_BisImport
            // 
            this.btn_BisImport.Location = new System.Drawing.Point(5, 201);
            this.btn_BisImport.Name = "btn_BisImport";
            this.btn_BisImport.Size = new System.Drawing.Size(133, 26);
            this.btn_BisImport.TabIndex = 8;
            this.btn_BisImport.Text = "Importovat podání";
            this.btn_BisImport.UseVisualStyleBackColor = true;
            this.btn_BisImport.Visible = false;
            this.btn_BisImport.Click += new System.EventHandler(this.BISImport);
            // 
            // btn_BisExport
            // 
            this.btn_BisExport.Location = new System.Drawing.Point(5, 171);
            this.btn_BisExport.Name = "btn_BisExport";
            this.btn_BisExport.Size = new System.Drawing.Size(133, 26);
            this.btn_BisExport.TabIndex = 7;
            this.btn_BisExport.Text = "Exportovat podání";
            this.btn_BisExport.UseVisualStyleBackColor = true;
            this.btn_BisExport.Visible = false;
            this.btn_BisExport.Click += new System.EventHandler(this.BisExport);
            // 
            // btnVypnoutOfflineMod
            // 
            this.btnVypnoutOfflineMod.Enabled = false;
            this.btnVypnoutOfflineMod.Location = new System.Drawing.Point(6, 141);
            this.btnVypnoutOfflineMod.Name = "btnVypnoutOfflineMod";
            this.btnVypnoutOfflineMod.Size = new System.Drawing.Size(133, 26);
            this.btnVypnoutOfflineMod.TabIndex = 6;
            this.btnVypnoutOfflineMod.Text = "Vypnout Offline mód";
            this.btnVypnoutOfflineMod.UseVisualStyleBackColor = true;
            this.btnVypnoutOfflineMod.Click += new System.EventHandler(this.btnVypnoutOfflineMod_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(5, 81);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(133, 26);
            this.btnPrint.TabIndex = 5;
            this.btnPrint.Text = "Vytisknout neodeslané";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(5, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(133, 24);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Zavřít";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnZablokovat
            // 
            this.btnZablokovat.Location = new System.Drawing.Point(5, 111);
            this.btnZablokovat.Name = "btnZablokovat";
            this.btnZablokovat.Size = new System.Drawing.Size(133, 26);
            this.btnZablokovat.TabIndex = 3;
            this.btnZablokovat.Text = "Zablokovat odeslání";
            this.btnZablokovat.UseVisualStyleBackColor = true;
            this.btnZablokovat.Click += new System.EventHandler(this.btnZablokovat_Click);
            // 
            // pnlFiltr
            // 
            this.pnlFiltr.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFiltr.Location = new System.Drawing.Point(5, 220);
            this.pnlFiltr.Name = "pnlFiltr";
            this.pnlFiltr.Size = new System.Drawing.Size(134, 400);
            this.pnlFiltr.TabIndex = 2;
            this.pnlFiltr.userId = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnLoad);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(5, 620);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.panel1.Size = new System.Drawing.Size(134, 26);
            this.panel1.TabIndex = 1;
            // 
            // btnLoad
            // 
            this.btnLoad.BackColor = System.Drawing.Color.White;
            this.btnLoad.BackgroundImage = global::valvivex.eNeschopenka.Properties.Resources.Refresh;
            this.btnLoad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnLoad.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnLoad.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnLoad.Location = new System.Drawing.Point(0, 0);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(134, 24);
            this.btnLoad.TabIndex = 16;
            this.btnLoad.Text = " Aplikovat filtr";
            this.btnLoad.UseVisualStyleBackColor = false;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnDetail
            // 
            this.btnDetail.Location = new System.Drawing.Point(5, 27);
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.Size = new System.Drawing.Size(133, 24);
            this.btnDetail.TabIndex = 0;
            this.btnDetail.Text = "Zobrazit detail";
            this.btnDetail.UseVisualStyleBackColor = true;
            this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
            // 
            // CtnSeznam
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(0, 600);
            this.Controls.Add(this.pnlZalozky);
            this.Controls.Add(this.pnlInfoForm);
            this.Controls.Add(this.pnlPage);
            this.Controls.Add(this.pnlMain);
            this.Name = "CtnSeznam";
            this.Size = new System.Drawing.Size(783, 727);
            this.Load += new System.EventHandler(this.CtnSeznam_Load);
            this.pnlZalozky.ResumeLayout(false);
            this.pnlZalozky.PerformLayout();
            this.pnlInfoForm.ResumeLayout(false);
            this.pnlPage.ResumeLayout(false);
            this.roundCornerPanel1.ResumeLayout(false);
            this.pnlLoadInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridFronta)).EndInit();
            this.plnGridInfo.ResumeLayout(false);
            this.pnlInfo.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlZalozky;
        private System.Windows.Forms.Panel pnlButtons;
        private valvivex.eneschopenka.UI.Tools.UI.Common.RoundCornerPanel pnlPage;
        private valvivex.eneschopenka.UI.Tools.UI.Common.RoundCornerPanel pnlInfo;
        private valvivex.eneschopenka.UI.Tools.UI.Common.RoundCornerPanel roundCornerPanel1;
        private System.Windows.Forms.Button btnDetail;
        private valvivex.eNeschopenka.UI.Components.Grid gridFronta;
        private DsNeschopenka dsNeschopenka;
        private CtnSeznamFiltr pnlFiltr;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button btnZablokovat;
        private System.Windows.Forms.Label lblNeodeslanych;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnClose;
        private CtnSeznamSummary ctnFrontaSummary;
        private System.Windows.Forms.Button btnVypnoutOfflineMod;
        private System.Windows.Forms.Label lblFrontaInfo;
        private System.Windows.Forms.Panel pnlLoadInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlInfoForm;
        private System.Windows.Forms.Label lblAboutDll;
        private System.Windows.Forms.Panel plnGridInfo;
        private System.Windows.Forms.Label lblGridCount;
        private System.Windows.Forms.ProgressBar pbLoad;
        private System.Windows.Forms.Button btn_BisImport;
        private System.Windows.Forms.Button btn_BisExport;
        private System.Windows.Forms.Button btnOdeslat;
        private System.Windows.Forms.Timer timeGetStatusCssz;
        private System.Windows.Forms.Label lblCsszInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn idProtokolColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn stavId;
        private System.Windows.Forms.DataGridViewTextBoxColumn typPodaniDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cinnost;
        private System.Windows.Forms.DataGridViewTextBoxColumn stavDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn rcDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pacient;
        private System.Windows.Forms.DataGridViewTextBoxColumn datumPodaniDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cisloDPNDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn csszEvidCisloDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn icoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn icpeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn uzivatel;
        private System.Windows.Forms.DataGridViewTextBoxColumn idAisUzivateleDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn datumOdeslaniDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn csszXml;
    }
}
