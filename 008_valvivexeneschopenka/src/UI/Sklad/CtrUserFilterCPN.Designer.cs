using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace valvivex.eneschopenka.UI.Sklad {
    partial class CtrUserFilterCPN : UserControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
			this.roundCornerPanelFill = new valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel();
			this.pnlRoundValues = new valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel();
			this.pnlValues = new System.Windows.Forms.Panel();
			this.rdbElektronicka = new System.Windows.Forms.RadioButton();
			this.rdbPapirova = new System.Windows.Forms.RadioButton();
			this.txtCisloPNepn2 = new System.Windows.Forms.TextBox();
			this.txtCisloPNepn1 = new System.Windows.Forms.TextBox();
			this.lblPomlcka = new System.Windows.Forms.Label();
			this.txtCisloPNcpn = new System.Windows.Forms.TextBox();
			this.lblNadpis = new System.Windows.Forms.Label();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnZavri = new System.Windows.Forms.Button();
			this.roundCornerPanelFill.SuspendLayout();
			this.pnlRoundValues.SuspendLayout();
			this.pnlValues.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// roundCornerPanelFill
			// 
			this.roundCornerPanelFill.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
			this.roundCornerPanelFill.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
			this.roundCornerPanelFill.Controls.Add(this.pnlRoundValues);
			this.roundCornerPanelFill.Controls.Add(this.pnlButtons);
			this.roundCornerPanelFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.roundCornerPanelFill.Location = new System.Drawing.Point(0, 0);
			this.roundCornerPanelFill.Name = "roundCornerPanelFill";
			this.roundCornerPanelFill.Padding = new System.Windows.Forms.Padding(5);
			this.roundCornerPanelFill.Size = new System.Drawing.Size(418, 147);
			this.roundCornerPanelFill.TabIndex = 7;
			// 
			// pnlRoundValues
			// 
			this.pnlRoundValues.BackColor = System.Drawing.Color.White;
			this.pnlRoundValues.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
			this.pnlRoundValues.Controls.Add(this.pnlValues);
			this.pnlRoundValues.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlRoundValues.Location = new System.Drawing.Point(5, 5);
			this.pnlRoundValues.Name = "pnlRoundValues";
			this.pnlRoundValues.Padding = new System.Windows.Forms.Padding(5);
			this.pnlRoundValues.Size = new System.Drawing.Size(305, 137);
			this.pnlRoundValues.TabIndex = 1;
			// 
			// pnlValues
			// 
			this.pnlValues.Controls.Add(this.rdbElektronicka);
			this.pnlValues.Controls.Add(this.rdbPapirova);
			this.pnlValues.Controls.Add(this.txtCisloPNepn2);
			this.pnlValues.Controls.Add(this.txtCisloPNepn1);
			this.pnlValues.Controls.Add(this.lblPomlcka);
			this.pnlValues.Controls.Add(this.txtCisloPNcpn);
			this.pnlValues.Controls.Add(this.lblNadpis);
			this.pnlValues.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlValues.Location = new System.Drawing.Point(5, 5);
			this.pnlValues.Name = "pnlValues";
			this.pnlValues.Size = new System.Drawing.Size(295, 127);
			this.pnlValues.TabIndex = 0;
			// 
			// rdbElektronicka
			// 
			this.rdbElektronicka.AutoSize = true;
			this.rdbElektronicka.Location = new System.Drawing.Point(8, 28);
			this.rdbElektronicka.Name = "rdbElektronicka";
			this.rdbElektronicka.Size = new System.Drawing.Size(105, 17);
			this.rdbElektronicka.TabIndex = 1;
			this.rdbElektronicka.TabStop = true;
			this.rdbElektronicka.Text = "Elektronická PN:";
			this.rdbElektronicka.UseVisualStyleBackColor = true;
			this.rdbElektronicka.CheckedChanged += new System.EventHandler(this.rdbElektronicka_CheckedChanged);
			// 
			// rdbPapirova
			// 
			this.rdbPapirova.AutoSize = true;
			this.rdbPapirova.Location = new System.Drawing.Point(8, 78);
			this.rdbPapirova.Name = "rdbPapirova";
			this.rdbPapirova.Size = new System.Drawing.Size(90, 17);
			this.rdbPapirova.TabIndex = 5;
			this.rdbPapirova.TabStop = true;
			this.rdbPapirova.Text = "Papírová PN:";
			this.rdbPapirova.UseVisualStyleBackColor = true;
			this.rdbPapirova.CheckedChanged += new System.EventHandler(this.rdbPapirova_CheckedChanged);
			// 
			// txtCisloPNepn2
			// 
			this.txtCisloPNepn2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.txtCisloPNepn2.Location = new System.Drawing.Point(121, 48);
			this.txtCisloPNepn2.MaxLength = 10;
			this.txtCisloPNepn2.Name = "txtCisloPNepn2";
			this.txtCisloPNepn2.Size = new System.Drawing.Size(88, 21);
			this.txtCisloPNepn2.TabIndex = 4;
			this.txtCisloPNepn2.Enter += new System.EventHandler(this.txtCisloPNepn2_Enter);
			// 
			// txtCisloPNepn1
			// 
			this.txtCisloPNepn1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.txtCisloPNepn1.Location = new System.Drawing.Point(29, 48);
			this.txtCisloPNepn1.MaxLength = 8;
			this.txtCisloPNepn1.Name = "txtCisloPNepn1";
			this.txtCisloPNepn1.Size = new System.Drawing.Size(74, 21);
			this.txtCisloPNepn1.TabIndex = 2;
			this.txtCisloPNepn1.Enter += new System.EventHandler(this.txtCisloPNepn1_Enter);
			// 
			// lblPomlcka
			// 
			this.lblPomlcka.AutoSize = true;
			this.lblPomlcka.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.lblPomlcka.Location = new System.Drawing.Point(106, 49);
			this.lblPomlcka.Name = "lblPomlcka";
			this.lblPomlcka.Size = new System.Drawing.Size(11, 15);
			this.lblPomlcka.TabIndex = 3;
			this.lblPomlcka.Text = "-";
			// 
			// txtCisloPNcpn
			// 
			this.txtCisloPNcpn.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtCisloPNcpn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.txtCisloPNcpn.Location = new System.Drawing.Point(29, 98);
			this.txtCisloPNcpn.MaxLength = 8;
			this.txtCisloPNcpn.Name = "txtCisloPNcpn";
			this.txtCisloPNcpn.Size = new System.Drawing.Size(74, 21);
			this.txtCisloPNcpn.TabIndex = 6;
			this.txtCisloPNcpn.Enter += new System.EventHandler(this.txtCisloPNcpn_Enter);
			// 
			// lblNadpis
			// 
			this.lblNadpis.AutoSize = true;
			this.lblNadpis.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblNadpis.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			this.lblNadpis.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(160)))));
			this.lblNadpis.Location = new System.Drawing.Point(0, 0);
			this.lblNadpis.Name = "lblNadpis";
			this.lblNadpis.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.lblNadpis.Size = new System.Drawing.Size(164, 21);
			this.lblNadpis.TabIndex = 0;
			this.lblNadpis.Text = "Číslo PN (stačí část):";
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnZavri);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlButtons.Location = new System.Drawing.Point(310, 5);
			this.pnlButtons.Margin = new System.Windows.Forms.Padding(2);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(103, 137);
			this.pnlButtons.TabIndex = 0;
			// 
			// btnZavri
			// 
			this.btnZavri.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
			this.btnZavri.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnZavri.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
			this.btnZavri.Location = new System.Drawing.Point(5, 4);
			this.btnZavri.Margin = new System.Windows.Forms.Padding(2);
			this.btnZavri.Name = "btnZavri";
			this.btnZavri.Size = new System.Drawing.Size(96, 24);
			this.btnZavri.TabIndex = 0;
			this.btnZavri.Text = "&Zavři";
			this.btnZavri.UseVisualStyleBackColor = true;
			// 
			// CtrUserFilterCPN
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.roundCornerPanelFill);
			this.Name = "CtrUserFilterCPN";
			this.Size = new System.Drawing.Size(418, 147);
			this.VisibleChanged += new System.EventHandler(this.CtrUserFilterCPN_VisibleChanged);
			this.roundCornerPanelFill.ResumeLayout(false);
			this.pnlRoundValues.ResumeLayout(false);
			this.pnlValues.ResumeLayout(false);
			this.pnlValues.PerformLayout();
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

        private Panel pnlButtons;
        private Button btnZavri;
        private Tools.UI.Common.RoundCornerPanel roundCornerPanelFill;
        #endregion

        private Tools.UI.Common.RoundCornerPanel pnlRoundValues;
        private Panel pnlValues;
        private Label lblNadpis;
        private TextBox txtCisloPNcpn;
        private Label lblPomlcka;
        private TextBox txtCisloPNepn1;
        private TextBox txtCisloPNepn2;
        private RadioButton rdbElektronicka;
        private RadioButton rdbPapirova;
    }
}
