namespace ECommunication.UI
{
    partial class KDavkaCtr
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
            this.labCaption = new System.Windows.Forms.Label();
            this.gb = new RoundCornerPanel();
            this.tlp1 = new System.Windows.Forms.TableLayoutPanel();
            this.labTyp = new System.Windows.Forms.Label();
            this.labPopis = new System.Windows.Forms.Label();
            this.labChar = new System.Windows.Forms.Label();
            this.labCislo = new System.Windows.Forms.Label();
            this.labBody = new System.Windows.Forms.Label();
            this.labZum = new System.Windows.Forms.Label();
            this.gb.SuspendLayout();
            this.tlp1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labCaption
            // 
            this.labCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.labCaption.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.labCaption.Location = new System.Drawing.Point(3, 3);
            this.labCaption.Margin = new System.Windows.Forms.Padding(5);
            this.labCaption.Name = "labCaption";
            this.labCaption.Size = new System.Drawing.Size(335, 16);
            this.labCaption.TabIndex = 3;
            this.labCaption.Text = "KDAVKA.XXX";
            // 
            // gb
            // 
            this.gb.AutoSize = true;
            this.gb.BackColor = System.Drawing.Color.White;
            this.gb.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.gb.Controls.Add(this.tlp1);
            this.gb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gb.Location = new System.Drawing.Point(3, 19);
            this.gb.Name = "gb";
            this.gb.Padding = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.gb.Size = new System.Drawing.Size(335, 40);
            this.gb.TabIndex = 0;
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
            // KDavkaCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.gb);
            this.Controls.Add(this.labCaption);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "KDavkaCtr";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(341, 62);
            this.gb.ResumeLayout(false);
            this.gb.PerformLayout();
            this.tlp1.ResumeLayout(false);
            this.tlp1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labCaption;
        private RoundCornerPanel gb;
        private System.Windows.Forms.TableLayoutPanel tlp1;
        private System.Windows.Forms.Label labTyp;
        private System.Windows.Forms.Label labPopis;
        private System.Windows.Forms.Label labCislo;
        private System.Windows.Forms.Label labBody;
        private System.Windows.Forms.Label labZum;
        private System.Windows.Forms.Label labChar;
    }
}
