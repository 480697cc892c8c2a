using ECommunication.EKontrol.AIS;
using System.Windows.Forms;

namespace ECommunication.UI.EKontrol.Comparison {
    partial class kapitaceAISCtrl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(kapitaceAISCtrl));
            this.kapitaceAISCmp = new kapitaceAISCmp();
            this.label1 = new Label();
            this.txtICZ = new TextBox();
            this.txtICP = new TextBox();
            this.label2 = new Label();
            this.txtNazevSZZ = new TextBox();
            this.label3 = new Label();
            this.txtKodZP = new TextBox();
            this.label4 = new Label();
            this.txtOdbornost = new TextBox();
            this.label5 = new Label();
            this.txtDatumReg = new TextBox();
            this.label6 = new Label();
            this.epErrors = new System.Windows.Forms.ErrorProvider(this.components);
            this.epWarnings = new System.Windows.Forms.ErrorProvider(this.components);
            this.epInfos = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.epErrors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.epWarnings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.epInfos)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "IČZ";
            // 
            // txtICZ
            // 
            this.txtICZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtICZ.BackColor = System.Drawing.SystemColors.Info;
            this.txtICZ.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.kapitaceAISCmp, "ICZ", true));
            this.txtICZ.Location = new System.Drawing.Point(71, 3);
            this.txtICZ.Name = "txtICZ";
            this.txtICZ.ReadOnly = true;
            this.txtICZ.Size = new System.Drawing.Size(262, 20);
            this.txtICZ.TabIndex = 1;
            this.txtICZ.TabStop = false;
            // 
            // txtICP
            // 
            this.txtICP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtICP.BackColor = System.Drawing.SystemColors.Info;
            this.txtICP.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.kapitaceAISCmp, "ICP", true));
            this.txtICP.Location = new System.Drawing.Point(71, 29);
            this.txtICP.Name = "txtICP";
            this.txtICP.ReadOnly = true;
            this.txtICP.Size = new System.Drawing.Size(262, 20);
            this.txtICP.TabIndex = 3;
            this.txtICP.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "IČP";
            // 
            // txtNazevSZZ
            // 
            this.txtNazevSZZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNazevSZZ.BackColor = System.Drawing.SystemColors.Info;
            this.txtNazevSZZ.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.kapitaceAISCmp, "nazevSZZ", true));
            this.txtNazevSZZ.Location = new System.Drawing.Point(71, 55);
            this.txtNazevSZZ.Name = "txtNazevSZZ";
            this.txtNazevSZZ.ReadOnly = true;
            this.txtNazevSZZ.Size = new System.Drawing.Size(262, 20);
            this.txtNazevSZZ.TabIndex = 5;
            this.txtNazevSZZ.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Název SZZ";
            // 
            // txtKodZP
            // 
            this.txtKodZP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKodZP.BackColor = System.Drawing.SystemColors.Info;
            this.txtKodZP.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.kapitaceAISCmp, "zdravotniPojistovna_kod", true));
            this.txtKodZP.Location = new System.Drawing.Point(71, 81);
            this.txtKodZP.Name = "txtKodZP";
            this.txtKodZP.ReadOnly = true;
            this.txtKodZP.Size = new System.Drawing.Size(262, 20);
            this.txtKodZP.TabIndex = 7;
            this.txtKodZP.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 84);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Kód ZP";
            // 
            // txtOdbornost
            // 
            this.txtOdbornost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOdbornost.BackColor = System.Drawing.SystemColors.Info;
            this.txtOdbornost.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.kapitaceAISCmp, "odbornost_kod", true));
            this.txtOdbornost.Location = new System.Drawing.Point(71, 107);
            this.txtOdbornost.Name = "txtOdbornost";
            this.txtOdbornost.ReadOnly = true;
            this.txtOdbornost.Size = new System.Drawing.Size(262, 20);
            this.txtOdbornost.TabIndex = 9;
            this.txtOdbornost.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 110);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Odbornost";
            // 
            // txtDatumReg
            // 
            this.txtDatumReg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDatumReg.BackColor = System.Drawing.SystemColors.Info;
            this.txtDatumReg.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.kapitaceAISCmp, "datumRegistrace", true));
            this.txtDatumReg.Location = new System.Drawing.Point(71, 133);
            this.txtDatumReg.Name = "txtDatumReg";
            this.txtDatumReg.ReadOnly = true;
            this.txtDatumReg.Size = new System.Drawing.Size(262, 20);
            this.txtDatumReg.TabIndex = 11;
            this.txtDatumReg.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 136);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Datum reg.";
            // 
            // epErrors
            // 
            this.epErrors.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.epErrors.ContainerControl = this;
            // 
            // epWarnings
            // 
            this.epWarnings.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.epWarnings.ContainerControl = this;
            this.epWarnings.Icon = ((System.Drawing.Icon)(resources.GetObject("epWarnings.Icon")));
            // 
            // epInfos
            // 
            this.epInfos.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.epInfos.ContainerControl = this;
            this.epInfos.Icon = ((System.Drawing.Icon)(resources.GetObject("epInfos.Icon")));
            // 
            // kapitaceAISCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.txtDatumReg);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtOdbornost);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtKodZP);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtNazevSZZ);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtICP);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtICZ);
            this.Controls.Add(this.label1);
            this.Name = "kapitaceAISCtrl";
            this.Size = new System.Drawing.Size(360, 162);
            ((System.ComponentModel.ISupportInitialize)(this.epErrors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.epWarnings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.epInfos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private kapitaceAISCmp kapitaceAISCmp;
        private Label label1;
        private TextBox txtICZ;
        private TextBox txtICP;
        private Label label2;
        private TextBox txtNazevSZZ;
        private Label label3;
        private TextBox txtKodZP;
        private Label label4;
        private TextBox txtOdbornost;
        private Label label5;
        private TextBox txtDatumReg;
        private Label label6;
        private ErrorProvider epErrors;
        private ErrorProvider epWarnings;
        private ErrorProvider epInfos;
    }
}
