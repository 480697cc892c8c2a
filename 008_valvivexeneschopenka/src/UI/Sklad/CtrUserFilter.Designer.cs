namespace valvivex.eneschopenka.UI.Sklad
{
    partial class CtrUserFilter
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
			this.components = new System.ComponentModel.Container();
			this.btnLoad = new System.Windows.Forms.Button();
			this.timerLoadData = new System.Windows.Forms.Timer( this.components );
			this.chbDeleted = new System.Windows.Forms.CheckBox();
			this.lblNadpis = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
			this.chbPeriod = new System.Windows.Forms.CheckBox();
			this.dtpPeriodFrom = new System.Windows.Forms.DateTimePicker();
			this.dtpPeriodTo = new System.Windows.Forms.DateTimePicker();
			this.chbPacientRC = new System.Windows.Forms.CheckBox();
			this.txtPacientRC = new System.Windows.Forms.TextBox();
			this.txtPacientPrijmeni = new System.Windows.Forms.TextBox();
			this.chbPacientPrijmeni = new System.Windows.Forms.CheckBox();
			this.txtPacientJmeno = new System.Windows.Forms.TextBox();
			this.chbPacientJmeno = new System.Windows.Forms.CheckBox();
			this.chbUzivatel = new System.Windows.Forms.CheckBox();
			this.cmbUzivatel = new System.Windows.Forms.ComboBox();
			this.cmbCisloPN = new System.Windows.Forms.ComboBox();
			this.chbCisloPN = new System.Windows.Forms.CheckBox();
			this.timerZavritCombo = new System.Windows.Forms.Timer( this.components );
			this.SuspendLayout();
			// 
			// btnLoad
			// 
			this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLoad.BackColor = System.Drawing.Color.White;
			this.btnLoad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnLoad.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold );
			this.btnLoad.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 20 ) ) ) ), ( (int)( ( (byte)( 61 ) ) ) ), ( (int)( ( (byte)( 90 ) ) ) ) );
			this.btnLoad.Image = global::valvivex.eneschopenka.Properties.Resources.Refresh;
			this.btnLoad.Location = new System.Drawing.Point( 66, 330 );
			this.btnLoad.Name = "btnLoad";
			this.btnLoad.Size = new System.Drawing.Size( 29, 24 );
			this.btnLoad.TabIndex = 15;
			this.toolTip1.SetToolTip( this.btnLoad, "Znovu načíst záznamy z databáze" );
			this.btnLoad.UseVisualStyleBackColor = false;
			this.btnLoad.Click += new System.EventHandler( this.btnLoad_Click );
			// 
			// timerLoadData
			// 
			this.timerLoadData.Interval = 3000;
			this.timerLoadData.Tick += new System.EventHandler( this.timerLoadData_Tick );
			// 
			// chbDeleted
			// 
			this.chbDeleted.AutoSize = true;
			this.chbDeleted.Location = new System.Drawing.Point( 5, 305 );
			this.chbDeleted.Name = "chbDeleted";
			this.chbDeleted.Size = new System.Drawing.Size( 89, 17 );
			this.chbDeleted.TabIndex = 14;
			this.chbDeleted.Text = "Též smazané";
			this.toolTip1.SetToolTip( this.chbDeleted, "Nastavit podmínky pro zobrazení jen některých neschopenek" );
			this.chbDeleted.UseVisualStyleBackColor = true;
			this.chbDeleted.CheckedChanged += new System.EventHandler( this.chbDeleted_CheckedChanged );
			// 
			// lblNadpis
			// 
			this.lblNadpis.AutoSize = true;
			this.lblNadpis.Font = new System.Drawing.Font( "Arial", 9F, ( (System.Drawing.FontStyle)( ( System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic ) ) ), System.Drawing.GraphicsUnit.Point, ( (byte)( 238 ) ) );
			this.lblNadpis.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 64 ) ) ) ), ( (int)( ( (byte)( 160 ) ) ) ) );
			this.lblNadpis.Location = new System.Drawing.Point( 4, 2 );
			this.lblNadpis.Name = "lblNadpis";
			this.lblNadpis.Size = new System.Drawing.Size( 61, 15 );
			this.lblNadpis.TabIndex = 0;
			this.lblNadpis.Text = "Omezení:";
			// 
			// chbPeriod
			// 
			this.chbPeriod.AutoSize = true;
			this.chbPeriod.Location = new System.Drawing.Point( 5, 20 );
			this.chbPeriod.Name = "chbPeriod";
			this.chbPeriod.Size = new System.Drawing.Size( 65, 17 );
			this.chbPeriod.TabIndex = 1;
			this.chbPeriod.Text = "Období:";
			this.toolTip1.SetToolTip( this.chbPeriod, "Zobrazit jen záznamy, které vznikly v daném období" );
			this.chbPeriod.UseVisualStyleBackColor = true;
			this.chbPeriod.CheckedChanged += new System.EventHandler( this.chbPeriod_CheckedChanged );
			// 
			// dtpPeriodFrom
			// 
			this.dtpPeriodFrom.Enabled = false;
			this.dtpPeriodFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpPeriodFrom.Location = new System.Drawing.Point( 5, 38 );
			this.dtpPeriodFrom.Name = "dtpPeriodFrom";
			this.dtpPeriodFrom.Size = new System.Drawing.Size( 96, 20 );
			this.dtpPeriodFrom.TabIndex = 2;
			this.toolTip1.SetToolTip( this.dtpPeriodFrom, "Začátek období" );
			this.dtpPeriodFrom.CloseUp += new System.EventHandler( this.dtpPeriodFrom_CloseUp );
			this.dtpPeriodFrom.ValueChanged += new System.EventHandler( this.dtpPeriodFrom_ValueChanged );
			// 
			// dtpPeriodTo
			// 
			this.dtpPeriodTo.Enabled = false;
			this.dtpPeriodTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpPeriodTo.Location = new System.Drawing.Point( 5, 62 );
			this.dtpPeriodTo.Name = "dtpPeriodTo";
			this.dtpPeriodTo.Size = new System.Drawing.Size( 96, 20 );
			this.dtpPeriodTo.TabIndex = 3;
			this.toolTip1.SetToolTip( this.dtpPeriodTo, "Konec období" );
			this.dtpPeriodTo.CloseUp += new System.EventHandler( this.dtpPeriodTo_CloseUp );
			this.dtpPeriodTo.ValueChanged += new System.EventHandler( this.dtpPeriodTo_ValueChanged );
			// 
			// chbPacientRC
			// 
			this.chbPacientRC.AutoSize = true;
			this.chbPacientRC.Location = new System.Drawing.Point( 5, 87 );
			this.chbPacientRC.Name = "chbPacientRC";
			this.chbPacientRC.Size = new System.Drawing.Size( 88, 17 );
			this.chbPacientRC.TabIndex = 4;
			this.chbPacientRC.Text = "RČ pacienta:";
			this.toolTip1.SetToolTip( this.chbPacientRC, "Zobrazit jen záznamy s daným rodným číslem" );
			this.chbPacientRC.UseVisualStyleBackColor = true;
			this.chbPacientRC.CheckedChanged += new System.EventHandler( this.chbPacientRC_CheckedChanged );
			// 
			// txtPacientRC
			// 
			this.txtPacientRC.Enabled = false;
			this.txtPacientRC.Location = new System.Drawing.Point( 5, 105 );
			this.txtPacientRC.Name = "txtPacientRC";
			this.txtPacientRC.Size = new System.Drawing.Size( 96, 20 );
			this.txtPacientRC.TabIndex = 5;
			this.toolTip1.SetToolTip( this.txtPacientRC, "Rodné číslo pacienta (nebo jeho část)" );
			this.txtPacientRC.TextChanged += new System.EventHandler( this.txtPacientRC_TextChanged );
			// 
			// txtPacientPrijmeni
			// 
			this.txtPacientPrijmeni.Enabled = false;
			this.txtPacientPrijmeni.Location = new System.Drawing.Point( 5, 148 );
			this.txtPacientPrijmeni.Name = "txtPacientPrijmeni";
			this.txtPacientPrijmeni.Size = new System.Drawing.Size( 96, 20 );
			this.txtPacientPrijmeni.TabIndex = 7;
			this.toolTip1.SetToolTip( this.txtPacientPrijmeni, "Příjmení pacienta (nebo jeho část)" );
			this.txtPacientPrijmeni.TextChanged += new System.EventHandler( this.txtPacientPrijmeni_TextChanged );
			// 
			// chbPacientPrijmeni
			// 
			this.chbPacientPrijmeni.AutoSize = true;
			this.chbPacientPrijmeni.Location = new System.Drawing.Point( 5, 130 );
			this.chbPacientPrijmeni.Name = "chbPacientPrijmeni";
			this.chbPacientPrijmeni.Size = new System.Drawing.Size( 94, 17 );
			this.chbPacientPrijmeni.TabIndex = 6;
			this.chbPacientPrijmeni.Text = "Příjmení pac.:";
			this.toolTip1.SetToolTip( this.chbPacientPrijmeni, "Zobrazit jen záznamy s daným příjmením pacienta" );
			this.chbPacientPrijmeni.UseVisualStyleBackColor = true;
			this.chbPacientPrijmeni.CheckedChanged += new System.EventHandler( this.chbPacientPrijmeni_CheckedChanged );
			// 
			// txtPacientJmeno
			// 
			this.txtPacientJmeno.Enabled = false;
			this.txtPacientJmeno.Location = new System.Drawing.Point( 5, 191 );
			this.txtPacientJmeno.Name = "txtPacientJmeno";
			this.txtPacientJmeno.Size = new System.Drawing.Size( 96, 20 );
			this.txtPacientJmeno.TabIndex = 9;
			this.toolTip1.SetToolTip( this.txtPacientJmeno, "Jméno pacienta (nebo jeho část)" );
			this.txtPacientJmeno.TextChanged += new System.EventHandler( this.txtPacientJmeno_TextChanged );
			// 
			// chbPacientJmeno
			// 
			this.chbPacientJmeno.AutoSize = true;
			this.chbPacientJmeno.Location = new System.Drawing.Point( 5, 173 );
			this.chbPacientJmeno.Name = "chbPacientJmeno";
			this.chbPacientJmeno.Size = new System.Drawing.Size( 84, 17 );
			this.chbPacientJmeno.TabIndex = 8;
			this.chbPacientJmeno.Text = "Jméno pac.:";
			this.toolTip1.SetToolTip( this.chbPacientJmeno, "Zobrazit jen záznamy s daným jménem pacienta" );
			this.chbPacientJmeno.UseVisualStyleBackColor = true;
			this.chbPacientJmeno.CheckedChanged += new System.EventHandler( this.chbPacientJmeno_CheckedChanged );
			// 
			// chbUzivatel
			// 
			this.chbUzivatel.AutoSize = true;
			this.chbUzivatel.Location = new System.Drawing.Point( 5, 216 );
			this.chbUzivatel.Name = "chbUzivatel";
			this.chbUzivatel.Size = new System.Drawing.Size( 67, 17 );
			this.chbUzivatel.TabIndex = 10;
			this.chbUzivatel.Text = "Uživatel:";
			this.toolTip1.SetToolTip( this.chbUzivatel, "Zobrazit jen záznamy, které připravil daný uživatel" );
			this.chbUzivatel.UseVisualStyleBackColor = true;
			this.chbUzivatel.CheckedChanged += new System.EventHandler( this.chbUzivatel_CheckedChanged );
			// 
			// cmbUzivatel
			// 
			this.cmbUzivatel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUzivatel.Enabled = false;
			this.cmbUzivatel.FormattingEnabled = true;
			this.cmbUzivatel.Location = new System.Drawing.Point( 5, 234 );
			this.cmbUzivatel.Name = "cmbUzivatel";
			this.cmbUzivatel.Size = new System.Drawing.Size( 96, 21 );
			this.cmbUzivatel.TabIndex = 11;
			this.toolTip1.SetToolTip( this.cmbUzivatel, "Vybrat uživatele" );
			this.cmbUzivatel.SelectedIndexChanged += new System.EventHandler( this.cmbUzivatel_SelectedIndexChanged );
			this.cmbUzivatel.DropDownClosed += new System.EventHandler( this.cmbUzivatel_DropDownClosed );
			// 
			// cmbCisloPN
			// 
			this.cmbCisloPN.DropDownHeight = 1;
			this.cmbCisloPN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCisloPN.Enabled = false;
			this.cmbCisloPN.FormattingEnabled = true;
			this.cmbCisloPN.IntegralHeight = false;
			this.cmbCisloPN.Location = new System.Drawing.Point( 5, 279 );
			this.cmbCisloPN.Name = "cmbCisloPN";
			this.cmbCisloPN.Size = new System.Drawing.Size( 96, 21 );
			this.cmbCisloPN.TabIndex = 13;
			this.toolTip1.SetToolTip( this.cmbCisloPN, "Zadat číslo neschopenky" );
			this.cmbCisloPN.DropDown += new System.EventHandler( this.cmbCisloPN_DropDown );
			// 
			// chbCisloPN
			// 
			this.chbCisloPN.AutoSize = true;
			this.chbCisloPN.Location = new System.Drawing.Point( 5, 261 );
			this.chbCisloPN.Name = "chbCisloPN";
			this.chbCisloPN.Size = new System.Drawing.Size( 71, 17 );
			this.chbCisloPN.TabIndex = 12;
			this.chbCisloPN.Text = "Číslo PN:";
			this.toolTip1.SetToolTip( this.chbCisloPN, "Zobrazit jen záznamy s daným číselm neschopenky" );
			this.chbCisloPN.UseVisualStyleBackColor = true;
			this.chbCisloPN.CheckedChanged += new System.EventHandler( this.chbCisloPN_CheckedChanged );
			// 
			// timerZavritCombo
			// 
			this.timerZavritCombo.Interval = 10;
			this.timerZavritCombo.Tick += new System.EventHandler( this.timerZavritCombo_Tick );
			// 
			// CtrUserFilter
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add( this.cmbCisloPN );
			this.Controls.Add( this.chbCisloPN );
			this.Controls.Add( this.cmbUzivatel );
			this.Controls.Add( this.chbUzivatel );
			this.Controls.Add( this.txtPacientJmeno );
			this.Controls.Add( this.chbPacientJmeno );
			this.Controls.Add( this.txtPacientPrijmeni );
			this.Controls.Add( this.chbPacientPrijmeni );
			this.Controls.Add( this.txtPacientRC );
			this.Controls.Add( this.chbPacientRC );
			this.Controls.Add( this.dtpPeriodTo );
			this.Controls.Add( this.dtpPeriodFrom );
			this.Controls.Add( this.chbPeriod );
			this.Controls.Add( this.lblNadpis );
			this.Controls.Add( this.chbDeleted );
			this.Controls.Add( this.btnLoad );
			this.Name = "CtrUserFilter";
			this.Size = new System.Drawing.Size( 103, 371 );
			this.ResumeLayout( false );
			this.PerformLayout();

        }

        #endregion

		private System.Windows.Forms.Button btnLoad;
		private System.Windows.Forms.Timer timerLoadData;
		private System.Windows.Forms.CheckBox chbDeleted;
		private System.Windows.Forms.Label lblNadpis;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox chbPeriod;
		private System.Windows.Forms.DateTimePicker dtpPeriodFrom;
		private System.Windows.Forms.DateTimePicker dtpPeriodTo;
		private System.Windows.Forms.CheckBox chbPacientRC;
		private System.Windows.Forms.TextBox txtPacientRC;
		private System.Windows.Forms.TextBox txtPacientPrijmeni;
		private System.Windows.Forms.CheckBox chbPacientPrijmeni;
		private System.Windows.Forms.TextBox txtPacientJmeno;
		private System.Windows.Forms.CheckBox chbPacientJmeno;
		private System.Windows.Forms.CheckBox chbUzivatel;
		private System.Windows.Forms.ComboBox cmbUzivatel;
		private System.Windows.Forms.ComboBox cmbCisloPN;
		private System.Windows.Forms.CheckBox chbCisloPN;
		private System.Windows.Forms.Timer timerZavritCombo;
    }
}
