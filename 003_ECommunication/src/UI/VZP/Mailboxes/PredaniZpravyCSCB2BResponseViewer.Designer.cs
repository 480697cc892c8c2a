using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI.VZP.Mailboxes
{
    partial class PredaniZpravyCSCB2BResponseViewer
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

        private void InitializeComponent()
        {
            this.lblCiselnik = new System.Windows.Forms.Label();
            this.dataGridView = new Grid();
            this.oznaceniCiselniku = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.verzeStruktury = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.verzeObsahu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.platnostOd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.expirace = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.popisStruktury = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.popisObsahu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.anotaceStruktury = new System.Windows.Forms.DataGridViewLinkColumn();
            this.anotaceObsahu = new System.Windows.Forms.DataGridViewLinkColumn();
            this.formatCiselniku = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kodovaStranka = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.data = new System.Windows.Forms.DataGridViewLinkColumn();
            this.srovnavaciProtokol = new System.Windows.Forms.DataGridViewLinkColumn();
            this.sloupec = new System.Windows.Forms.DataGridViewLinkColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCiselnik
            // 
            this.lblCiselnik.AutoSize = true;
            this.lblCiselnik.Location = new System.Drawing.Point(3, 4);
            this.lblCiselnik.Name = "lblCiselnik";
            this.lblCiselnik.Size = new System.Drawing.Size(50, 13);
            this.lblCiselnik.TabIndex = 0;
            this.lblCiselnik.Text = "Číselník:";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToOrderColumns = true;
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.oznaceniCiselniku,
            this.verzeStruktury,
            this.verzeObsahu,
            this.platnostOd,
            this.expirace,
            this.popisStruktury,
            this.popisObsahu,
            this.anotaceStruktury,
            this.anotaceObsahu,
            this.formatCiselniku,
            this.kodovaStranka,
            this.data,
            this.srovnavaciProtokol,
            this.sloupec});
            this.dataGridView.Location = new System.Drawing.Point(5, 20);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.Size = new System.Drawing.Size(390, 97);
            this.dataGridView.TabIndex = 3;
            this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
            this.dataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGridView_CellFormatting);
            // 
            // oznaceniCiselniku
            // 
            this.oznaceniCiselniku.DataPropertyName = "oznaceniCiselniku";
            this.oznaceniCiselniku.HeaderText = "Označení číselníku";
            this.oznaceniCiselniku.Name = "oznaceniCiselniku";
            this.oznaceniCiselniku.ReadOnly = true;
            this.oznaceniCiselniku.Width = 130;
            // 
            // verzeStruktury
            // 
            this.verzeStruktury.DataPropertyName = "verzeStruktury";
            this.verzeStruktury.HeaderText = "Verze struktury";
            this.verzeStruktury.Name = "verzeStruktury";
            this.verzeStruktury.ReadOnly = true;
            this.verzeStruktury.Width = 120;
            // 
            // verzeObsahu
            // 
            this.verzeObsahu.DataPropertyName = "verzeObsahu";
            this.verzeObsahu.HeaderText = "Verze obsahu";
            this.verzeObsahu.Name = "verzeObsahu";
            this.verzeObsahu.ReadOnly = true;
            // 
            // platnostOd
            // 
            this.platnostOd.DataPropertyName = "platnostOd";
            this.platnostOd.HeaderText = "Platnost od";
            this.platnostOd.Name = "platnostOd";
            this.platnostOd.ReadOnly = true;
            // 
            // expirace
            // 
            this.expirace.DataPropertyName = "expirace";
            this.expirace.HeaderText = "Expirace";
            this.expirace.Name = "expirace";
            this.expirace.ReadOnly = true;
            // 
            // popisStruktury
            // 
            this.popisStruktury.DataPropertyName = "popisStruktury";
            this.popisStruktury.HeaderText = "Popis struktury";
            this.popisStruktury.Name = "popisStruktury";
            this.popisStruktury.ReadOnly = true;
            this.popisStruktury.Width = 120;
            // 
            // popisObsahu
            // 
            this.popisObsahu.DataPropertyName = "popisObsahu";
            this.popisObsahu.HeaderText = "Popis obsahu";
            this.popisObsahu.Name = "popisObsahu";
            this.popisObsahu.ReadOnly = true;
            // 
            // anotaceStruktury
            // 
            this.anotaceStruktury.DataPropertyName = "anotaceStruktury";
            this.anotaceStruktury.HeaderText = "Anotace struktury";
            this.anotaceStruktury.Name = "anotaceStruktury";
            this.anotaceStruktury.ReadOnly = true;
            this.anotaceStruktury.Width = 130;
            // 
            // anotaceObsahu
            // 
            this.anotaceObsahu.DataPropertyName = "anotaceObsahu";
            this.anotaceObsahu.HeaderText = "Anotace obsahu";
            this.anotaceObsahu.Name = "anotaceObsahu";
            this.anotaceObsahu.ReadOnly = true;
            this.anotaceObsahu.Width = 130;
            // 
            // formatCiselniku
            // 
            this.formatCiselniku.DataPropertyName = "formatCiselniku";
            this.formatCiselniku.HeaderText = "Formát číselníku";
            this.formatCiselniku.Name = "formatCiselniku";
            this.formatCiselniku.ReadOnly = true;
            this.formatCiselniku.Width = 120;
            // 
            // kodovaStranka
            // 
            this.kodovaStranka.DataPropertyName = "kodovaStranka";
            this.kodovaStranka.HeaderText = "Kódová stránka";
            this.kodovaStranka.Name = "kodovaStranka";
            this.kodovaStranka.ReadOnly = true;
            this.kodovaStranka.Width = 110;
            // 
            // data
            // 
            this.data.DataPropertyName = "data";
            this.data.HeaderText = "Data";
            this.data.Name = "data";
            this.data.ReadOnly = true;
            // 
            // srovnavaciProtokol
            // 
            this.srovnavaciProtokol.DataPropertyName = "srovnavaciProtokol";
            this.srovnavaciProtokol.HeaderText = "Srovnávací protokol";
            this.srovnavaciProtokol.Name = "srovnavaciProtokol";
            this.srovnavaciProtokol.ReadOnly = true;
            this.srovnavaciProtokol.Width = 130;
            // 
            // sloupec
            // 
            this.sloupec.DataPropertyName = "sloupec";
            this.sloupec.HeaderText = "Sloupce";
            this.sloupec.Name = "sloupec";
            this.sloupec.ReadOnly = true;
            // 
            // PredaniZpravyCSCB2BResponseViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.lblCiselnik);
            this.MinimumSize = new System.Drawing.Size(240, 120);
            this.Name = "PredaniZpravyCSCB2BResponseViewer";
            this.Size = new System.Drawing.Size(400, 120);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblCiselnik;
        private Grid dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn oznaceniCiselniku;
        private System.Windows.Forms.DataGridViewTextBoxColumn verzeStruktury;
        private System.Windows.Forms.DataGridViewTextBoxColumn verzeObsahu;
        private System.Windows.Forms.DataGridViewTextBoxColumn platnostOd;
        private System.Windows.Forms.DataGridViewTextBoxColumn expirace;
        private System.Windows.Forms.DataGridViewTextBoxColumn popisStruktury;
        private System.Windows.Forms.DataGridViewTextBoxColumn popisObsahu;
        private System.Windows.Forms.DataGridViewLinkColumn anotaceStruktury;
        private System.Windows.Forms.DataGridViewLinkColumn anotaceObsahu;
        private System.Windows.Forms.DataGridViewTextBoxColumn formatCiselniku;
        private System.Windows.Forms.DataGridViewTextBoxColumn kodovaStranka;
        private System.Windows.Forms.DataGridViewLinkColumn data;
        private System.Windows.Forms.DataGridViewLinkColumn srovnavaciProtokol;
        private System.Windows.Forms.DataGridViewLinkColumn sloupec;
    }
}
