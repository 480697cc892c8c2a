namespace ECommunication.UI
{
    partial class SendingKDavkaCtr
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
            this.pnlKDavka = new ECommunication.UI.RoundCornerPanel();
            this.tlp1 = new System.Windows.Forms.TableLayoutPanel();
            this.labTyp = new System.Windows.Forms.Label();
            this.labPopis = new System.Windows.Forms.Label();
            this.labChar = new System.Windows.Forms.Label();
            this.labCislo = new System.Windows.Forms.Label();
            this.labBody = new System.Windows.Forms.Label();
            this.labZum = new System.Windows.Forms.Label();
            this.pnlNoKDavka = new ECommunication.UI.RoundCornerPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlCaption = new System.Windows.Forms.Panel();
            this.labCaption = new System.Windows.Forms.Label();
            this.chbCaption = new System.Windows.Forms.CheckBox();
            this.pnlKDavka.SuspendLayout();
            this.tlp1.SuspendLayout();
            this.pnlNoKDavka.SuspendLayout();
            this.pnlCaption.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlKDavka
            // 
            this.pnlKDavka.AutoSize = true;
            this.pnlKDavka.BackColor = System.Drawing.Color.White;
            this.pnlKDavka.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlKDavka.Controls.Add(this.tlp1);
            this.pnlKDavka.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlKDavka.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pnlKDavka.Location = new System.Drawing.Point(3, 62);
            this.pnlKDavka.Name = "pnlKDavka";
            this.pnlKDavka.Padding = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.pnlKDavka.Size = new System.Drawing.Size(399, 52);
            this.pnlKDavka.TabIndex = 4;
            this.pnlKDavka.Visible = false;
            // 
            // tlp1
            // 
            this.tlp1.AutoSize = true;
            this.tlp1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlp1.ColumnCount = 6;
            this.tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlp1.Controls.Add(this.labTyp, 0, 0);
            this.tlp1.Controls.Add(this.labPopis, 1, 0);
            this.tlp1.Controls.Add(this.labChar, 2, 0);
            this.tlp1.Controls.Add(this.labCislo, 3, 0);
            this.tlp1.Controls.Add(this.labBody, 4, 0);
            this.tlp1.Controls.Add(this.labZum, 5, 0);
            this.tlp1.Location = new System.Drawing.Point(11, 11);
            this.tlp1.Name = "tlp1";
            this.tlp1.RowCount = 1;
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp1.Size = new System.Drawing.Size(311, 19);
            this.tlp1.TabIndex = 0;
            // 
            // labTyp
            // 
            this.labTyp.AutoSize = true;
            this.labTyp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(59)))), ((int)(((byte)(134)))));
            this.labTyp.Location = new System.Drawing.Point(3, 3);
            this.labTyp.Margin = new System.Windows.Forms.Padding(3);
            this.labTyp.Name = "labTyp";
            this.labTyp.Size = new System.Drawing.Size(66, 13);
            this.labTyp.TabIndex = 0;
            this.labTyp.Text = "Typ dávky";
            // 
            // labPopis
            // 
            this.labPopis.AutoSize = true;
            this.labPopis.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(59)))), ((int)(((byte)(134)))));
            this.labPopis.Location = new System.Drawing.Point(75, 3);
            this.labPopis.Margin = new System.Windows.Forms.Padding(3);
            this.labPopis.Name = "labPopis";
            this.labPopis.Size = new System.Drawing.Size(42, 13);
            this.labPopis.TabIndex = 0;
            this.labPopis.Text = "Popis ";
            // 
            // labChar
            // 
            this.labChar.AutoSize = true;
            this.labChar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(59)))), ((int)(((byte)(134)))));
            this.labChar.Location = new System.Drawing.Point(123, 3);
            this.labChar.Margin = new System.Windows.Forms.Padding(3);
            this.labChar.Name = "labChar";
            this.labChar.Size = new System.Drawing.Size(62, 13);
            this.labChar.TabIndex = 0;
            this.labChar.Text = "Charakter";
            // 
            // labCislo
            // 
            this.labCislo.AutoSize = true;
            this.labCislo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(59)))), ((int)(((byte)(134)))));
            this.labCislo.Location = new System.Drawing.Point(191, 3);
            this.labCislo.Margin = new System.Windows.Forms.Padding(3);
            this.labCislo.Name = "labCislo";
            this.labCislo.Size = new System.Drawing.Size(36, 13);
            this.labCislo.TabIndex = 0;
            this.labCislo.Text = "Číslo";
            // 
            // labBody
            // 
            this.labBody.AutoSize = true;
            this.labBody.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(59)))), ((int)(((byte)(134)))));
            this.labBody.Location = new System.Drawing.Point(233, 3);
            this.labBody.Margin = new System.Windows.Forms.Padding(3);
            this.labBody.Name = "labBody";
            this.labBody.Size = new System.Drawing.Size(35, 13);
            this.labBody.TabIndex = 0;
            this.labBody.Text = "Body";
            // 
            // labZum
            // 
            this.labZum.AutoSize = true;
            this.labZum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(59)))), ((int)(((byte)(134)))));
            this.labZum.Location = new System.Drawing.Point(274, 3);
            this.labZum.Margin = new System.Windows.Forms.Padding(3);
            this.labZum.Name = "labZum";
            this.labZum.Size = new System.Drawing.Size(34, 13);
            this.labZum.TabIndex = 0;
            this.labZum.Text = "ZUM";
            // 
            // pnlNoKDavka
            // 
            this.pnlNoKDavka.BackColor = System.Drawing.Color.White;
            this.pnlNoKDavka.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlNoKDavka.Controls.Add(this.label1);
            this.pnlNoKDavka.Controls.Add(this.tableLayoutPanel1);
            this.pnlNoKDavka.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNoKDavka.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pnlNoKDavka.Location = new System.Drawing.Point(3, 22);
            this.pnlNoKDavka.Name = "pnlNoKDavka";
            this.pnlNoKDavka.Padding = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.pnlNoKDavka.Size = new System.Drawing.Size(399, 40);
            this.pnlNoKDavka.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(10, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(379, 34);
            this.label1.TabIndex = 1;
            this.label1.Text = "Upozornění: Nedochází k odesílání souboru KDAVKA z důvodu uživatelského nastavení" +
    ".";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(0, 0);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pnlCaption
            // 
            this.pnlCaption.Controls.Add(this.labCaption);
            this.pnlCaption.Controls.Add(this.chbCaption);
            this.pnlCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCaption.Location = new System.Drawing.Point(3, 3);
            this.pnlCaption.Name = "pnlCaption";
            this.pnlCaption.Size = new System.Drawing.Size(399, 19);
            this.pnlCaption.TabIndex = 8;
            // 
            // labCaption
            // 
            this.labCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labCaption.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.labCaption.Location = new System.Drawing.Point(15, 0);
            this.labCaption.Name = "labCaption";
            this.labCaption.Size = new System.Drawing.Size(384, 19);
            this.labCaption.TabIndex = 0;
            this.labCaption.Text = "KDAVKA.XXX";
            this.labCaption.Click += new System.EventHandler(this.labCaption_Click);
            // 
            // chbCaption
            // 
            this.chbCaption.AutoSize = true;
            this.chbCaption.Dock = System.Windows.Forms.DockStyle.Left;
            this.chbCaption.Location = new System.Drawing.Point(0, 0);
            this.chbCaption.Name = "chbCaption";
            this.chbCaption.Size = new System.Drawing.Size(15, 19);
            this.chbCaption.TabIndex = 8;
            this.chbCaption.UseVisualStyleBackColor = true;
            this.chbCaption.CheckedChanged += new System.EventHandler(this.chbKDavka_CheckedChanged);
            // 
            // SendingKDavkaCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.pnlKDavka);
            this.Controls.Add(this.pnlNoKDavka);
            this.Controls.Add(this.pnlCaption);
            this.Name = "SendingKDavkaCtr";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(405, 117);
            this.pnlKDavka.ResumeLayout(false);
            this.pnlKDavka.PerformLayout();
            this.tlp1.ResumeLayout(false);
            this.tlp1.PerformLayout();
            this.pnlNoKDavka.ResumeLayout(false);
            this.pnlNoKDavka.PerformLayout();
            this.pnlCaption.ResumeLayout(false);
            this.pnlCaption.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RoundCornerPanel pnlKDavka;
        private System.Windows.Forms.TableLayoutPanel tlp1;
        private System.Windows.Forms.Label labTyp;
        private System.Windows.Forms.Label labPopis;
        private System.Windows.Forms.Label labChar;
        private System.Windows.Forms.Label labCislo;
        private System.Windows.Forms.Label labBody;
        private System.Windows.Forms.Label labZum;
        private RoundCornerPanel pnlNoKDavka;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlCaption;
        private System.Windows.Forms.Label labCaption;
        private System.Windows.Forms.CheckBox chbCaption;
    }
}
