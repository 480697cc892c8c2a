namespace ECommunication.UI.BookOfSubmissions
{
    partial class BookOfSubmissionsDetailFrm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlCancelButton = new System.Windows.Forms.Panel();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.webBrowserCtrl = new ECommunication.UI.Html.WebBrowserCtrl();
            this.pnlPodrobnosti = new ECommunication.UI.RoundCornerPanel();
            this.bookOfSubmissionsDetailHeaderCtr1 = new ECommunication.UI.BookOfSubmissions.BookOfSubmissionsDetailHeaderCtr();
            this.pnlActionButtons = new System.Windows.Forms.Panel();
            this.btStateToSent = new System.Windows.Forms.Button();
            this.btPrevzatie = new System.Windows.Forms.Button();
            this.btSpracovanie = new System.Windows.Forms.Button();
            this.btFDAVKA = new System.Windows.Forms.Button();
            this.btKDavka = new System.Windows.Forms.Button();
            this.bookOfSubmissionsRecordCmp1 = new ECommunication.UI.BookOfSubmissions.BookOfSubmissionsRecordCmp();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlButtom2 = new System.Windows.Forms.Panel();
            this.labPodrobnyPopis = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.certRegistrationRequestCtr1 = new ECommunication.UI.CertRegistrationRequestCtr();
            this.davkaCtr1 = new ECommunication.UI.BookOfSubmissions.DavkaCtr();
            this.pnlContainer.SuspendLayout();
            this.pnlCancelButton.SuspendLayout();
            this.pnlPodrobnosti.SuspendLayout();
            this.pnlActionButtons.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlButtom2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.pnlContainer.Controls.Add(this.panel2);
            this.pnlContainer.Controls.Add(this.panel1);
            this.pnlContainer.Controls.Add(this.pnlCancelButton);
            this.pnlContainer.Margin = new System.Windows.Forms.Padding(3);
            this.pnlContainer.Size = new System.Drawing.Size(856, 509);
            // 
            // pnlCancelButton
            // 
            this.pnlCancelButton.Controls.Add(this.btnPrint);
            this.pnlCancelButton.Controls.Add(this.btCancel);
            this.pnlCancelButton.Controls.Add(this.webBrowserCtrl);
            this.pnlCancelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCancelButton.Location = new System.Drawing.Point(0, 476);
            this.pnlCancelButton.Name = "pnlCancelButton";
            this.pnlCancelButton.Size = new System.Drawing.Size(856, 33);
            this.pnlCancelButton.TabIndex = 0;
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnPrint.Location = new System.Drawing.Point(651, 3);
            this.btnPrint.Margin = new System.Windows.Forms.Padding(2);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(95, 26);
            this.btnPrint.TabIndex = 1;
            this.btnPrint.Text = "&Tisk...";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btCancel.Location = new System.Drawing.Point(751, 3);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(95, 26);
            this.btCancel.TabIndex = 0;
            this.btCancel.Text = "&Konec";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // webBrowserCtrl
            // 
            this.webBrowserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowserCtrl.Location = new System.Drawing.Point(659, 13);
            this.webBrowserCtrl.Margin = new System.Windows.Forms.Padding(2);
            this.webBrowserCtrl.Name = "webBrowserCtrl";
            this.webBrowserCtrl.Size = new System.Drawing.Size(2, 4);
            this.webBrowserCtrl.TabIndex = 2;
            this.webBrowserCtrl.TabStop = false;
            // 
            // pnlPodrobnosti
            // 
            this.pnlPodrobnosti.BackColor = System.Drawing.Color.White;
            this.pnlPodrobnosti.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.pnlPodrobnosti.Controls.Add(this.bookOfSubmissionsDetailHeaderCtr1);
            this.pnlPodrobnosti.Controls.Add(this.pnlActionButtons);
            this.pnlPodrobnosti.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPodrobnosti.Location = new System.Drawing.Point(0, 0);
            this.pnlPodrobnosti.Name = "pnlPodrobnosti";
            this.pnlPodrobnosti.Padding = new System.Windows.Forms.Padding(8);
            this.pnlPodrobnosti.Size = new System.Drawing.Size(840, 170);
            this.pnlPodrobnosti.TabIndex = 0;
            // 
            // bookOfSubmissionsDetailHeaderCtr1
            // 
            this.bookOfSubmissionsDetailHeaderCtr1.AutoScroll = true;
            this.bookOfSubmissionsDetailHeaderCtr1.BackColor = System.Drawing.Color.White;
            this.bookOfSubmissionsDetailHeaderCtr1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bookOfSubmissionsDetailHeaderCtr1.Location = new System.Drawing.Point(8, 8);
            this.bookOfSubmissionsDetailHeaderCtr1.Name = "bookOfSubmissionsDetailHeaderCtr1";
            this.bookOfSubmissionsDetailHeaderCtr1.Size = new System.Drawing.Size(679, 154);
            this.bookOfSubmissionsDetailHeaderCtr1.TabIndex = 1;
            // 
            // pnlActionButtons
            // 
            this.pnlActionButtons.Controls.Add(this.btStateToSent);
            this.pnlActionButtons.Controls.Add(this.btPrevzatie);
            this.pnlActionButtons.Controls.Add(this.btSpracovanie);
            this.pnlActionButtons.Controls.Add(this.btFDAVKA);
            this.pnlActionButtons.Controls.Add(this.btKDavka);
            this.pnlActionButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlActionButtons.Location = new System.Drawing.Point(687, 8);
            this.pnlActionButtons.Name = "pnlActionButtons";
            this.pnlActionButtons.Padding = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.pnlActionButtons.Size = new System.Drawing.Size(145, 154);
            this.pnlActionButtons.TabIndex = 0;
            // 
            // btStateToSent
            // 
            this.btStateToSent.Dock = System.Windows.Forms.DockStyle.Top;
            this.btStateToSent.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.btStateToSent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btStateToSent.Location = new System.Drawing.Point(5, 107);
            this.btStateToSent.Name = "btStateToSent";
            this.btStateToSent.Size = new System.Drawing.Size(137, 26);
            this.btStateToSent.TabIndex = 4;
            this.btStateToSent.Text = "Stav na &Odesláno";
            this.btStateToSent.UseVisualStyleBackColor = true;
            this.btStateToSent.Click += new System.EventHandler(this.btStateToSent_Click);
            // 
            // btPrevzatie
            // 
            this.btPrevzatie.Dock = System.Windows.Forms.DockStyle.Top;
            this.btPrevzatie.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.btPrevzatie.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btPrevzatie.Location = new System.Drawing.Point(5, 81);
            this.btPrevzatie.Name = "btPrevzatie";
            this.btPrevzatie.Size = new System.Drawing.Size(137, 26);
            this.btPrevzatie.TabIndex = 3;
            this.btPrevzatie.Text = "Protokol &převzetí";
            this.btPrevzatie.UseVisualStyleBackColor = true;
            this.btPrevzatie.Click += new System.EventHandler(this.btPrevzatie_Click);
            // 
            // btSpracovanie
            // 
            this.btSpracovanie.Dock = System.Windows.Forms.DockStyle.Top;
            this.btSpracovanie.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.btSpracovanie.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btSpracovanie.Location = new System.Drawing.Point(5, 55);
            this.btSpracovanie.Name = "btSpracovanie";
            this.btSpracovanie.Size = new System.Drawing.Size(137, 26);
            this.btSpracovanie.TabIndex = 2;
            this.btSpracovanie.Text = "Protokol &zpracování";
            this.btSpracovanie.UseVisualStyleBackColor = true;
            this.btSpracovanie.Click += new System.EventHandler(this.btSpracovanie_Click);
            // 
            // btFDAVKA
            // 
            this.btFDAVKA.Dock = System.Windows.Forms.DockStyle.Top;
            this.btFDAVKA.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.btFDAVKA.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btFDAVKA.Location = new System.Drawing.Point(5, 29);
            this.btFDAVKA.Name = "btFDAVKA";
            this.btFDAVKA.Size = new System.Drawing.Size(137, 26);
            this.btFDAVKA.TabIndex = 1;
            this.btFDAVKA.Text = "&FDAVKA";
            this.btFDAVKA.UseVisualStyleBackColor = true;
            this.btFDAVKA.Click += new System.EventHandler(this.btFDAVKA_Click);
            // 
            // btKDavka
            // 
            this.btKDavka.Dock = System.Windows.Forms.DockStyle.Top;
            this.btKDavka.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.btKDavka.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(61)))), ((int)(((byte)(90)))));
            this.btKDavka.Location = new System.Drawing.Point(5, 3);
            this.btKDavka.Name = "btKDavka";
            this.btKDavka.Size = new System.Drawing.Size(137, 26);
            this.btKDavka.TabIndex = 0;
            this.btKDavka.Text = "K&DAVKA";
            this.btKDavka.UseVisualStyleBackColor = true;
            this.btKDavka.Click += new System.EventHandler(this.btKDavka_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.panel1.Controls.Add(this.pnlButtom2);
            this.panel1.Controls.Add(this.labPodrobnyPopis);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(8);
            this.panel1.Size = new System.Drawing.Size(856, 199);
            this.panel1.TabIndex = 1;
            // 
            // pnlButtom2
            // 
            this.pnlButtom2.Controls.Add(this.pnlPodrobnosti);
            this.pnlButtom2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtom2.Location = new System.Drawing.Point(8, 21);
            this.pnlButtom2.Name = "pnlButtom2";
            this.pnlButtom2.Size = new System.Drawing.Size(840, 170);
            this.pnlButtom2.TabIndex = 5;
            // 
            // labPodrobnyPopis
            // 
            this.labPodrobnyPopis.Dock = System.Windows.Forms.DockStyle.Top;
            this.labPodrobnyPopis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.labPodrobnyPopis.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
            this.labPodrobnyPopis.Location = new System.Drawing.Point(8, 8);
            this.labPodrobnyPopis.Name = "labPodrobnyPopis";
            this.labPodrobnyPopis.Size = new System.Drawing.Size(840, 13);
            this.labPodrobnyPopis.TabIndex = 0;
            this.labPodrobnyPopis.Text = "Podrobný popis podání:";
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.certRegistrationRequestCtr1);
            this.panel2.Controls.Add(this.davkaCtr1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 199);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(856, 277);
            this.panel2.TabIndex = 2;
            // 
            // certRegistrationRequestCtr1
            // 
            this.certRegistrationRequestCtr1.AutoSize = true;
            this.certRegistrationRequestCtr1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.certRegistrationRequestCtr1.Dock = System.Windows.Forms.DockStyle.Top;
            this.certRegistrationRequestCtr1.Location = new System.Drawing.Point(0, 214);
            this.certRegistrationRequestCtr1.Name = "certRegistrationRequestCtr1";
            this.certRegistrationRequestCtr1.Size = new System.Drawing.Size(839, 209);
            this.certRegistrationRequestCtr1.TabIndex = 1;
            this.certRegistrationRequestCtr1.TabStop = false;
            this.certRegistrationRequestCtr1.Visible = false;
            // 
            // davkaCtr1
            // 
            this.davkaCtr1.AutoSize = true;
            this.davkaCtr1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.davkaCtr1.Dock = System.Windows.Forms.DockStyle.Top;
            this.davkaCtr1.Location = new System.Drawing.Point(0, 0);
            this.davkaCtr1.Name = "davkaCtr1";
            this.davkaCtr1.Size = new System.Drawing.Size(839, 214);
            this.davkaCtr1.TabIndex = 0;
            this.davkaCtr1.TabStop = false;
            // 
            // BookOfSubmissionsDetailFrm
            // 
            this.AcceptButton = this.btCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(856, 509);
            this.Margin = new System.Windows.Forms.Padding(3);
            this.MinimumSize = new System.Drawing.Size(670, 580);
            this.Name = "BookOfSubmissionsDetailFrm";
            this.ShowInTaskbar = false;
            this.Text = "eDávky - detail podání";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DavkaEditorFrm_KeyDown);
            this.pnlContainer.ResumeLayout(false);
            this.pnlCancelButton.ResumeLayout(false);
            this.pnlPodrobnosti.ResumeLayout(false);
            this.pnlActionButtons.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlButtom2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlCancelButton;
        private System.Windows.Forms.Button btCancel;
        private RoundCornerPanel pnlPodrobnosti;
        private System.Windows.Forms.Button btPrevzatie;
        private System.Windows.Forms.Button btSpracovanie;
        private System.Windows.Forms.Button btFDAVKA;
        private System.Windows.Forms.Button btKDavka;
        private ECommunication.UI.BookOfSubmissions.BookOfSubmissionsRecordCmp bookOfSubmissionsRecordCmp1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labPodrobnyPopis;
        private System.Windows.Forms.Panel pnlButtom2;
        private UI.Html.WebBrowserCtrl webBrowserCtrl;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btStateToSent;
        private System.Windows.Forms.Panel pnlActionButtons;
        private BookOfSubmissionsDetailHeaderCtr bookOfSubmissionsDetailHeaderCtr1;
        private System.Windows.Forms.Panel panel2;
        private DavkaCtr davkaCtr1;
        private CertRegistrationRequestCtr certRegistrationRequestCtr1;


    }
}
