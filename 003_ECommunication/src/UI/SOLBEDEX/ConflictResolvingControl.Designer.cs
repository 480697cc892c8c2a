using VALVIVEX.Tools.UI.Common;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI.SOLBEDEX
{
    partial class ConflictResolvingControl
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConflictResolvingControl));
            this.errorProvider = new ErrorProvider(this.components);
            this.tableLayoutPanel = new TableLayoutPanel();
            this.pnlProvider = new Panel();
            this.btnSelectOrgJednotka = new Button();
            this.lblContent = new Label();
            this.roundCornerPanel1 = new RoundCornerPanel();
            this.txtPlatcePSC = new TextBox();
            this.txtPlatceKodZP = new TextBox();
            this.lblPlatcePSC = new Label();
            this.lblPlatceKodZP = new Label();
            this.txtPlatceMesto = new TextBox();
            this.lblPlatceJmeno = new Label();
            this.txtPlatceUlice = new TextBox();
            this.lblPlatceUlice = new Label();
            this.txtPlatceJmeno = new TextBox();
            this.lblPlatceMesto = new Label();
            this.pnlSignature = new RoundCornerPanel();
            this.txtPoskytovatelICO = new TextBox();
            this.txtPoskytovatelICZ = new TextBox();
            this.lblPoskytovatelICO = new Label();
            this.lblPoskytovatelIcz = new Label();
            this.txtPoskytovatelEmail = new TextBox();
            this.lblPoskytovatelJmeno = new Label();
            this.lblPoskytovatelEmail = new Label();
            this.lblPoskytovatelZarizeni = new Label();
            this.txtPoskytovatelSpsym = new TextBox();
            this.lblPoskytovatelUcet = new Label();
            this.lblPoskytovatelSpsym = new Label();
            this.txtPoskytovatelJmeno = new TextBox();
            this.txtPoskytovatelUcet = new TextBox();
            this.txtPoskytovatelZarizeni = new TextBox();
            this.label1 = new Label();
            this.pnlDescription = new RoundCornerPanel();
            this.lblDescription = new AutoSizeLabel();
            this.roundCornerPanel2 = new RoundCornerPanel();
            this.labApendix = new AutoSizeLabel();
            this.chbResolveInvoiceConflictsAutomatically = new CheckBox();
            this.warningProvider = new ErrorProvider(this.components);
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.pnlProvider.SuspendLayout();
            this.roundCornerPanel1.SuspendLayout();
            this.pnlSignature.SuspendLayout();
            this.pnlDescription.SuspendLayout();
            this.roundCornerPanel2.SuspendLayout();
            ((ISupportInitialize)(this.warningProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = ECommunication.Properties.Resources.ErrorIcon;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel.Controls.Add(this.pnlProvider, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.roundCornerPanel1, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.pnlSignature, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel.Dock = DockStyle.Top;
            this.tableLayoutPanel.Location = new Point(2, 82);
            this.tableLayoutPanel.Margin = new Padding(2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.Size = new Size(758, 256);
            this.tableLayoutPanel.TabIndex = 1;
            // 
            // pnlProvider
            // 
            this.pnlProvider.AutoSize = true;
            this.pnlProvider.Controls.Add(this.btnSelectOrgJednotka);
            this.pnlProvider.Controls.Add(this.lblContent);
            this.pnlProvider.Dock = DockStyle.Top;
            this.pnlProvider.Location = new Point(0, 0);
            this.pnlProvider.Margin = new Padding(0);
            this.pnlProvider.Name = "pnlProvider";
            this.pnlProvider.Size = new Size(379, 37);
            this.pnlProvider.TabIndex = 0;
            // 
            // btnSelectOrgJednotka
            // 
            this.btnSelectOrgJednotka.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnSelectOrgJednotka.Location = new Point(129, 4);
            this.btnSelectOrgJednotka.Name = "btnSelectOrgJednotka";
            this.btnSelectOrgJednotka.Size = new Size(90, 30);
            this.btnSelectOrgJednotka.TabIndex = 1;
            this.btnSelectOrgJednotka.Text = "&Výběr...";
            this.btnSelectOrgJednotka.UseVisualStyleBackColor = true;
            this.btnSelectOrgJednotka.Click += new System.EventHandler(this.btnSelectOrgJednotka_Click);
            // 
            // lblContent
            // 
            this.lblContent.AutoSize = true;
            this.lblContent.Font = new Font("Arial", 10.2F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.lblContent.ForeColor = Color.FromArgb(0, 64, 160);
            this.lblContent.Location = new Point(0, 0);
            this.lblContent.Margin = new Padding(2, 0, 2, 0);
            this.lblContent.Name = "lblContent";
            this.lblContent.Padding = new Padding(10, 10, 0, 0);
            this.lblContent.Size = new Size(122, 29);
            this.lblContent.TabIndex = 0;
            this.lblContent.Text = "Poskytovatel:";
            // 
            // roundCornerPanel1
            // 
            this.roundCornerPanel1.BackColor = Color.White;
            this.roundCornerPanel1.BorderColor = Color.FromArgb(141, 197, 230);
            this.roundCornerPanel1.Controls.Add(this.txtPlatcePSC);
            this.roundCornerPanel1.Controls.Add(this.txtPlatceKodZP);
            this.roundCornerPanel1.Controls.Add(this.lblPlatcePSC);
            this.roundCornerPanel1.Controls.Add(this.lblPlatceKodZP);
            this.roundCornerPanel1.Controls.Add(this.txtPlatceMesto);
            this.roundCornerPanel1.Controls.Add(this.lblPlatceJmeno);
            this.roundCornerPanel1.Controls.Add(this.txtPlatceUlice);
            this.roundCornerPanel1.Controls.Add(this.lblPlatceUlice);
            this.roundCornerPanel1.Controls.Add(this.txtPlatceJmeno);
            this.roundCornerPanel1.Controls.Add(this.lblPlatceMesto);
            this.roundCornerPanel1.Dock = DockStyle.Top;
            this.roundCornerPanel1.Location = new Point(381, 39);
            this.roundCornerPanel1.Margin = new Padding(2, 2, 0, 2);
            this.roundCornerPanel1.Name = "roundCornerPanel1";
            this.roundCornerPanel1.Padding = new Padding(8);
            this.roundCornerPanel1.Size = new Size(377, 215);
            this.roundCornerPanel1.TabIndex = 3;
            // 
            // txtPlatcePSC
            // 
            this.txtPlatcePSC.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPlatcePSC.BackColor = Color.White;
            this.txtPlatcePSC.Location = new Point(86, 122);
            this.txtPlatcePSC.Margin = new Padding(2);
            this.txtPlatcePSC.Name = "txtPlatcePSC";
            this.txtPlatcePSC.ReadOnly = true;
            this.txtPlatcePSC.Size = new Size(256, 22);
            this.txtPlatcePSC.TabIndex = 9;
            this.txtPlatcePSC.TabStop = false;
            // 
            // txtPlatceKodZP
            // 
            this.txtPlatceKodZP.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPlatceKodZP.BackColor = Color.White;
            this.txtPlatceKodZP.Location = new Point(86, 11);
            this.txtPlatceKodZP.Margin = new Padding(2);
            this.txtPlatceKodZP.Name = "txtPlatceKodZP";
            this.txtPlatceKodZP.ReadOnly = true;
            this.txtPlatceKodZP.Size = new Size(256, 22);
            this.txtPlatceKodZP.TabIndex = 1;
            this.txtPlatceKodZP.TabStop = false;
            // 
            // lblPlatcePSC
            // 
            this.lblPlatcePSC.AutoSize = true;
            this.lblPlatcePSC.FlatStyle = FlatStyle.System;
            this.lblPlatcePSC.Location = new Point(12, 126);
            this.lblPlatcePSC.Margin = new Padding(2, 0, 2, 0);
            this.lblPlatcePSC.Name = "lblPlatcePSC";
            this.lblPlatcePSC.Size = new Size(35, 17);
            this.lblPlatcePSC.TabIndex = 8;
            this.lblPlatcePSC.Text = "PSČ";
            // 
            // lblPlatceKodZP
            // 
            this.lblPlatceKodZP.AutoSize = true;
            this.lblPlatceKodZP.FlatStyle = FlatStyle.System;
            this.lblPlatceKodZP.Location = new Point(12, 14);
            this.lblPlatceKodZP.Margin = new Padding(2, 0, 2, 0);
            this.lblPlatceKodZP.Name = "lblPlatceKodZP";
            this.lblPlatceKodZP.Size = new Size(55, 17);
            this.lblPlatceKodZP.TabIndex = 0;
            this.lblPlatceKodZP.Text = "Kód ZP";
            // 
            // txtPlatceMesto
            // 
            this.txtPlatceMesto.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPlatceMesto.BackColor = Color.White;
            this.txtPlatceMesto.Location = new Point(86, 95);
            this.txtPlatceMesto.Margin = new Padding(2);
            this.txtPlatceMesto.Name = "txtPlatceMesto";
            this.txtPlatceMesto.ReadOnly = true;
            this.txtPlatceMesto.Size = new Size(256, 22);
            this.txtPlatceMesto.TabIndex = 7;
            this.txtPlatceMesto.TabStop = false;
            // 
            // lblPlatceJmeno
            // 
            this.lblPlatceJmeno.AutoSize = true;
            this.lblPlatceJmeno.FlatStyle = FlatStyle.System;
            this.lblPlatceJmeno.Location = new Point(12, 42);
            this.lblPlatceJmeno.Margin = new Padding(2, 0, 2, 0);
            this.lblPlatceJmeno.Name = "lblPlatceJmeno";
            this.lblPlatceJmeno.Size = new Size(50, 17);
            this.lblPlatceJmeno.TabIndex = 2;
            this.lblPlatceJmeno.Text = "Jméno";
            // 
            // txtPlatceUlice
            // 
            this.txtPlatceUlice.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPlatceUlice.BackColor = Color.White;
            this.txtPlatceUlice.Location = new Point(86, 68);
            this.txtPlatceUlice.Margin = new Padding(2);
            this.txtPlatceUlice.Name = "txtPlatceUlice";
            this.txtPlatceUlice.ReadOnly = true;
            this.txtPlatceUlice.Size = new Size(256, 22);
            this.txtPlatceUlice.TabIndex = 5;
            this.txtPlatceUlice.TabStop = false;
            // 
            // lblPlatceUlice
            // 
            this.lblPlatceUlice.AutoSize = true;
            this.lblPlatceUlice.FlatStyle = FlatStyle.System;
            this.lblPlatceUlice.Location = new Point(12, 70);
            this.lblPlatceUlice.Margin = new Padding(2, 0, 2, 0);
            this.lblPlatceUlice.Name = "lblPlatceUlice";
            this.lblPlatceUlice.Size = new Size(39, 17);
            this.lblPlatceUlice.TabIndex = 4;
            this.lblPlatceUlice.Text = "Ulice";
            // 
            // txtPlatceJmeno
            // 
            this.txtPlatceJmeno.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPlatceJmeno.BackColor = Color.White;
            this.txtPlatceJmeno.Location = new Point(86, 39);
            this.txtPlatceJmeno.Margin = new Padding(2);
            this.txtPlatceJmeno.Name = "txtPlatceJmeno";
            this.txtPlatceJmeno.ReadOnly = true;
            this.txtPlatceJmeno.Size = new Size(256, 22);
            this.txtPlatceJmeno.TabIndex = 3;
            this.txtPlatceJmeno.TabStop = false;
            // 
            // lblPlatceMesto
            // 
            this.lblPlatceMesto.AutoSize = true;
            this.lblPlatceMesto.FlatStyle = FlatStyle.System;
            this.lblPlatceMesto.Location = new Point(12, 98);
            this.lblPlatceMesto.Margin = new Padding(2, 0, 2, 0);
            this.lblPlatceMesto.Name = "lblPlatceMesto";
            this.lblPlatceMesto.Size = new Size(46, 17);
            this.lblPlatceMesto.TabIndex = 6;
            this.lblPlatceMesto.Text = "Město";
            // 
            // pnlSignature
            // 
            this.pnlSignature.BackColor = Color.White;
            this.pnlSignature.BorderColor = Color.FromArgb(141, 197, 230);
            this.pnlSignature.Controls.Add(this.txtPoskytovatelICO);
            this.pnlSignature.Controls.Add(this.txtPoskytovatelICZ);
            this.pnlSignature.Controls.Add(this.lblPoskytovatelICO);
            this.pnlSignature.Controls.Add(this.lblPoskytovatelIcz);
            this.pnlSignature.Controls.Add(this.txtPoskytovatelEmail);
            this.pnlSignature.Controls.Add(this.lblPoskytovatelJmeno);
            this.pnlSignature.Controls.Add(this.lblPoskytovatelEmail);
            this.pnlSignature.Controls.Add(this.lblPoskytovatelZarizeni);
            this.pnlSignature.Controls.Add(this.txtPoskytovatelSpsym);
            this.pnlSignature.Controls.Add(this.lblPoskytovatelUcet);
            this.pnlSignature.Controls.Add(this.lblPoskytovatelSpsym);
            this.pnlSignature.Controls.Add(this.txtPoskytovatelJmeno);
            this.pnlSignature.Controls.Add(this.txtPoskytovatelUcet);
            this.pnlSignature.Controls.Add(this.txtPoskytovatelZarizeni);
            this.pnlSignature.Dock = DockStyle.Top;
            this.pnlSignature.Location = new Point(0, 39);
            this.pnlSignature.Margin = new Padding(0, 2, 2, 2);
            this.pnlSignature.Name = "pnlSignature";
            this.pnlSignature.Padding = new Padding(8);
            this.pnlSignature.Size = new Size(377, 215);
            this.pnlSignature.TabIndex = 1;
            // 
            // txtPoskytovatelICO
            // 
            this.txtPoskytovatelICO.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPoskytovatelICO.BackColor = Color.White;
            this.txtPoskytovatelICO.Location = new Point(84, 39);
            this.txtPoskytovatelICO.Margin = new Padding(2);
            this.txtPoskytovatelICO.Name = "txtPoskytovatelICO";
            this.txtPoskytovatelICO.ReadOnly = true;
            this.txtPoskytovatelICO.Size = new Size(259, 22);
            this.txtPoskytovatelICO.TabIndex = 3;
            this.txtPoskytovatelICO.TabStop = false;
            // 
            // txtPoskytovatelICZ
            // 
            this.txtPoskytovatelICZ.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPoskytovatelICZ.BackColor = Color.White;
            this.txtPoskytovatelICZ.Location = new Point(84, 11);
            this.txtPoskytovatelICZ.Margin = new Padding(2);
            this.txtPoskytovatelICZ.Name = "txtPoskytovatelICZ";
            this.txtPoskytovatelICZ.ReadOnly = true;
            this.txtPoskytovatelICZ.Size = new Size(259, 22);
            this.txtPoskytovatelICZ.TabIndex = 1;
            this.txtPoskytovatelICZ.TabStop = false;
            // 
            // lblPoskytovatelICO
            // 
            this.lblPoskytovatelICO.AutoSize = true;
            this.lblPoskytovatelICO.FlatStyle = FlatStyle.System;
            this.lblPoskytovatelICO.Location = new Point(10, 42);
            this.lblPoskytovatelICO.Margin = new Padding(2, 0, 2, 0);
            this.lblPoskytovatelICO.Name = "lblPoskytovatelICO";
            this.lblPoskytovatelICO.Size = new Size(31, 17);
            this.lblPoskytovatelICO.TabIndex = 2;
            this.lblPoskytovatelICO.Text = "IČO";
            // 
            // lblPoskytovatelIcz
            // 
            this.lblPoskytovatelIcz.AutoSize = true;
            this.lblPoskytovatelIcz.FlatStyle = FlatStyle.System;
            this.lblPoskytovatelIcz.Location = new Point(10, 14);
            this.lblPoskytovatelIcz.Margin = new Padding(2, 0, 2, 0);
            this.lblPoskytovatelIcz.Name = "lblPoskytovatelIcz";
            this.lblPoskytovatelIcz.Size = new Size(29, 17);
            this.lblPoskytovatelIcz.TabIndex = 0;
            this.lblPoskytovatelIcz.Text = "IČZ";
            // 
            // txtPoskytovatelEmail
            // 
            this.txtPoskytovatelEmail.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPoskytovatelEmail.BackColor = Color.White;
            this.txtPoskytovatelEmail.Location = new Point(84, 179);
            this.txtPoskytovatelEmail.Margin = new Padding(2);
            this.txtPoskytovatelEmail.Name = "txtPoskytovatelEmail";
            this.txtPoskytovatelEmail.ReadOnly = true;
            this.txtPoskytovatelEmail.Size = new Size(259, 22);
            this.txtPoskytovatelEmail.TabIndex = 13;
            this.txtPoskytovatelEmail.TabStop = false;
            // 
            // lblPoskytovatelJmeno
            // 
            this.lblPoskytovatelJmeno.AutoSize = true;
            this.lblPoskytovatelJmeno.FlatStyle = FlatStyle.System;
            this.lblPoskytovatelJmeno.Location = new Point(10, 70);
            this.lblPoskytovatelJmeno.Margin = new Padding(2, 0, 2, 0);
            this.lblPoskytovatelJmeno.Name = "lblPoskytovatelJmeno";
            this.lblPoskytovatelJmeno.Size = new Size(50, 17);
            this.lblPoskytovatelJmeno.TabIndex = 4;
            this.lblPoskytovatelJmeno.Text = "Jméno";
            // 
            // lblPoskytovatelEmail
            // 
            this.lblPoskytovatelEmail.AutoSize = true;
            this.lblPoskytovatelEmail.FlatStyle = FlatStyle.System;
            this.lblPoskytovatelEmail.Location = new Point(10, 182);
            this.lblPoskytovatelEmail.Margin = new Padding(2, 0, 2, 0);
            this.lblPoskytovatelEmail.Name = "lblPoskytovatelEmail";
            this.lblPoskytovatelEmail.Size = new Size(46, 17);
            this.lblPoskytovatelEmail.TabIndex = 12;
            this.lblPoskytovatelEmail.Text = "e-mail";
            // 
            // lblPoskytovatelZarizeni
            // 
            this.lblPoskytovatelZarizeni.AutoSize = true;
            this.lblPoskytovatelZarizeni.FlatStyle = FlatStyle.System;
            this.lblPoskytovatelZarizeni.Location = new Point(10, 98);
            this.lblPoskytovatelZarizeni.Margin = new Padding(2, 0, 2, 0);
            this.lblPoskytovatelZarizeni.Name = "lblPoskytovatelZarizeni";
            this.lblPoskytovatelZarizeni.Size = new Size(59, 17);
            this.lblPoskytovatelZarizeni.TabIndex = 6;
            this.lblPoskytovatelZarizeni.Text = "Zařízení";
            // 
            // txtPoskytovatelSpsym
            // 
            this.txtPoskytovatelSpsym.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPoskytovatelSpsym.BackColor = Color.White;
            this.txtPoskytovatelSpsym.Location = new Point(84, 151);
            this.txtPoskytovatelSpsym.Margin = new Padding(2);
            this.txtPoskytovatelSpsym.Name = "txtPoskytovatelSpsym";
            this.txtPoskytovatelSpsym.ReadOnly = true;
            this.txtPoskytovatelSpsym.Size = new Size(259, 22);
            this.txtPoskytovatelSpsym.TabIndex = 11;
            this.txtPoskytovatelSpsym.TabStop = false;
            // 
            // lblPoskytovatelUcet
            // 
            this.lblPoskytovatelUcet.AutoSize = true;
            this.lblPoskytovatelUcet.FlatStyle = FlatStyle.System;
            this.lblPoskytovatelUcet.Location = new Point(10, 126);
            this.lblPoskytovatelUcet.Margin = new Padding(2, 0, 2, 0);
            this.lblPoskytovatelUcet.Name = "lblPoskytovatelUcet";
            this.lblPoskytovatelUcet.Size = new Size(37, 17);
            this.lblPoskytovatelUcet.TabIndex = 8;
            this.lblPoskytovatelUcet.Text = "Účet";
            // 
            // lblPoskytovatelSpsym
            // 
            this.lblPoskytovatelSpsym.AutoSize = true;
            this.lblPoskytovatelSpsym.FlatStyle = FlatStyle.System;
            this.lblPoskytovatelSpsym.Location = new Point(10, 154);
            this.lblPoskytovatelSpsym.Margin = new Padding(2, 0, 2, 0);
            this.lblPoskytovatelSpsym.Name = "lblPoskytovatelSpsym";
            this.lblPoskytovatelSpsym.Size = new Size(50, 17);
            this.lblPoskytovatelSpsym.TabIndex = 10;
            this.lblPoskytovatelSpsym.Text = "Spsym";
            // 
            // txtPoskytovatelJmeno
            // 
            this.txtPoskytovatelJmeno.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPoskytovatelJmeno.BackColor = Color.White;
            this.txtPoskytovatelJmeno.Location = new Point(84, 68);
            this.txtPoskytovatelJmeno.Margin = new Padding(2);
            this.txtPoskytovatelJmeno.Name = "txtPoskytovatelJmeno";
            this.txtPoskytovatelJmeno.ReadOnly = true;
            this.txtPoskytovatelJmeno.Size = new Size(259, 22);
            this.txtPoskytovatelJmeno.TabIndex = 5;
            this.txtPoskytovatelJmeno.TabStop = false;
            // 
            // txtPoskytovatelUcet
            // 
            this.txtPoskytovatelUcet.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPoskytovatelUcet.BackColor = Color.White;
            this.txtPoskytovatelUcet.Location = new Point(84, 122);
            this.txtPoskytovatelUcet.Margin = new Padding(2);
            this.txtPoskytovatelUcet.Name = "txtPoskytovatelUcet";
            this.txtPoskytovatelUcet.ReadOnly = true;
            this.txtPoskytovatelUcet.Size = new Size(259, 22);
            this.txtPoskytovatelUcet.TabIndex = 9;
            this.txtPoskytovatelUcet.TabStop = false;
            // 
            // txtPoskytovatelZarizeni
            // 
            this.txtPoskytovatelZarizeni.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPoskytovatelZarizeni.BackColor = Color.White;
            this.txtPoskytovatelZarizeni.Location = new Point(84, 95);
            this.txtPoskytovatelZarizeni.Margin = new Padding(2);
            this.txtPoskytovatelZarizeni.Name = "txtPoskytovatelZarizeni";
            this.txtPoskytovatelZarizeni.ReadOnly = true;
            this.txtPoskytovatelZarizeni.Size = new Size(259, 22);
            this.txtPoskytovatelZarizeni.TabIndex = 7;
            this.txtPoskytovatelZarizeni.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Top;
            this.label1.Font = new Font("Arial", 10.2F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = Color.FromArgb(0, 64, 160);
            this.label1.Location = new Point(381, 0);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new Padding(10, 10, 0, 0);
            this.label1.Size = new Size(375, 29);
            this.label1.TabIndex = 2;
            this.label1.Text = "Plátce:";
            // 
            // pnlDescription
            // 
            this.pnlDescription.AutoSize = true;
            this.pnlDescription.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.pnlDescription.BackColor = Color.White;
            this.pnlDescription.BorderColor = Color.FromArgb(141, 197, 230);
            this.pnlDescription.Controls.Add(this.lblDescription);
            this.pnlDescription.Dock = DockStyle.Top;
            this.pnlDescription.Location = new Point(2, 2);
            this.pnlDescription.Margin = new Padding(2);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Padding = new Padding(10);
            this.pnlDescription.Size = new Size(758, 80);
            this.pnlDescription.TabIndex = 0;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.lblDescription.Dock = DockStyle.Top;
            this.lblDescription.Font = new Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lblDescription.Location = new Point(10, 10);
            this.lblDescription.Margin = new Padding(2, 0, 2, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(738, 60);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = ECommunication.Properties.Resources.SOLBEDEX_INVOICE_CONFLICTS_DESCRIPTION;
            // 
            // roundCornerPanel2
            // 
            this.roundCornerPanel2.AutoSize = true;
            this.roundCornerPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.roundCornerPanel2.BackColor = Color.White;
            this.roundCornerPanel2.BorderColor = Color.FromArgb(141, 197, 230);
            this.roundCornerPanel2.Controls.Add(this.labApendix);
            this.roundCornerPanel2.Dock = DockStyle.Top;
            this.roundCornerPanel2.Location = new Point(2, 338);
            this.roundCornerPanel2.Margin = new Padding(2);
            this.roundCornerPanel2.Name = "roundCornerPanel2";
            this.roundCornerPanel2.Padding = new Padding(10);
            this.roundCornerPanel2.Size = new Size(758, 40);
            this.roundCornerPanel2.TabIndex = 2;
            // 
            // labApendix
            // 
            this.labApendix.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labApendix.Dock = DockStyle.Top;
            this.labApendix.Font = new Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.labApendix.Location = new Point(10, 10);
            this.labApendix.Margin = new Padding(2, 0, 2, 0);
            this.labApendix.Name = "labApendix";
            this.labApendix.Size = new Size(738, 20);
            this.labApendix.TabIndex = 0;
            this.labApendix.Text = "Placeholder";
            // 
            // chbResolveInvoiceConflictsAutomatically
            // 
            this.chbResolveInvoiceConflictsAutomatically.Dock = DockStyle.Top;
            this.chbResolveInvoiceConflictsAutomatically.Location = new Point(2, 378);
            this.chbResolveInvoiceConflictsAutomatically.Margin = new Padding(4);
            this.chbResolveInvoiceConflictsAutomatically.Name = "chbResolveInvoiceConflictsAutomatically";
            this.chbResolveInvoiceConflictsAutomatically.Size = new Size(758, 42);
            this.chbResolveInvoiceConflictsAutomatically.TabIndex = 3;
            this.chbResolveInvoiceConflictsAutomatically.Text = "Příště automaticky upravit fakturační údaje podle údajů na portále";
            this.chbResolveInvoiceConflictsAutomatically.UseVisualStyleBackColor = true;
            // 
            // warningProvider
            // 
            this.warningProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.warningProvider.ContainerControl = this;
            this.warningProvider.Icon = SystemIcons.Warning;
            // 
            // ConflictResolvingControl
            // 
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = Color.FromArgb(237, 244, 255);
            this.Controls.Add(this.chbResolveInvoiceConflictsAutomatically);
            this.Controls.Add(this.roundCornerPanel2);
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.pnlDescription);
            this.Margin = new Padding(2);
            this.Name = "ConflictResolvingControl";
            this.Padding = new Padding(2);
            this.Size = new Size(762, 435);
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.pnlProvider.ResumeLayout(false);
            this.pnlProvider.PerformLayout();
            this.roundCornerPanel1.ResumeLayout(false);
            this.roundCornerPanel1.PerformLayout();
            this.pnlSignature.ResumeLayout(false);
            this.pnlSignature.PerformLayout();
            this.pnlDescription.ResumeLayout(false);
            this.roundCornerPanel2.ResumeLayout(false);
            ((ISupportInitialize)(this.warningProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TextBox txtPoskytovatelICO;
        private Label lblPoskytovatelICO;
        private TextBox txtPoskytovatelEmail;
        private Label lblPoskytovatelEmail;
        private TextBox txtPoskytovatelSpsym;
        private Label lblPoskytovatelSpsym;
        private TextBox txtPoskytovatelUcet;
        private TextBox txtPoskytovatelZarizeni;
        private TextBox txtPoskytovatelJmeno;
        private Label lblPoskytovatelUcet;
        private Label lblPoskytovatelZarizeni;
        private Label lblPoskytovatelJmeno;
        private TextBox txtPoskytovatelICZ;
        private Label lblPoskytovatelIcz;
        private TextBox txtPlatcePSC;
        private Label lblPlatcePSC;
        private TextBox txtPlatceMesto;
        private TextBox txtPlatceUlice;
        private TextBox txtPlatceJmeno;
        private Label lblPlatceMesto;
        private Label lblPlatceUlice;
        private Label lblPlatceJmeno;
        private TextBox txtPlatceKodZP;
        private Label lblPlatceKodZP;
        private ErrorProvider errorProvider;
        private RoundCornerPanel pnlDescription;
        private AutoSizeLabel lblDescription;
        private TableLayoutPanel tableLayoutPanel;
        private Label label1;
        private Label lblContent;
        private RoundCornerPanel pnlSignature;
        private RoundCornerPanel roundCornerPanel1;
        private RoundCornerPanel roundCornerPanel2;
        private AutoSizeLabel labApendix;
        private CheckBox chbResolveInvoiceConflictsAutomatically;
        private ErrorProvider warningProvider;
        private Panel pnlProvider;
        private Button btnSelectOrgJednotka;
    }
}
