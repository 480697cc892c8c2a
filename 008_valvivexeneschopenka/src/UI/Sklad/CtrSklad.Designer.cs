namespace valvivex.eneschopenka.UI.Sklad
{
    partial class CtrSklad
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
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlPage = new valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel();
            this.pnlRoundGrid = new valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel();
            this.dataGridView = new valvivex.eneschopenka.UI.GridSupport.Grid();
            this.pnlProuzekMeziGridemAErrorem = new System.Windows.Forms.Panel();
            this.ctrErrDetail = new CtrErrDetail();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.ctrUserFilter = new CtrUserFilter();
            this.pnlPredFiltrem = new System.Windows.Forms.Panel();
            this.btnPrubeh = new System.Windows.Forms.Button();
            this.btnDetail = new System.Windows.Forms.Button();
            this.btnZavri = new System.Windows.Forms.Button();
            this.pnlZalozky = new System.Windows.Forms.Panel();
            this.pnlRadioButtonsPnVlastniCeleIcpe = new System.Windows.Forms.Panel();
            this.rdbVsechny = new System.Windows.Forms.RadioButton();
            this.rdbIcpe = new System.Windows.Forms.RadioButton();
            this.rdbUzivatel = new System.Windows.Forms.RadioButton();
            this.rdbPacient = new System.Windows.Forms.RadioButton();
            this.pnlMeziZalozkamaARadioButtonem = new System.Windows.Forms.Panel();
            this.btnZalozkaOdeslane = new System.Windows.Forms.Button();
            this.btnZalozkakOdeslani = new System.Windows.Forms.Button();
            this.pnlPredZalozkama = new System.Windows.Forms.Panel();
            this.pnlZaKreditem = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuRowGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuOdeslatZnovu = new System.Windows.Forms.ToolStripMenuItem();
            this.typDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridStavPnDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pacientPrijmeniJmenoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pacientRCDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vznikDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vystavilCpnDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.odesilaIcpeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userJmenoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.odeslaniDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlMain.SuspendLayout();
            this.pnlPage.SuspendLayout();
            this.pnlRoundGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.pnlButton.SuspendLayout();
            this.pnlPredFiltrem.SuspendLayout();
            this.pnlZalozky.SuspendLayout();
            this.pnlRadioButtonsPnVlastniCeleIcpe.SuspendLayout();
            this.contextMenuRowGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.Controls.Add(this.pnlPage);
            this.pnlMain.Controls.Add(this.pnlZalozky);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(957, 602);
            this.pnlMain.TabIndex = 0;
            // 
            // pnlPage
            // 
            this.pnlPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.pnlPage.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlPage.Controls.Add(this.pnlRoundGrid);
            this.pnlPage.Controls.Add(this.pnlProuzekMeziGridemAErrorem);
            this.pnlPage.Controls.Add(this.ctrErrDetail);
            this.pnlPage.Controls.Add(this.pnlButton);
            this.pnlPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPage.Location = new System.Drawing.Point(0, 22);
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.Padding = new System.Windows.Forms.Padding(10);
            this.pnlPage.Size = new System.Drawing.Size(957, 580);
            this.pnlPage.TabIndex = 0;
            // 
            // pnlRoundGrid
            // 
            this.pnlRoundGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlRoundGrid.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlRoundGrid.Controls.Add(this.dataGridView);
            this.pnlRoundGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRoundGrid.Location = new System.Drawing.Point(10, 10);
            this.pnlRoundGrid.Name = "pnlRoundGrid";
            this.pnlRoundGrid.Padding = new System.Windows.Forms.Padding(7);
            this.pnlRoundGrid.Size = new System.Drawing.Size(834, 474);
            this.pnlRoundGrid.TabIndex = 2;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.typDataGridViewTextBoxColumn,
            this.gridStavPnDataGridViewTextBoxColumn,
            this.pacientPrijmeniJmenoDataGridViewTextBoxColumn,
            this.pacientRCDataGridViewTextBoxColumn,
            this.vznikDataGridViewTextBoxColumn,
            this.vystavilCpnDataGridViewTextBoxColumn,
            this.odesilaIcpeDataGridViewTextBoxColumn,
            this.userJmenoDataGridViewTextBoxColumn,
            this.odeslaniDataGridViewTextBoxColumn});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(7, 7);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(820, 460);
            this.dataGridView.StandardTab = true;
            this.dataGridView.TabIndex = 0;
            this.dataGridView.VirtualMode = true;
            this.dataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView_CellPainting);
            this.dataGridView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView_CellValueNeeded);
            this.dataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
            this.dataGridView.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_RowEnter);
            this.dataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseDown);
            // 
            // pnlProuzekMeziGridemAErrorem
            // 
            this.pnlProuzekMeziGridemAErrorem.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlProuzekMeziGridemAErrorem.Location = new System.Drawing.Point(10, 484);
            this.pnlProuzekMeziGridemAErrorem.Name = "pnlProuzekMeziGridemAErrorem";
            this.pnlProuzekMeziGridemAErrorem.Size = new System.Drawing.Size(834, 5);
            this.pnlProuzekMeziGridemAErrorem.TabIndex = 6;
            // 
            // ctrErrDetail
            // 
            this.ctrErrDetail.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ctrErrDetail.Location = new System.Drawing.Point(10, 489);
            this.ctrErrDetail.Name = "ctrErrDetail";
            this.ctrErrDetail.Size = new System.Drawing.Size(834, 81);
            this.ctrErrDetail.TabIndex = 3;
            // 
            // pnlButton
            // 
            this.pnlButton.Controls.Add(this.ctrUserFilter);
            this.pnlButton.Controls.Add(this.pnlPredFiltrem);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlButton.Location = new System.Drawing.Point(844, 10);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(103, 560);
            this.pnlButton.TabIndex = 1;
            // 
            // ctrUserFilter
            // 
            this.ctrUserFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrUserFilter.Location = new System.Drawing.Point(0, 87);
            this.ctrUserFilter.Name = "ctrUserFilter";
            this.ctrUserFilter.Size = new System.Drawing.Size(103, 451);
            this.ctrUserFilter.TabIndex = 6;
            // 
            // pnlPredFiltrem
            // 
            this.pnlPredFiltrem.Controls.Add(this.btnPrubeh);
            this.pnlPredFiltrem.Controls.Add(this.btnDetail);
            this.pnlPredFiltrem.Controls.Add(this.btnZavri);
            this.pnlPredFiltrem.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPredFiltrem.Location = new System.Drawing.Point(0, 0);
            this.pnlPredFiltrem.Name = "pnlPredFiltrem";
            this.pnlPredFiltrem.Size = new System.Drawing.Size(103, 87);
            this.pnlPredFiltrem.TabIndex = 5;
            // 
            // btnPrubeh
            // 
            this.btnPrubeh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrubeh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnPrubeh.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnPrubeh.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnPrubeh.Location = new System.Drawing.Point(5, 56);
            this.btnPrubeh.Margin = new System.Windows.Forms.Padding(2);
            this.btnPrubeh.Name = "btnPrubeh";
            this.btnPrubeh.Size = new System.Drawing.Size(96, 24);
            this.btnPrubeh.TabIndex = 6;
            this.btnPrubeh.Text = "Prů&běh";
            this.toolTip1.SetToolTip(this.btnPrubeh, "Zobrazit všechny záznamy se stejným číslem neschopenky");
            this.btnPrubeh.UseVisualStyleBackColor = true;
            this.btnPrubeh.Click += new System.EventHandler(this.btnPrubeh_Click);
            // 
            // btnDetail
            // 
            this.btnDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDetail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnDetail.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnDetail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnDetail.Location = new System.Drawing.Point(5, 28);
            this.btnDetail.Margin = new System.Windows.Forms.Padding(2);
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.Size = new System.Drawing.Size(96, 24);
            this.btnDetail.TabIndex = 5;
            this.btnDetail.Text = "D&etail";
            this.toolTip1.SetToolTip(this.btnDetail, "Zobrazit detail záznamu neschopenky");
            this.btnDetail.UseVisualStyleBackColor = true;
            this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
            // 
            // btnZavri
            // 
            this.btnZavri.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZavri.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnZavri.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnZavri.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnZavri.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnZavri.Location = new System.Drawing.Point(5, 0);
            this.btnZavri.Margin = new System.Windows.Forms.Padding(2);
            this.btnZavri.Name = "btnZavri";
            this.btnZavri.Size = new System.Drawing.Size(96, 24);
            this.btnZavri.TabIndex = 3;
            this.btnZavri.Text = "&Zavři";
            this.toolTip1.SetToolTip(this.btnZavri, "Zavřít okno");
            this.btnZavri.UseVisualStyleBackColor = true;
            this.btnZavri.Click += new System.EventHandler(this.btnZavri_Click);
            // 
            // pnlZalozky
            // 
            this.pnlZalozky.BackColor = System.Drawing.Color.White;
            this.pnlZalozky.Controls.Add(this.pnlRadioButtonsPnVlastniCeleIcpe);
            this.pnlZalozky.Controls.Add(this.pnlMeziZalozkamaARadioButtonem);
            this.pnlZalozky.Controls.Add(this.btnZalozkaOdeslane);
            this.pnlZalozky.Controls.Add(this.btnZalozkakOdeslani);
            this.pnlZalozky.Controls.Add(this.pnlPredZalozkama);
            this.pnlZalozky.Controls.Add(this.pnlZaKreditem);
            this.pnlZalozky.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlZalozky.Location = new System.Drawing.Point(0, 0);
            this.pnlZalozky.Name = "pnlZalozky";
            this.pnlZalozky.Size = new System.Drawing.Size(957, 22);
            this.pnlZalozky.TabIndex = 1;
            // 
            // pnlRadioButtonsPnVlastniCeleIcpe
            // 
            this.pnlRadioButtonsPnVlastniCeleIcpe.Controls.Add(this.rdbVsechny);
            this.pnlRadioButtonsPnVlastniCeleIcpe.Controls.Add(this.rdbIcpe);
            this.pnlRadioButtonsPnVlastniCeleIcpe.Controls.Add(this.rdbUzivatel);
            this.pnlRadioButtonsPnVlastniCeleIcpe.Controls.Add(this.rdbPacient);
            this.pnlRadioButtonsPnVlastniCeleIcpe.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlRadioButtonsPnVlastniCeleIcpe.Location = new System.Drawing.Point(197, 0);
            this.pnlRadioButtonsPnVlastniCeleIcpe.Name = "pnlRadioButtonsPnVlastniCeleIcpe";
            this.pnlRadioButtonsPnVlastniCeleIcpe.Size = new System.Drawing.Size(415, 22);
            this.pnlRadioButtonsPnVlastniCeleIcpe.TabIndex = 17;
            // 
            // rdbVsechny
            // 
            this.rdbVsechny.AutoSize = true;
            this.rdbVsechny.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdbVsechny.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rdbVsechny.Location = new System.Drawing.Point(188, 0);
            this.rdbVsechny.Name = "rdbVsechny";
            this.rdbVsechny.Size = new System.Drawing.Size(74, 22);
            this.rdbVsechny.TabIndex = 3;
            this.rdbVsechny.TabStop = true;
            this.rdbVsechny.Text = "Všechny";
            this.toolTip1.SetToolTip(this.rdbVsechny, "Všechny neschopenky");
            this.rdbVsechny.UseVisualStyleBackColor = true;
            this.rdbVsechny.CheckedChanged += new System.EventHandler(this.rdbVsechny_CheckedChanged);
            // 
            // rdbIcpe
            // 
            this.rdbIcpe.AutoSize = true;
            this.rdbIcpe.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdbIcpe.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rdbIcpe.Location = new System.Drawing.Point(137, 0);
            this.rdbIcpe.Name = "rdbIcpe";
            this.rdbIcpe.Size = new System.Drawing.Size(51, 22);
            this.rdbIcpe.TabIndex = 2;
            this.rdbIcpe.TabStop = true;
            this.rdbIcpe.Text = "IČPE";
            this.toolTip1.SetToolTip(this.rdbIcpe, "Neschopenky se stejným IČPE");
            this.rdbIcpe.UseVisualStyleBackColor = true;
            this.rdbIcpe.CheckedChanged += new System.EventHandler(this.rdbIcpe_CheckedChanged);
            // 
            // rdbUzivatel
            // 
            this.rdbUzivatel.AutoSize = true;
            this.rdbUzivatel.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdbUzivatel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rdbUzivatel.Location = new System.Drawing.Point(68, 0);
            this.rdbUzivatel.Name = "rdbUzivatel";
            this.rdbUzivatel.Size = new System.Drawing.Size(69, 22);
            this.rdbUzivatel.TabIndex = 1;
            this.rdbUzivatel.TabStop = true;
            this.rdbUzivatel.Text = "Uživatel";
            this.toolTip1.SetToolTip(this.rdbUzivatel, "Neschopenky, které založil přihlášený uživatel");
            this.rdbUzivatel.UseVisualStyleBackColor = true;
            this.rdbUzivatel.CheckedChanged += new System.EventHandler(this.rdbUzivatel_CheckedChanged);
            // 
            // rdbPacient
            // 
            this.rdbPacient.AutoSize = true;
            this.rdbPacient.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdbPacient.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rdbPacient.Location = new System.Drawing.Point(0, 0);
            this.rdbPacient.Name = "rdbPacient";
            this.rdbPacient.Size = new System.Drawing.Size(68, 22);
            this.rdbPacient.TabIndex = 0;
            this.rdbPacient.TabStop = true;
            this.rdbPacient.Text = "Pacient";
            this.toolTip1.SetToolTip(this.rdbPacient, "Neschopenky pacienta");
            this.rdbPacient.UseVisualStyleBackColor = true;
            this.rdbPacient.CheckedChanged += new System.EventHandler(this.rdbPacient_CheckedChanged);
            // 
            // pnlMeziZalozkamaARadioButtonem
            // 
            this.pnlMeziZalozkamaARadioButtonem.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMeziZalozkamaARadioButtonem.Location = new System.Drawing.Point(179, 0);
            this.pnlMeziZalozkamaARadioButtonem.Name = "pnlMeziZalozkamaARadioButtonem";
            this.pnlMeziZalozkamaARadioButtonem.Size = new System.Drawing.Size(18, 22);
            this.pnlMeziZalozkamaARadioButtonem.TabIndex = 16;
            // 
            // btnZalozkaOdeslane
            // 
            this.btnZalozkaOdeslane.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnZalozkaOdeslane.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnZalozkaOdeslane.FlatAppearance.BorderSize = 0;
            this.btnZalozkaOdeslane.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZalozkaOdeslane.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnZalozkaOdeslane.Location = new System.Drawing.Point(94, 0);
            this.btnZalozkaOdeslane.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnZalozkaOdeslane.Name = "btnZalozkaOdeslane";
            this.btnZalozkaOdeslane.Size = new System.Drawing.Size(85, 22);
            this.btnZalozkaOdeslane.TabIndex = 2;
            this.btnZalozkaOdeslane.Text = "Sklad";
            this.btnZalozkaOdeslane.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTip1.SetToolTip(this.btnZalozkaOdeslane, "Seznam zpracovaných neschopenek");
            this.btnZalozkaOdeslane.UseVisualStyleBackColor = false;
            this.btnZalozkaOdeslane.Click += new System.EventHandler(this.btnZalozkaOdeslane_Click);
            // 
            // btnZalozkakOdeslani
            // 
            this.btnZalozkakOdeslani.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.btnZalozkakOdeslani.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnZalozkakOdeslani.FlatAppearance.BorderSize = 0;
            this.btnZalozkakOdeslani.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZalozkakOdeslani.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnZalozkakOdeslani.Location = new System.Drawing.Point(9, 0);
            this.btnZalozkakOdeslani.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnZalozkakOdeslani.Name = "btnZalozkakOdeslani";
            this.btnZalozkakOdeslani.Size = new System.Drawing.Size(85, 22);
            this.btnZalozkakOdeslani.TabIndex = 1;
            this.btnZalozkakOdeslani.Text = "&Fronta";
            this.btnZalozkakOdeslani.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTip1.SetToolTip(this.btnZalozkakOdeslani, "Seznam neschopenek, čekajícíh na odeslání nebo zpracování");
            this.btnZalozkakOdeslani.UseVisualStyleBackColor = false;
            this.btnZalozkakOdeslani.Click += new System.EventHandler(this.btnZalozkakOdeslani_Click);
            // 
            // pnlPredZalozkama
            // 
            this.pnlPredZalozkama.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlPredZalozkama.Location = new System.Drawing.Point(0, 0);
            this.pnlPredZalozkama.Name = "pnlPredZalozkama";
            this.pnlPredZalozkama.Size = new System.Drawing.Size(9, 22);
            this.pnlPredZalozkama.TabIndex = 0;
            // 
            // pnlZaKreditem
            // 
            this.pnlZaKreditem.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlZaKreditem.Location = new System.Drawing.Point(948, 0);
            this.pnlZaKreditem.Name = "pnlZaKreditem";
            this.pnlZaKreditem.Size = new System.Drawing.Size(9, 22);
            this.pnlZaKreditem.TabIndex = 3;
            // 
            // contextMenuRowGrid
            // 
            this.contextMenuRowGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuOdeslatZnovu});
            this.contextMenuRowGrid.Name = "contextMenuStrip1";
            this.contextMenuRowGrid.ShowImageMargin = false;
            this.contextMenuRowGrid.Size = new System.Drawing.Size(125, 26);
            // 
            // toolStripMenuOdeslatZnovu
            // 
            this.toolStripMenuOdeslatZnovu.Name = "toolStripMenuOdeslatZnovu";
            this.toolStripMenuOdeslatZnovu.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuOdeslatZnovu.Text = "Odeslat znovu";
            this.toolStripMenuOdeslatZnovu.Click += new System.EventHandler(this.toolStripMenuOdeslatZnovu_Click);
            // 
            // typDataGridViewTextBoxColumn
            // 
            this.typDataGridViewTextBoxColumn.HeaderText = "Typ";
            this.typDataGridViewTextBoxColumn.Name = "typDataGridViewTextBoxColumn";
            this.typDataGridViewTextBoxColumn.ReadOnly = true;
            this.typDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.typDataGridViewTextBoxColumn.Width = 30;
            // 
            // gridStavPnDataGridViewTextBoxColumn
            // 
            this.gridStavPnDataGridViewTextBoxColumn.HeaderText = "Stav";
            this.gridStavPnDataGridViewTextBoxColumn.Name = "gridStavPnDataGridViewTextBoxColumn";
            this.gridStavPnDataGridViewTextBoxColumn.ReadOnly = true;
            this.gridStavPnDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.gridStavPnDataGridViewTextBoxColumn.Width = 30;
            // 
            // pacientPrijmeniJmenoDataGridViewTextBoxColumn
            // 
            this.pacientPrijmeniJmenoDataGridViewTextBoxColumn.HeaderText = "Příjmení, jméno";
            this.pacientPrijmeniJmenoDataGridViewTextBoxColumn.Name = "pacientPrijmeniJmenoDataGridViewTextBoxColumn";
            this.pacientPrijmeniJmenoDataGridViewTextBoxColumn.ReadOnly = true;
            this.pacientPrijmeniJmenoDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.pacientPrijmeniJmenoDataGridViewTextBoxColumn.Width = 150;
            // 
            // pacientRCDataGridViewTextBoxColumn
            // 
            this.pacientRCDataGridViewTextBoxColumn.HeaderText = "RČ";
            this.pacientRCDataGridViewTextBoxColumn.Name = "pacientRCDataGridViewTextBoxColumn";
            this.pacientRCDataGridViewTextBoxColumn.ReadOnly = true;
            this.pacientRCDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.pacientRCDataGridViewTextBoxColumn.Width = 85;
            // 
            // vznikDataGridViewTextBoxColumn
            // 
            this.vznikDataGridViewTextBoxColumn.HeaderText = "Vznik";
            this.vznikDataGridViewTextBoxColumn.Name = "vznikDataGridViewTextBoxColumn";
            this.vznikDataGridViewTextBoxColumn.ReadOnly = true;
            this.vznikDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.vznikDataGridViewTextBoxColumn.Width = 108;
            // 
            // vystavilCpnDataGridViewTextBoxColumn
            // 
            this.vystavilCpnDataGridViewTextBoxColumn.HeaderText = "Číslo PN";
            this.vystavilCpnDataGridViewTextBoxColumn.Name = "vystavilCpnDataGridViewTextBoxColumn";
            this.vystavilCpnDataGridViewTextBoxColumn.ReadOnly = true;
            this.vystavilCpnDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.vystavilCpnDataGridViewTextBoxColumn.Width = 143;
            // 
            // odesilaIcpeDataGridViewTextBoxColumn
            // 
            dataGridViewCellStyle1.Format = "########00000000";
            this.odesilaIcpeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.odesilaIcpeDataGridViewTextBoxColumn.HeaderText = "IČPE";
            this.odesilaIcpeDataGridViewTextBoxColumn.Name = "odesilaIcpeDataGridViewTextBoxColumn";
            this.odesilaIcpeDataGridViewTextBoxColumn.ReadOnly = true;
            this.odesilaIcpeDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.odesilaIcpeDataGridViewTextBoxColumn.Width = 70;
            // 
            // userJmenoDataGridViewTextBoxColumn
            // 
            this.userJmenoDataGridViewTextBoxColumn.HeaderText = "Uživatel";
            this.userJmenoDataGridViewTextBoxColumn.Name = "userJmenoDataGridViewTextBoxColumn";
            this.userJmenoDataGridViewTextBoxColumn.ReadOnly = true;
            this.userJmenoDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // odeslaniDataGridViewTextBoxColumn
            // 
            this.odeslaniDataGridViewTextBoxColumn.HeaderText = "Odeslání";
            this.odeslaniDataGridViewTextBoxColumn.Name = "odeslaniDataGridViewTextBoxColumn";
            this.odeslaniDataGridViewTextBoxColumn.ReadOnly = true;
            this.odeslaniDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.odeslaniDataGridViewTextBoxColumn.Width = 108;
            // 
            // CtrSklad
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pnlMain);
            this.Name = "CtrSklad";
            this.Size = new System.Drawing.Size(957, 602);
            this.pnlMain.ResumeLayout(false);
            this.pnlPage.ResumeLayout(false);
            this.pnlRoundGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.pnlButton.ResumeLayout(false);
            this.pnlPredFiltrem.ResumeLayout(false);
            this.pnlZalozky.ResumeLayout(false);
            this.pnlRadioButtonsPnVlastniCeleIcpe.ResumeLayout(false);
            this.pnlRadioButtonsPnVlastniCeleIcpe.PerformLayout();
            this.contextMenuRowGrid.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlZalozky;
        private System.Windows.Forms.Button btnZalozkaOdeslane;
        private System.Windows.Forms.Button btnZalozkakOdeslani;
        private System.Windows.Forms.Panel pnlPredZalozkama;
        private System.Windows.Forms.Panel pnlZaKreditem;
        private valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel pnlPage;
        private System.Windows.Forms.Panel pnlButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel pnlRoundGrid;
        private System.Windows.Forms.Panel pnlRadioButtonsPnVlastniCeleIcpe;
        private System.Windows.Forms.Panel pnlMeziZalozkamaARadioButtonem;
        private valvivex.eneschopenka.UI.GridSupport.Grid dataGridView;
        private CtrErrDetail ctrErrDetail;
        private System.Windows.Forms.Panel pnlProuzekMeziGridemAErrorem;
        private System.Windows.Forms.RadioButton rdbVsechny;
        private System.Windows.Forms.RadioButton rdbIcpe;
        private System.Windows.Forms.RadioButton rdbUzivatel;
        private System.Windows.Forms.RadioButton rdbPacient;
        private System.Windows.Forms.Panel pnlPredFiltrem;
        protected internal System.Windows.Forms.Button btnZavri;
        private System.Windows.Forms.Button btnDetail;
        private CtrUserFilter ctrUserFilter;
        private System.Windows.Forms.ContextMenuStrip contextMenuRowGrid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuOdeslatZnovu;
        private System.Windows.Forms.Button btnPrubeh;
        private System.Windows.Forms.DataGridViewTextBoxColumn typDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gridStavPnDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pacientPrijmeniJmenoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pacientRCDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn vznikDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn vystavilCpnDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn odesilaIcpeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn userJmenoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn odeslaniDataGridViewTextBoxColumn;
    }
}
