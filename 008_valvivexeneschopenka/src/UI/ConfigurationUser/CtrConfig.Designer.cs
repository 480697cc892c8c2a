namespace valvivex.eneschopenka.UI.ConfigurationUser
{
    partial class CtrConfig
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
            this.roundCornerPanelFill = new valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel();
            this.pnlRoundValues = new valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel();
            this.pnlValues = new System.Windows.Forms.Panel();
            this.txtTextTiskDil2b = new System.Windows.Forms.TextBox();
            this.lblTextTiskDil2b = new System.Windows.Forms.Label();
            this.txtCislovatPnOd = new System.Windows.Forms.MaskedTextBox();
            this.lblCislovatPnOd2 = new System.Windows.Forms.Label();
            this.lblCislovatPnOd1 = new System.Windows.Forms.Label();
            this.pnlServerId = new System.Windows.Forms.Panel();
            this.lblServerId = new System.Windows.Forms.Label();
            this.rdbServerIdTestovaci2 = new System.Windows.Forms.RadioButton();
            this.rdbServerIdTestovaci1 = new System.Windows.Forms.RadioButton();
            this.rdbServerIdOstry2 = new System.Windows.Forms.RadioButton();
            this.rdbServerIdOstry1 = new System.Windows.Forms.RadioButton();
            this.lblMail2 = new System.Windows.Forms.Label();
            this.lblCertifikat = new System.Windows.Forms.Label();
            this.txtCertifikat = new System.Windows.Forms.TextBox();
            this.btnVyberCertifikat = new System.Windows.Forms.Button();
            this.txtUzivatel = new System.Windows.Forms.TextBox();
            this.lblUzivatel = new System.Windows.Forms.Label();
            this.btnCiselnikPobocek = new System.Windows.Forms.Button();
            this.txtMail = new System.Windows.Forms.TextBox();
            this.lblMail1 = new System.Windows.Forms.Label();
            this.txtPobockaCsszNaz = new System.Windows.Forms.TextBox();
            this.lblOkresCssz = new System.Windows.Forms.Label();
            this.txtPobockaCsszKod = new System.Windows.Forms.MaskedTextBox();
            this.lblPobockaCssz = new System.Windows.Forms.Label();
            this.txtIcpe = new System.Windows.Forms.TextBox();
            this.lblIcpe = new System.Windows.Forms.Label();
            this.lblNadpis = new System.Windows.Forms.Label();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnAboutApp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.roundCornerPanelFill.SuspendLayout();
            this.pnlRoundValues.SuspendLayout();
            this.pnlValues.SuspendLayout();
            this.pnlServerId.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundCornerPanelFill
            // 
            this.roundCornerPanelFill.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
            this.roundCornerPanelFill.BorderColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.roundCornerPanelFill.Controls.Add(this.pnlRoundValues);
            this.roundCornerPanelFill.Controls.Add(this.pnlButtons);
            this.roundCornerPanelFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roundCornerPanelFill.Location = new System.Drawing.Point(0, 0);
            this.roundCornerPanelFill.Name = "roundCornerPanelFill";
            this.roundCornerPanelFill.Padding = new System.Windows.Forms.Padding(5);
            this.roundCornerPanelFill.Size = new System.Drawing.Size(435, 525);
            this.roundCornerPanelFill.TabIndex = 7;
            // 
            // pnlRoundValues
            // 
            this.pnlRoundValues.BackColor = System.Drawing.Color.White;
            this.pnlRoundValues.BorderColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.pnlRoundValues.Controls.Add(this.pnlValues);
            this.pnlRoundValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRoundValues.Location = new System.Drawing.Point(5, 5);
            this.pnlRoundValues.Name = "pnlRoundValues";
            this.pnlRoundValues.Padding = new System.Windows.Forms.Padding(5);
            this.pnlRoundValues.Size = new System.Drawing.Size(425, 480);
            this.pnlRoundValues.TabIndex = 6;
            // 
            // pnlValues
            // 
            this.pnlValues.Controls.Add(this.txtTextTiskDil2b);
            this.pnlValues.Controls.Add(this.lblTextTiskDil2b);
            this.pnlValues.Controls.Add(this.txtCislovatPnOd);
            this.pnlValues.Controls.Add(this.lblCislovatPnOd2);
            this.pnlValues.Controls.Add(this.lblCislovatPnOd1);
            this.pnlValues.Controls.Add(this.pnlServerId);
            this.pnlValues.Controls.Add(this.lblMail2);
            this.pnlValues.Controls.Add(this.lblCertifikat);
            this.pnlValues.Controls.Add(this.txtCertifikat);
            this.pnlValues.Controls.Add(this.btnVyberCertifikat);
            this.pnlValues.Controls.Add(this.txtUzivatel);
            this.pnlValues.Controls.Add(this.lblUzivatel);
            this.pnlValues.Controls.Add(this.btnCiselnikPobocek);
            this.pnlValues.Controls.Add(this.txtMail);
            this.pnlValues.Controls.Add(this.lblMail1);
            this.pnlValues.Controls.Add(this.txtPobockaCsszNaz);
            this.pnlValues.Controls.Add(this.lblOkresCssz);
            this.pnlValues.Controls.Add(this.txtPobockaCsszKod);
            this.pnlValues.Controls.Add(this.lblPobockaCssz);
            this.pnlValues.Controls.Add(this.txtIcpe);
            this.pnlValues.Controls.Add(this.lblIcpe);
            this.pnlValues.Controls.Add(this.lblNadpis);
            this.pnlValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlValues.Location = new System.Drawing.Point(5, 5);
            this.pnlValues.Name = "pnlValues";
            this.pnlValues.Size = new System.Drawing.Size(415, 470);
            this.pnlValues.TabIndex = 0;
            // 
            // txtTextTiskDil2b
            // 
            this.txtTextTiskDil2b.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtTextTiskDil2b.Location = new System.Drawing.Point(10, 215);
            this.txtTextTiskDil2b.MaxLength = 100;
            this.txtTextTiskDil2b.Name = "txtTextTiskDil2b";
            this.txtTextTiskDil2b.Size = new System.Drawing.Size(372, 21);
            this.txtTextTiskDil2b.TabIndex = 15;
            this.txtTextTiskDil2b.WordWrap = false;
            // 
            // lblTextTiskDil2b
            // 
            this.lblTextTiskDil2b.AutoSize = true;
            this.lblTextTiskDil2b.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblTextTiskDil2b.Location = new System.Drawing.Point(10, 194);
            this.lblTextTiskDil2b.Name = "lblTextTiskDil2b";
            this.lblTextTiskDil2b.Size = new System.Drawing.Size(113, 15);
            this.lblTextTiskDil2b.TabIndex = 14;
            this.lblTextTiskDil2b.Text = "Vlastní text do tisku:";
            // 
            // txtCislovatPnOd
            // 
            this.txtCislovatPnOd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtCislovatPnOd.Location = new System.Drawing.Point(140, 159);
            this.txtCislovatPnOd.Mask = "9999";
            this.txtCislovatPnOd.Name = "txtCislovatPnOd";
            this.txtCislovatPnOd.PromptChar = ' ';
            this.txtCislovatPnOd.Size = new System.Drawing.Size(80, 21);
            this.txtCislovatPnOd.TabIndex = 13;
            this.txtCislovatPnOd.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this.txtCislovatPnOd.Enter += new System.EventHandler(this.txtCislovatPnOd_Enter);
            // 
            // lblCislovatPnOd2
            // 
            this.lblCislovatPnOd2.AutoSize = true;
            this.lblCislovatPnOd2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblCislovatPnOd2.Location = new System.Drawing.Point(10, 170);
            this.lblCislovatPnOd2.Name = "lblCislovatPnOd2";
            this.lblCislovatPnOd2.Size = new System.Drawing.Size(100, 15);
            this.lblCislovatPnOd2.TabIndex = 12;
            this.lblCislovatPnOd2.Text = "(stadardně od 0):";
            // 
            // lblCislovatPnOd1
            // 
            this.lblCislovatPnOd1.AutoSize = true;
            this.lblCislovatPnOd1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblCislovatPnOd1.Location = new System.Drawing.Point(10, 154);
            this.lblCislovatPnOd1.Name = "lblCislovatPnOd1";
            this.lblCislovatPnOd1.Size = new System.Drawing.Size(113, 15);
            this.lblCislovatPnOd1.TabIndex = 11;
            this.lblCislovatPnOd1.Text = "Číselná řada PN od";
            // 
            // pnlServerId
            // 
            this.pnlServerId.Controls.Add(this.lblServerId);
            this.pnlServerId.Controls.Add(this.rdbServerIdTestovaci2);
            this.pnlServerId.Controls.Add(this.rdbServerIdTestovaci1);
            this.pnlServerId.Controls.Add(this.rdbServerIdOstry2);
            this.pnlServerId.Controls.Add(this.rdbServerIdOstry1);
            this.pnlServerId.Location = new System.Drawing.Point(10, 360);
            this.pnlServerId.Name = "pnlServerId";
            this.pnlServerId.Size = new System.Drawing.Size(272, 106);
            this.pnlServerId.TabIndex = 19;
            // 
            // lblServerId
            // 
            this.lblServerId.AutoSize = true;
            this.lblServerId.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblServerId.ForeColor = System.Drawing.Color.FromArgb(0, 64, 160);
            this.lblServerId.Location = new System.Drawing.Point(3, 3);
            this.lblServerId.Name = "lblServerId";
            this.lblServerId.Size = new System.Drawing.Size(152, 15);
            this.lblServerId.TabIndex = 0;
            this.lblServerId.Text = "Server pro příjem podání:";
            // 
            // rdbServerIdTestovaci2
            // 
            this.rdbServerIdTestovaci2.AutoSize = true;
            this.rdbServerIdTestovaci2.Location = new System.Drawing.Point(8, 82);
            this.rdbServerIdTestovaci2.Name = "rdbServerIdTestovaci2";
            this.rdbServerIdTestovaci2.Size = new System.Drawing.Size(111, 17);
            this.rdbServerIdTestovaci2.TabIndex = 4;
            this.rdbServerIdTestovaci2.TabStop = true;
            this.rdbServerIdTestovaci2.Text = "Testovací záložní";
            this.rdbServerIdTestovaci2.UseVisualStyleBackColor = true;
            // 
            // rdbServerIdTestovaci1
            // 
            this.rdbServerIdTestovaci1.AutoSize = true;
            this.rdbServerIdTestovaci1.Location = new System.Drawing.Point(8, 63);
            this.rdbServerIdTestovaci1.Name = "rdbServerIdTestovaci1";
            this.rdbServerIdTestovaci1.Size = new System.Drawing.Size(74, 17);
            this.rdbServerIdTestovaci1.TabIndex = 3;
            this.rdbServerIdTestovaci1.TabStop = true;
            this.rdbServerIdTestovaci1.Text = "Testovací";
            this.rdbServerIdTestovaci1.UseVisualStyleBackColor = true;
            // 
            // rdbServerIdOstry2
            // 
            this.rdbServerIdOstry2.AutoSize = true;
            this.rdbServerIdOstry2.Location = new System.Drawing.Point(8, 44);
            this.rdbServerIdOstry2.Name = "rdbServerIdOstry2";
            this.rdbServerIdOstry2.Size = new System.Drawing.Size(92, 17);
            this.rdbServerIdOstry2.TabIndex = 2;
            this.rdbServerIdOstry2.TabStop = true;
            this.rdbServerIdOstry2.Text = "Záložní (ostrý)";
            this.rdbServerIdOstry2.UseVisualStyleBackColor = true;
            // 
            // rdbServerIdOstry1
            // 
            this.rdbServerIdOstry1.AutoSize = true;
            this.rdbServerIdOstry1.Location = new System.Drawing.Point(8, 25);
            this.rdbServerIdOstry1.Name = "rdbServerIdOstry1";
            this.rdbServerIdOstry1.Size = new System.Drawing.Size(99, 17);
            this.rdbServerIdOstry1.TabIndex = 1;
            this.rdbServerIdOstry1.TabStop = true;
            this.rdbServerIdOstry1.Text = "Základní (ostrý)";
            this.rdbServerIdOstry1.UseVisualStyleBackColor = true;
            // 
            // lblMail2
            // 
            this.lblMail2.AutoSize = true;
            this.lblMail2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblMail2.Location = new System.Drawing.Point(10, 131);
            this.lblMail2.Name = "lblMail2";
            this.lblMail2.Size = new System.Drawing.Size(79, 15);
            this.lblMail2.TabIndex = 9;
            this.lblMail2.Text = "o zpracování:";
            // 
            // lblCertifikat
            // 
            this.lblCertifikat.AutoSize = true;
            this.lblCertifikat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblCertifikat.Location = new System.Drawing.Point(10, 284);
            this.lblCertifikat.Name = "lblCertifikat";
            this.lblCertifikat.Size = new System.Drawing.Size(57, 15);
            this.lblCertifikat.TabIndex = 18;
            this.lblCertifikat.Text = "Certifikát:";
            // 
            // txtCertifikat
            // 
            this.txtCertifikat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtCertifikat.Location = new System.Drawing.Point(82, 281);
            this.txtCertifikat.Multiline = true;
            this.txtCertifikat.Name = "txtCertifikat";
            this.txtCertifikat.ReadOnly = true;
            this.txtCertifikat.Size = new System.Drawing.Size(300, 55);
            this.txtCertifikat.TabIndex = 19;
            this.txtCertifikat.TabStop = false;
            // 
            // btnVyberCertifikat
            // 
            this.btnVyberCertifikat.Font = new System.Drawing.Font("Arial", 9F);
            this.btnVyberCertifikat.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.btnVyberCertifikat.Location = new System.Drawing.Point(286, 341);
            this.btnVyberCertifikat.Margin = new System.Windows.Forms.Padding(2);
            this.btnVyberCertifikat.Name = "btnVyberCertifikat";
            this.btnVyberCertifikat.Size = new System.Drawing.Size(96, 24);
            this.btnVyberCertifikat.TabIndex = 20;
            this.btnVyberCertifikat.Text = "Vyber &certifikát";
            this.btnVyberCertifikat.UseVisualStyleBackColor = true;
            this.btnVyberCertifikat.Click += new System.EventHandler(this.btnVyberCertifikat_Click);
            // 
            // txtUzivatel
            // 
            this.txtUzivatel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtUzivatel.Location = new System.Drawing.Point(82, 254);
            this.txtUzivatel.Name = "txtUzivatel";
            this.txtUzivatel.ReadOnly = true;
            this.txtUzivatel.Size = new System.Drawing.Size(300, 21);
            this.txtUzivatel.TabIndex = 17;
            this.txtUzivatel.TabStop = false;
            // 
            // lblUzivatel
            // 
            this.lblUzivatel.AutoSize = true;
            this.lblUzivatel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblUzivatel.ForeColor = System.Drawing.Color.FromArgb(0, 64, 160);
            this.lblUzivatel.Location = new System.Drawing.Point(10, 256);
            this.lblUzivatel.Name = "lblUzivatel";
            this.lblUzivatel.Size = new System.Drawing.Size(57, 15);
            this.lblUzivatel.TabIndex = 16;
            this.lblUzivatel.Text = "Uživatel:";
            // 
            // btnCiselnikPobocek
            // 
            this.btnCiselnikPobocek.Font = new System.Drawing.Font("Arial", 9F);
            this.btnCiselnikPobocek.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.btnCiselnikPobocek.Location = new System.Drawing.Point(286, 58);
            this.btnCiselnikPobocek.Margin = new System.Windows.Forms.Padding(2);
            this.btnCiselnikPobocek.Name = "btnCiselnikPobocek";
            this.btnCiselnikPobocek.Size = new System.Drawing.Size(96, 24);
            this.btnCiselnikPobocek.TabIndex = 5;
            this.btnCiselnikPobocek.Text = "Vyber &pobočku";
            this.btnCiselnikPobocek.UseVisualStyleBackColor = true;
            this.btnCiselnikPobocek.Click += new System.EventHandler(this.btnCiselnikPobocek_Click);
            // 
            // txtMail
            // 
            this.txtMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtMail.Location = new System.Drawing.Point(140, 122);
            this.txtMail.Name = "txtMail";
            this.txtMail.Size = new System.Drawing.Size(242, 21);
            this.txtMail.TabIndex = 10;
            this.txtMail.Enter += new System.EventHandler(this.txtMail_Enter);
            // 
            // lblMail1
            // 
            this.lblMail1.AutoSize = true;
            this.lblMail1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblMail1.Location = new System.Drawing.Point(10, 115);
            this.lblMail1.Name = "lblMail1";
            this.lblMail1.Size = new System.Drawing.Size(115, 15);
            this.lblMail1.TabIndex = 8;
            this.lblMail1.Text = "E-mail pro notifikaci";
            // 
            // txtPobockaCsszNaz
            // 
            this.txtPobockaCsszNaz.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtPobockaCsszNaz.Location = new System.Drawing.Point(140, 87);
            this.txtPobockaCsszNaz.Name = "txtPobockaCsszNaz";
            this.txtPobockaCsszNaz.ReadOnly = true;
            this.txtPobockaCsszNaz.Size = new System.Drawing.Size(201, 21);
            this.txtPobockaCsszNaz.TabIndex = 7;
            this.txtPobockaCsszNaz.TabStop = false;
            // 
            // lblOkresCssz
            // 
            this.lblOkresCssz.AutoSize = true;
            this.lblOkresCssz.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblOkresCssz.Location = new System.Drawing.Point(10, 89);
            this.lblOkresCssz.Name = "lblOkresCssz";
            this.lblOkresCssz.Size = new System.Drawing.Size(121, 15);
            this.lblOkresCssz.TabIndex = 6;
            this.lblOkresCssz.Text = "Okres - region ČSSZ:";
            // 
            // txtPobockaCsszKod
            // 
            this.txtPobockaCsszKod.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtPobockaCsszKod.Location = new System.Drawing.Point(140, 61);
            this.txtPobockaCsszKod.Mask = "999";
            this.txtPobockaCsszKod.Name = "txtPobockaCsszKod";
            this.txtPobockaCsszKod.PromptChar = ' ';
            this.txtPobockaCsszKod.Size = new System.Drawing.Size(80, 21);
            this.txtPobockaCsszKod.TabIndex = 4;
            this.txtPobockaCsszKod.Enter += new System.EventHandler(this.txtPobockaCsszKod_Enter);
            this.txtPobockaCsszKod.Validated += new System.EventHandler(this.txtPobockaCsszKod_Validated);
            // 
            // lblPobockaCssz
            // 
            this.lblPobockaCssz.AutoSize = true;
            this.lblPobockaCssz.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblPobockaCssz.Location = new System.Drawing.Point(10, 63);
            this.lblPobockaCssz.Name = "lblPobockaCssz";
            this.lblPobockaCssz.Size = new System.Drawing.Size(119, 15);
            this.lblPobockaCssz.TabIndex = 3;
            this.lblPobockaCssz.Text = "Číslo pobočky ČSSZ:";
            // 
            // txtIcpe
            // 
            this.txtIcpe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtIcpe.Location = new System.Drawing.Point(140, 35);
            this.txtIcpe.Name = "txtIcpe";
            this.txtIcpe.ReadOnly = true;
            this.txtIcpe.Size = new System.Drawing.Size(80, 21);
            this.txtIcpe.TabIndex = 2;
            this.txtIcpe.TabStop = false;
            // 
            // lblIcpe
            // 
            this.lblIcpe.AutoSize = true;
            this.lblIcpe.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblIcpe.ForeColor = System.Drawing.Color.FromArgb(0, 64, 160);
            this.lblIcpe.Location = new System.Drawing.Point(10, 37);
            this.lblIcpe.Name = "lblIcpe";
            this.lblIcpe.Size = new System.Drawing.Size(39, 15);
            this.lblIcpe.TabIndex = 1;
            this.lblIcpe.Text = "IČPE:";
            // 
            // lblNadpis
            // 
            this.lblNadpis.AutoSize = true;
            this.lblNadpis.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNadpis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblNadpis.ForeColor = System.Drawing.Color.FromArgb(0, 64, 160);
            this.lblNadpis.Location = new System.Drawing.Point(0, 0);
            this.lblNadpis.Name = "lblNadpis";
            this.lblNadpis.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblNadpis.Size = new System.Drawing.Size(161, 21);
            this.lblNadpis.TabIndex = 0;
            this.lblNadpis.Text = "Nastavení odesílání:";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnAboutApp);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(5, 485);
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(2);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(425, 35);
            this.pnlButtons.TabIndex = 0;
            // 
            // btnAboutApp
            // 
            this.btnAboutApp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnAboutApp.BackColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.btnAboutApp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnAboutApp.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.btnAboutApp.Location = new System.Drawing.Point(324, 6);
            this.btnAboutApp.Margin = new System.Windows.Forms.Padding(2);
            this.btnAboutApp.Name = "btnAboutApp";
            this.btnAboutApp.Size = new System.Drawing.Size(96, 24);
            this.btnAboutApp.TabIndex = 2;
            this.btnAboutApp.Text = "O pro&gramu";
            this.btnAboutApp.UseVisualStyleBackColor = true;
            this.btnAboutApp.Click += new System.EventHandler(this.btnAboutApp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.btnCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.btnCancel.Location = new System.Drawing.Point(223, 6);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(141, 197, 230);
            this.btnOK.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(20, 61, 90);
            this.btnOK.Location = new System.Drawing.Point(122, 6);
            this.btnOK.Margin = new System.Windows.Forms.Padding(2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 24);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // CtrConfig
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.roundCornerPanelFill);
            this.Name = "CtrConfig";
            this.Size = new System.Drawing.Size(435, 525);
            this.roundCornerPanelFill.ResumeLayout(false);
            this.pnlRoundValues.ResumeLayout(false);
            this.pnlValues.ResumeLayout(false);
            this.pnlValues.PerformLayout();
            this.pnlServerId.ResumeLayout(false);
            this.pnlServerId.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel roundCornerPanelFill;
        private System.Windows.Forms.Button btnAboutApp;
        private valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel pnlRoundValues;
        private System.Windows.Forms.Panel pnlValues;
        private System.Windows.Forms.Label lblNadpis;
        private System.Windows.Forms.TextBox txtIcpe;
        private System.Windows.Forms.Label lblIcpe;
        private System.Windows.Forms.Label lblPobockaCssz;
        private System.Windows.Forms.MaskedTextBox txtPobockaCsszKod;
        private System.Windows.Forms.TextBox txtMail;
        private System.Windows.Forms.Label lblMail1;
        private System.Windows.Forms.TextBox txtPobockaCsszNaz;
        private System.Windows.Forms.Label lblOkresCssz;
        private System.Windows.Forms.Button btnCiselnikPobocek;
        private System.Windows.Forms.TextBox txtUzivatel;
        private System.Windows.Forms.Label lblUzivatel;
        private System.Windows.Forms.Button btnVyberCertifikat;
        private System.Windows.Forms.Label lblCertifikat;
        private System.Windows.Forms.TextBox txtCertifikat;
        private System.Windows.Forms.Label lblMail2;
        private System.Windows.Forms.Panel pnlServerId;
        private System.Windows.Forms.Label lblServerId;
        private System.Windows.Forms.RadioButton rdbServerIdTestovaci2;
        private System.Windows.Forms.RadioButton rdbServerIdTestovaci1;
        private System.Windows.Forms.RadioButton rdbServerIdOstry2;
        private System.Windows.Forms.RadioButton rdbServerIdOstry1;
        private System.Windows.Forms.Label lblCislovatPnOd2;
        private System.Windows.Forms.Label lblCislovatPnOd1;
        private System.Windows.Forms.MaskedTextBox txtCislovatPnOd;
        private System.Windows.Forms.Label lblTextTiskDil2b;
        private System.Windows.Forms.TextBox txtTextTiskDil2b;
    }
}
