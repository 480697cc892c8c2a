namespace ECommunication.UI.VZP.Mailboxes
  {
  partial class MailboxMessageViewer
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
      this.errorResponseViewer = new ErrorResponseViewer();
      this.fzdResponseViewer = new FZDResponseViewer();
      this.fzoResponseViewer = new FZOResponseViewer();
      this.kdavkaResponseViewer = new KDavkaResponseViewer();
      this.nastaveniUctuResponseViewer = new NastaveniUctuResponseViewer();
      this.nastaveniUctu2ResponseViewer = new NastaveniUctu2ResponseViewer();
      this.predaniZpravyTlacB2BResponseViewer = new PredaniZpravyTlacB2BResponseViewer();
      this.predaniZpravyINFB2BResponseViewer = new PredaniZpravyINFB2BResponseViewer();
      this.validacniProtokolDavekZdravPeceB2BResponseViewer = new ValidacniProtokolDavekZdravPeceB2BResponseViewer();
      this.protokolDavekUzaverekZdravPeceB2BResponseViewer = new ProtokolDavekUzaverekZdravPeceB2BResponseViewer();
      this.predaniZpravyCSCB2BResponseViewer = new PredaniZpravyCSCB2BResponseViewer();
      this.SuspendLayout();
      // 
      // errorResponseViewer
      // 
      this.errorResponseViewer.AutoScroll = true;
      this.errorResponseViewer.Dock = System.Windows.Forms.DockStyle.Top;
      this.errorResponseViewer.Location = new System.Drawing.Point(0, 0);
      this.errorResponseViewer.MinimumSize = new System.Drawing.Size(245, 90);
      this.errorResponseViewer.Name = "errorResponseViewer";
      this.errorResponseViewer.Size = new System.Drawing.Size(522, 145);
      this.errorResponseViewer.TabIndex = 1;
      // 
      // fzdResponseViewer
      // 
      this.fzdResponseViewer.AutoScroll = true;
      this.fzdResponseViewer.Dock = System.Windows.Forms.DockStyle.Top;
      this.fzdResponseViewer.Location = new System.Drawing.Point(0, 145);
      this.fzdResponseViewer.MinimumSize = new System.Drawing.Size(250, 126);
      this.fzdResponseViewer.Name = "fzdResponseViewer";
      this.fzdResponseViewer.Size = new System.Drawing.Size(522, 175);
      this.fzdResponseViewer.TabIndex = 2;
      this.fzdResponseViewer.Visible = false;
      // 
      // fzoResponseViewer
      // 
      this.fzoResponseViewer.AutoScroll = true;
      this.fzoResponseViewer.Dock = System.Windows.Forms.DockStyle.Top;
      this.fzoResponseViewer.Location = new System.Drawing.Point(0, 320);
      this.fzoResponseViewer.MinimumSize = new System.Drawing.Size(250, 126);
      this.fzoResponseViewer.Name = "fzoResponseViewer";
      this.fzoResponseViewer.Size = new System.Drawing.Size(522, 175);
      this.fzoResponseViewer.TabIndex = 3;
      this.fzoResponseViewer.Visible = false;
      // 
      // kdavkaResponseViewer
      // 
      this.kdavkaResponseViewer.AutoScroll = true;
      this.kdavkaResponseViewer.Dock = System.Windows.Forms.DockStyle.Top;
      this.kdavkaResponseViewer.Location = new System.Drawing.Point(0, 495);
      this.kdavkaResponseViewer.MinimumSize = new System.Drawing.Size(250, 126);
      this.kdavkaResponseViewer.Name = "kdavkaResponseViewer";
      this.kdavkaResponseViewer.Size = new System.Drawing.Size(522, 175);
      this.kdavkaResponseViewer.TabIndex = 4;
      this.kdavkaResponseViewer.Visible = false;
      // 
      // nastaveniUctuResponseViewer
      // 
      this.nastaveniUctuResponseViewer.AutoScroll = true;
      this.nastaveniUctuResponseViewer.Dock = System.Windows.Forms.DockStyle.Top;
      this.nastaveniUctuResponseViewer.Location = new System.Drawing.Point(0, 820);
      this.nastaveniUctuResponseViewer.MinimumSize = new System.Drawing.Size(270, 120);
      this.nastaveniUctuResponseViewer.Name = "nastaveniUctuResponseViewer";
      this.nastaveniUctuResponseViewer.Size = new System.Drawing.Size(522, 150);
      this.nastaveniUctuResponseViewer.TabIndex = 5;
      this.nastaveniUctuResponseViewer.Visible = false;
      // 
      // nastaveniUctu2ResponseViewer
      // 
      this.nastaveniUctu2ResponseViewer.AutoScroll = true;
      this.nastaveniUctu2ResponseViewer.Dock = System.Windows.Forms.DockStyle.Top;
      this.nastaveniUctu2ResponseViewer.Location = new System.Drawing.Point(0, 670);
      this.nastaveniUctu2ResponseViewer.MinimumSize = new System.Drawing.Size(270, 120);
      this.nastaveniUctu2ResponseViewer.Name = "nastaveniUctu2ResponseViewer";
      this.nastaveniUctu2ResponseViewer.Size = new System.Drawing.Size(522, 150);
      this.nastaveniUctu2ResponseViewer.TabIndex = 5;
      this.nastaveniUctu2ResponseViewer.Visible = false;
      // 
      // predaniZpravyTlacB2BResponseViewer
      // 
      this.predaniZpravyTlacB2BResponseViewer.AutoScroll = true;
      this.predaniZpravyTlacB2BResponseViewer.Dock = System.Windows.Forms.DockStyle.Top;
      this.predaniZpravyTlacB2BResponseViewer.Location = new System.Drawing.Point(0, 970);
      this.predaniZpravyTlacB2BResponseViewer.MinimumSize = new System.Drawing.Size(240, 175);
      this.predaniZpravyTlacB2BResponseViewer.Name = "predaniZpravyTlacB2BResponseViewer";
      this.predaniZpravyTlacB2BResponseViewer.Size = new System.Drawing.Size(522, 175);
      this.predaniZpravyTlacB2BResponseViewer.TabIndex = 6;
      this.predaniZpravyTlacB2BResponseViewer.Visible = false;
      // 
      // predaniZpravyINFB2BResponseViewer
      // 
      this.predaniZpravyINFB2BResponseViewer.AutoScroll = true;
      this.predaniZpravyINFB2BResponseViewer.Dock = System.Windows.Forms.DockStyle.Top;
      this.predaniZpravyINFB2BResponseViewer.Location = new System.Drawing.Point(0, 1145);
      this.predaniZpravyINFB2BResponseViewer.MinimumSize = new System.Drawing.Size(240, 175);
      this.predaniZpravyINFB2BResponseViewer.Name = "predaniZpravyINFB2BResponseViewer";
      this.predaniZpravyINFB2BResponseViewer.Size = new System.Drawing.Size(522, 175);
      this.predaniZpravyINFB2BResponseViewer.TabIndex = 7;
      this.predaniZpravyINFB2BResponseViewer.Visible = false;
      // 
      // validacniProtokolDavekZdravPeceB2BResponseViewer
      // 
      this.validacniProtokolDavekZdravPeceB2BResponseViewer.AutoScroll = true;
      this.validacniProtokolDavekZdravPeceB2BResponseViewer.Dock = System.Windows.Forms.DockStyle.Top;
      this.validacniProtokolDavekZdravPeceB2BResponseViewer.Location = new System.Drawing.Point(0, 1320);
      this.validacniProtokolDavekZdravPeceB2BResponseViewer.MinimumSize = new System.Drawing.Size(240, 175);
      this.validacniProtokolDavekZdravPeceB2BResponseViewer.Name = "validacniProtokolDavekZdravPeceB2BResponseViewer";
      this.validacniProtokolDavekZdravPeceB2BResponseViewer.Size = new System.Drawing.Size(522, 226);
      this.validacniProtokolDavekZdravPeceB2BResponseViewer.TabIndex = 8;
      this.validacniProtokolDavekZdravPeceB2BResponseViewer.Visible = false;
      // 
      // protokolDavekUzaverekZdravPeceB2BResponseViewer
      // 
      this.protokolDavekUzaverekZdravPeceB2BResponseViewer.AutoScroll = true;
      this.protokolDavekUzaverekZdravPeceB2BResponseViewer.Dock = System.Windows.Forms.DockStyle.Top;
      this.protokolDavekUzaverekZdravPeceB2BResponseViewer.Location = new System.Drawing.Point(0, 1546);
      this.protokolDavekUzaverekZdravPeceB2BResponseViewer.MinimumSize = new System.Drawing.Size(240, 175);
      this.protokolDavekUzaverekZdravPeceB2BResponseViewer.Name = "protokolDavekUzaverekZdravPeceB2BResponseViewer";
      this.protokolDavekUzaverekZdravPeceB2BResponseViewer.Size = new System.Drawing.Size(522, 200);
      this.protokolDavekUzaverekZdravPeceB2BResponseViewer.TabIndex = 9;
      this.protokolDavekUzaverekZdravPeceB2BResponseViewer.Visible = false;
      // 
      // predaniZpravyCSCB2BResponseViewer
      // 
      this.predaniZpravyCSCB2BResponseViewer.AutoScroll = true;
      this.predaniZpravyCSCB2BResponseViewer.Dock = System.Windows.Forms.DockStyle.Top;
      this.predaniZpravyCSCB2BResponseViewer.Location = new System.Drawing.Point(0, 1746);
      this.predaniZpravyCSCB2BResponseViewer.MinimumSize = new System.Drawing.Size(240, 120);
      this.predaniZpravyCSCB2BResponseViewer.Name = "predaniZpravyCSCB2BResponseViewer";
      this.predaniZpravyCSCB2BResponseViewer.Size = new System.Drawing.Size(522, 150);
      this.predaniZpravyCSCB2BResponseViewer.TabIndex = 10;
      this.predaniZpravyCSCB2BResponseViewer.Visible = false;
      // 
      // MailboxMessageViewer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.FromArgb(237, 244, 255);
      this.Controls.Add(this.predaniZpravyCSCB2BResponseViewer);
      this.Controls.Add(this.protokolDavekUzaverekZdravPeceB2BResponseViewer);
      this.Controls.Add(this.validacniProtokolDavekZdravPeceB2BResponseViewer);
      this.Controls.Add(this.predaniZpravyINFB2BResponseViewer);
      this.Controls.Add(this.predaniZpravyTlacB2BResponseViewer);
      this.Controls.Add(this.nastaveniUctuResponseViewer);
      this.Controls.Add(this.nastaveniUctu2ResponseViewer);
      this.Controls.Add(this.kdavkaResponseViewer);
      this.Controls.Add(this.fzoResponseViewer);
      this.Controls.Add(this.fzdResponseViewer);
      this.Controls.Add(this.errorResponseViewer);
      this.Name = "MailboxMessageViewer";
      this.Size = new System.Drawing.Size(522, 1904);
      this.ResumeLayout(false);
      }

    #endregion

    private ErrorResponseViewer errorResponseViewer;
    private FZDResponseViewer fzdResponseViewer;
    private FZOResponseViewer fzoResponseViewer;
    private KDavkaResponseViewer kdavkaResponseViewer;
    private NastaveniUctuResponseViewer nastaveniUctuResponseViewer;
    private NastaveniUctu2ResponseViewer nastaveniUctu2ResponseViewer;
    private PredaniZpravyTlacB2BResponseViewer predaniZpravyTlacB2BResponseViewer;
    private PredaniZpravyINFB2BResponseViewer predaniZpravyINFB2BResponseViewer;
    private ValidacniProtokolDavekZdravPeceB2BResponseViewer validacniProtokolDavekZdravPeceB2BResponseViewer;
    private ProtokolDavekUzaverekZdravPeceB2BResponseViewer protokolDavekUzaverekZdravPeceB2BResponseViewer;
    private PredaniZpravyCSCB2BResponseViewer predaniZpravyCSCB2BResponseViewer;
    }
  }
