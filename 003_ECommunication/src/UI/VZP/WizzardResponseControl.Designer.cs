using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using ECommunication.UI.Html;

namespace ECommunication.UI.VZP
{
  internal partial class WizzardResponseControl
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button btnEnd;
    private OdesliZpravuResponseViewer responseViewerKDavka;
    private System.Windows.Forms.Panel pnlButtons;
    private System.Windows.Forms.Panel pnlScroll;
    private System.Windows.Forms.Panel pnlKdavka;
    private System.Windows.Forms.Panel pnlFDavka;
    private OdesliZpravuResponseViewer responseViewerFDavka;
    private System.Windows.Forms.Button btPrint;
    private System.Windows.Forms.Panel pnlTlacButton;
    private System.Windows.Forms.Panel pnlDokoncitButton;
    private ECommunication.UI.Html.WebBrowserCtrl webBrowserCtrl;
    private AutoSizeLabel lblInfo;
    private System.Windows.Forms.Panel pnlPrilohy;

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizzardResponseControl));
      this.responseViewerKDavka = new OdesliZpravuResponseViewer();
      this.btnEnd = new System.Windows.Forms.Button();
      this.pnlButtons = new System.Windows.Forms.Panel();
      this.pnlTlacButton = new System.Windows.Forms.Panel();
      this.btPrint = new System.Windows.Forms.Button();
      this.webBrowserCtrl = new ECommunication.UI.Html.WebBrowserCtrl();
      this.pnlDokoncitButton = new System.Windows.Forms.Panel();
      this.pnlScroll = new System.Windows.Forms.Panel();
      this.lblInfo = new AutoSizeLabel();
      this.pnlPrilohy = new System.Windows.Forms.Panel();
      this.pnlFDavka = new System.Windows.Forms.Panel();
      this.responseViewerFDavka = new OdesliZpravuResponseViewer();
      this.pnlKdavka = new System.Windows.Forms.Panel();
      this.pnlButtons.SuspendLayout();
      this.pnlTlacButton.SuspendLayout();
      this.pnlDokoncitButton.SuspendLayout();
      this.pnlScroll.SuspendLayout();
      this.pnlFDavka.SuspendLayout();
      this.pnlKdavka.SuspendLayout();
      this.SuspendLayout();
      // 
      // responseViewerKDavka
      // 
      this.responseViewerKDavka.AutoSize = true;
      this.responseViewerKDavka.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
      this.responseViewerKDavka.CaptionText = "Výsledek odeslání dávek:";
      this.responseViewerKDavka.Dock = System.Windows.Forms.DockStyle.Top;
      this.responseViewerKDavka.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.responseViewerKDavka.ForeColor = System.Drawing.SystemColors.ControlText;
      this.responseViewerKDavka.Location = new System.Drawing.Point(0, 0);
      this.responseViewerKDavka.Margin = new System.Windows.Forms.Padding(2);
      this.responseViewerKDavka.MinimumSize = new System.Drawing.Size(462, 117);
      this.responseViewerKDavka.Name = "responseViewerKDavka";
      this.responseViewerKDavka.Padding = new System.Windows.Forms.Padding(2);
      this.responseViewerKDavka.Size = new System.Drawing.Size(656, 142);
      this.responseViewerKDavka.TabIndex = 0;
      // 
      // btnEnd
      // 
      this.btnEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnEnd.Location = new System.Drawing.Point(-1, 8);
      this.btnEnd.Margin = new System.Windows.Forms.Padding(2);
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
      this.pnlButtons.Location = new System.Drawing.Point(0, 432);
      this.pnlButtons.Margin = new System.Windows.Forms.Padding(2);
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
      // btPrint
      // 
      this.btPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btPrint.Location = new System.Drawing.Point(7, 8);
      this.btPrint.Margin = new System.Windows.Forms.Padding(2);
      this.btPrint.Name = "btPrint";
      this.btPrint.Size = new System.Drawing.Size(125, 27);
      this.btPrint.TabIndex = 3;
      this.btPrint.Text = "&Tisk";
      this.btPrint.UseVisualStyleBackColor = true;
      this.btPrint.Click += new System.EventHandler(this.btPrint_Click);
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
      this.pnlScroll.Controls.Add(this.pnlPrilohy);
      this.pnlScroll.Controls.Add(this.pnlFDavka);
      this.pnlScroll.Controls.Add(this.pnlKdavka);
      this.pnlScroll.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlScroll.Location = new System.Drawing.Point(0, 0);
      this.pnlScroll.Margin = new System.Windows.Forms.Padding(2);
      this.pnlScroll.Name = "pnlScroll";
      this.pnlScroll.Size = new System.Drawing.Size(656, 432);
      this.pnlScroll.TabIndex = 2;
      // 
      // lblInfo
      // 
      this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblInfo.Location = new System.Drawing.Point(0, 348);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
      this.lblInfo.Size = new System.Drawing.Size(656, 62);
      this.lblInfo.TabIndex = 3;
      this.lblInfo.Text = resources.GetString("lblInfo.Text");
      this.lblInfo.Visible = false;
      // 
      // pnlPrilohy
      // 
      this.pnlPrilohy.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlPrilohy.Location = new System.Drawing.Point(0, 291);
      this.pnlPrilohy.Name = "pnlPrilohy";
      this.pnlPrilohy.Size = new System.Drawing.Size(656, 57);
      this.pnlPrilohy.TabIndex = 4;
      // 
      // pnlFDavka
      // 
      this.pnlFDavka.AutoSize = true;
      this.pnlFDavka.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.pnlFDavka.Controls.Add(this.responseViewerFDavka);
      this.pnlFDavka.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlFDavka.Location = new System.Drawing.Point(0, 149);
      this.pnlFDavka.Margin = new System.Windows.Forms.Padding(2);
      this.pnlFDavka.Name = "pnlFDavka";
      this.pnlFDavka.Size = new System.Drawing.Size(656, 142);
      this.pnlFDavka.TabIndex = 2;
      // 
      // responseViewerFDavka
      // 
      this.responseViewerFDavka.AutoSize = true;
      this.responseViewerFDavka.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
      this.responseViewerFDavka.CaptionText = "Výsledek odeslání faktury:";
      this.responseViewerFDavka.Dock = System.Windows.Forms.DockStyle.Top;
      this.responseViewerFDavka.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.responseViewerFDavka.ForeColor = System.Drawing.SystemColors.ControlText;
      this.responseViewerFDavka.Location = new System.Drawing.Point(0, 0);
      this.responseViewerFDavka.Margin = new System.Windows.Forms.Padding(2);
      this.responseViewerFDavka.MinimumSize = new System.Drawing.Size(462, 117);
      this.responseViewerFDavka.Name = "responseViewerFDavka";
      this.responseViewerFDavka.Padding = new System.Windows.Forms.Padding(2);
      this.responseViewerFDavka.Size = new System.Drawing.Size(656, 142);
      this.responseViewerFDavka.TabIndex = 0;
      // 
      // pnlKdavka
      // 
      this.pnlKdavka.AutoSize = true;
      this.pnlKdavka.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.pnlKdavka.Controls.Add(this.responseViewerKDavka);
      this.pnlKdavka.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlKdavka.Location = new System.Drawing.Point(0, 0);
      this.pnlKdavka.Margin = new System.Windows.Forms.Padding(2);
      this.pnlKdavka.Name = "pnlKdavka";
      this.pnlKdavka.Padding = new System.Windows.Forms.Padding(0, 0, 0, 7);
      this.pnlKdavka.Size = new System.Drawing.Size(656, 149);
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
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "WizzardResponseControl";
      this.Size = new System.Drawing.Size(656, 469);
      this.pnlButtons.ResumeLayout(false);
      this.pnlTlacButton.ResumeLayout(false);
      this.pnlDokoncitButton.ResumeLayout(false);
      this.pnlScroll.ResumeLayout(false);
      this.pnlScroll.PerformLayout();
      this.pnlFDavka.ResumeLayout(false);
      this.pnlFDavka.PerformLayout();
      this.pnlKdavka.ResumeLayout(false);
      this.pnlKdavka.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
