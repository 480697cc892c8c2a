namespace valvivex.eneschopenka.UI.ConfigurationUser
{
    partial class CtrCiselnikOkresu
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
            this.pnlPage = new valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel();
            this.pnlRoundGrid = new valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnZrus = new System.Windows.Forms.Button();
            this.dataGridView = new valvivex.eneschopenka.UI.GridSupport.Grid();
            this.kodDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nazDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dsOkresy = new valvivex.eneschopenka.UI.ConfigurationUser.DsOkresy();
            this.pnlPage.SuspendLayout();
            this.pnlRoundGrid.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPage
            // 
            this.pnlPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.pnlPage.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlPage.Controls.Add(this.pnlRoundGrid);
            this.pnlPage.Controls.Add(this.pnlButtons);
            this.pnlPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPage.Location = new System.Drawing.Point(0, 0);
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.Padding = new System.Windows.Forms.Padding(10);
            this.pnlPage.Size = new System.Drawing.Size(616, 502);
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
            this.pnlRoundGrid.Size = new System.Drawing.Size(493, 482);
            this.pnlRoundGrid.TabIndex = 0;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOk);
            this.pnlButtons.Controls.Add(this.btnZrus);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlButtons.Location = new System.Drawing.Point(503, 10);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(103, 482);
            this.pnlButtons.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnOk.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnOk.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnOk.Location = new System.Drawing.Point(5, 2);
            this.btnOk.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(96, 24);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnPrenes_Click);
            // 
            // btnZrus
            // 
            this.btnZrus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZrus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.btnZrus.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnZrus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btnZrus.Location = new System.Drawing.Point(5, 30);
            this.btnZrus.Margin = new System.Windows.Forms.Padding(2);
            this.btnZrus.Name = "btnZrus";
            this.btnZrus.Size = new System.Drawing.Size(96, 24);
            this.btnZrus.TabIndex = 1;
            this.btnZrus.Text = "&Storno";
            this.btnZrus.UseVisualStyleBackColor = true;
            this.btnZrus.Click += new System.EventHandler(this.btnZavri_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.AutoGenerateColumns = false;
            this.dataGridView.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.kodDataGridViewTextBoxColumn,
            this.nazDataGridViewTextBoxColumn});
            this.dataGridView.DataSource = this.dsOkresy;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(7, 7);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(479, 468);
            this.dataGridView.StandardTab = true;
            this.dataGridView.TabIndex = 0;
            this.dataGridView.Sorted += new System.EventHandler(this.dataGridView_Sorted);
            this.dataGridView.DoubleClick += new System.EventHandler(this.dataGridView_DoubleClick);
            this.dataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView_KeyDown);
            // 
            // kodDataGridViewTextBoxColumn
            // 
            this.kodDataGridViewTextBoxColumn.DataPropertyName = "Kod";
            this.kodDataGridViewTextBoxColumn.HeaderText = "Kód pobočky";
            this.kodDataGridViewTextBoxColumn.Name = "kodDataGridViewTextBoxColumn";
            this.kodDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // nazDataGridViewTextBoxColumn
            // 
            this.nazDataGridViewTextBoxColumn.DataPropertyName = "Naz";
            this.nazDataGridViewTextBoxColumn.HeaderText = "Místo";
            this.nazDataGridViewTextBoxColumn.Name = "nazDataGridViewTextBoxColumn";
            this.nazDataGridViewTextBoxColumn.ReadOnly = true;
            this.nazDataGridViewTextBoxColumn.Width = 300;
            // 
            // dsOkresy
            // 
            this.dsOkresy.AllowEdit = true;
            this.dsOkresy.AllowNew = false;
            this.dsOkresy.AllowRemove = true;
            this.dsOkresy.RaiseListChangedEvents = true;
            // 
            // CtrCiselnikOkresu
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pnlPage);
            this.Name = "CtrCiselnikOkresu";
            this.Size = new System.Drawing.Size(616, 502);
            this.pnlPage.ResumeLayout(false);
            this.pnlRoundGrid.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel pnlPage;
        private valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel pnlRoundGrid;
        private valvivex.eneschopenka.UI.ConfigurationUser.DsOkresy dsOkresy;
        private valvivex.eneschopenka.UI.GridSupport.Grid dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn kodDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nazDataGridViewTextBoxColumn;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnOk;
        protected internal System.Windows.Forms.Button btnZrus;
    }
}
