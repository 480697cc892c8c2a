using System.Windows.Forms;

namespace ECommunication.UI.VZP.Update
{
    partial class WizzardResponseControl
    {
        private global::System.ComponentModel.IContainer components;
        private OdesliZpravuResponseViewer responseViewer;
        private Button btnEnd;
        private Panel pnlButtons;
        private Panel pnlScroll;
        private Panel pnlKdavka;
        private Panel pnlFDavka;
        private Button btPrint;
        private Panel pnlTlacButton;
        private Panel pnlDokoncitButton;
        private ECommunication.UI.Html.WebBrowserCtrl webBrowserCtrl;
        private Label lblInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.responseViewer = new OdesliZpravuResponseViewer();
            this.btnEnd = new System.Windows.Forms.Button();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.pnlTlacButton = new System.Windows.Forms.Panel();
            this.webBrowserCtrl = new ECommunication.UI.Html.WebBrowserCtrl();
            this.btPrint = new System.Windows.Forms.Button();
            this.pnlDokoncitButton = new System.Windows.Forms.Panel();
            this.pnlScroll = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.pnlFDavka = new System.Windows.Forms.Panel();
            this.pnlKdavka = new System.Windows.Forms.Panel();
            this.pnlButtons.SuspendLayout();
            this.pnlTlacButton.SuspendLayout();
            this.pnlDokoncitButton.SuspendLayout();
            this.pnlScroll.SuspendLayout();
            this.pnlKdavka.SuspendLayout();
            this.SuspendLayout();
            // 
            // responseViewer
            // 
            this.responseViewer.AutoSize = true;
            this.responseViewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.responseViewer.Dock = System.Windows.Forms.DockStyle.Top;
            this.responseViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.responseViewer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.responseViewer.Location = new System.Drawing.Point(0, 0);
            this.responseViewer.Margin = new System.Windows.Forms.Padding(2);
            this.responseViewer.MinimumSize = new System.Drawing.Size(462, 117);
            this.responseViewer.Name = "responseViewer";
            this.responseViewer.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.responseViewer.Size = new System.Drawing.Size(656, 142);
            this.responseViewer.TabIndex = 0;
            // 
            // btnEnd
            // 
            this.btnEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnEnd.Location = new System.Drawing.Point(-1, 8);
            this.btnEnd.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.Size = new System.Drawing.Size(125, 27);
            this.btnEnd.TabIndex = 0;
            this.btnEnd.Text = "Do&končit";
            this.btnEnd.UseVisualStyleBackColor = true;
            this.btnEnd.Click += new System.EventHandler(this.btnEnd_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.pnlTlacButton);
            this.pnlButtons.Controls.Add(this.pnlDokoncitButton);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 386);
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(656, 37);
            this.pnlButtons.TabIndex = 0;
            // 
            // pnlTlacButton
            // 
            this.pnlTlacButton.Controls.Add(this.btPrint);
            this.pnlTlacButton.Controls.Add(this.webBrowserCtrl);
            this.pnlTlacButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlTlacButton.Location = new System.Drawing.Point(375, 0);
            this.pnlTlacButton.Name = "pnlTlacButton";
            this.pnlTlacButton.Size = new System.Drawing.Size(145, 37);
            this.pnlTlacButton.TabIndex = 5;
            // 
            // webBrowserCtrl
            // 
            this.webBrowserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowserCtrl.Location = new System.Drawing.Point(17, 16);
            this.webBrowserCtrl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.webBrowserCtrl.Name = "webBrowserCtrl";
            this.webBrowserCtrl.Size = new System.Drawing.Size(2, 4);
            this.webBrowserCtrl.TabIndex = 6;
            this.webBrowserCtrl.TabStop = false;
            // 
            // btPrint
            // 
            this.btPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btPrint.Location = new System.Drawing.Point(7, 8);
            this.btPrint.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btPrint.Name = "btPrint";
            this.btPrint.Size = new System.Drawing.Size(125, 27);
            this.btPrint.TabIndex = 3;
            this.btPrint.Text = "&Tisk";
            this.btPrint.UseVisualStyleBackColor = true;
            this.btPrint.Click += new System.EventHandler(this.btPrint_Click);
            // 
            // pnlDokoncitButton
            // 
            this.pnlDokoncitButton.Controls.Add(this.btnEnd);
            this.pnlDokoncitButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlDokoncitButton.Location = new System.Drawing.Point(520, 0);
            this.pnlDokoncitButton.Name = "pnlDokoncitButton";
            this.pnlDokoncitButton.Size = new System.Drawing.Size(136, 37);
            this.pnlDokoncitButton.TabIndex = 4;
            // 
            // pnlScroll
            // 
            this.pnlScroll.AutoScroll = true;
            this.pnlScroll.Controls.Add(this.lblInfo);
            this.pnlScroll.Controls.Add(this.pnlFDavka);
            this.pnlScroll.Controls.Add(this.pnlKdavka);
            this.pnlScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlScroll.Location = new System.Drawing.Point(0, 0);
            this.pnlScroll.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pnlScroll.Name = "pnlScroll";
            this.pnlScroll.Size = new System.Drawing.Size(656, 386);
            this.pnlScroll.TabIndex = 2;
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInfo.Location = new System.Drawing.Point(0, 157);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.lblInfo.Size = new System.Drawing.Size(656, 53);
            this.lblInfo.TabIndex = 3;
            this.lblInfo.Text = "Informace: Odpověď na tento požadavek Vám bude zaslána v podobě zprávy B2B kanále" +
    "m VZP, kterou si můžete vyzvednout v Seznamu zpráv.";
            // 
            // pnlFDavka
            // 
            this.pnlFDavka.AutoSize = true;
            this.pnlFDavka.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlFDavka.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFDavka.Location = new System.Drawing.Point(0, 157);
            this.pnlFDavka.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pnlFDavka.Name = "pnlFDavka";
            this.pnlFDavka.Size = new System.Drawing.Size(656, 0);
            this.pnlFDavka.TabIndex = 2;
            // 
            // pnlKdavka
            // 
            this.pnlKdavka.AutoSize = true;
            this.pnlKdavka.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlKdavka.Controls.Add(this.responseViewer);
            this.pnlKdavka.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlKdavka.Location = new System.Drawing.Point(0, 0);
            this.pnlKdavka.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pnlKdavka.Name = "pnlKdavka";
            this.pnlKdavka.Padding = new System.Windows.Forms.Padding(0, 0, 0, 15);
            this.pnlKdavka.Size = new System.Drawing.Size(656, 157);
            this.pnlKdavka.TabIndex = 1;
            // 
            // WizzardResponseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.pnlScroll);
            this.Controls.Add(this.pnlButtons);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Name = "WizzardResponseControl";
            this.Size = new System.Drawing.Size(656, 423);
            this.pnlButtons.ResumeLayout(false);
            this.pnlTlacButton.ResumeLayout(false);
            this.pnlDokoncitButton.ResumeLayout(false);
            this.pnlScroll.ResumeLayout(false);
            this.pnlScroll.PerformLayout();
            this.pnlKdavka.ResumeLayout(false);
            this.pnlKdavka.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
