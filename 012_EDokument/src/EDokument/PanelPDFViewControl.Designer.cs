namespace EDokument {
  partial class PanelPDFViewControl {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.roundCornerPanel1 = new EDokument.Tools.UI.Common.RoundCornerPanel();
      this.pdfViewControl = new PDFView.PDFViewControl();
      this.roundCornerPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // roundCornerPanel1
      // 
      this.roundCornerPanel1.AutoSize = true;
      this.roundCornerPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(197)))), ((int)(((byte)(230)))));
      this.roundCornerPanel1.Controls.Add(this.pdfViewControl);
      this.roundCornerPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.roundCornerPanel1.Location = new System.Drawing.Point(0, 0);
      this.roundCornerPanel1.Name = "roundCornerPanel1";
      this.roundCornerPanel1.Size = new System.Drawing.Size(342, 300);
      this.roundCornerPanel1.TabIndex = 0;
      // 
      // pdfViewControl
      // 
      this.pdfViewControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.pdfViewControl.BackColor = System.Drawing.SystemColors.Control;
      this.pdfViewControl.Location = new System.Drawing.Point(8, 8);
      this.pdfViewControl.Name = "pdfViewControl";
      this.pdfViewControl.Size = new System.Drawing.Size(326, 284);
      this.pdfViewControl.TabIndex = 0;
      this.pdfViewControl.ViewControl = PDFView.PDFViewControl.ControlView.All;
      this.pdfViewControl.ViewDefault = PDFView.PDFViewControl.DefaultView.FitWidth;
      // 
      // PanelPDFViewControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.roundCornerPanel1);
      this.Name = "PanelPDFViewControl";
      this.Size = new System.Drawing.Size(342, 300);
      this.roundCornerPanel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private EDokument.Tools.UI.Common.RoundCornerPanel roundCornerPanel1;
    public PDFView.PDFViewControl pdfViewControl;
  }
}
