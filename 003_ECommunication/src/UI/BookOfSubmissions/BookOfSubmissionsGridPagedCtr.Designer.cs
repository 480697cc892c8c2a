namespace ECommunication.UI.BookOfSubmissions
{
  partial class BookOfSubmissionsGridPagedCtr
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
      this.components = new System.ComponentModel.Container();
      this.pnlScroll = new System.Windows.Forms.Panel();
      this.pagedGridScrollbarCtr = new ECommunication.UI.GridSupport.PagedGridScrollbarCtr();
      this.pnlVertScrollBottom = new System.Windows.Forms.Panel();
      this.pnlVertScrollTop = new System.Windows.Forms.Panel();
      this.vertScrollTimer = new System.Windows.Forms.Timer(this.components);
      this.pnlScroll.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlScroll
      // 
      this.pnlScroll.Controls.Add(this.pagedGridScrollbarCtr);
      this.pnlScroll.Controls.Add(this.pnlVertScrollBottom);
      this.pnlScroll.Controls.Add(this.pnlVertScrollTop);
      this.pnlScroll.Dock = System.Windows.Forms.DockStyle.Right;
      this.pnlScroll.Location = new System.Drawing.Point(555, 0);
      this.pnlScroll.Name = "pnlScroll";
      this.pnlScroll.Size = new System.Drawing.Size(20, 351);
      this.pnlScroll.TabIndex = 2;
      // 
      // pagedGridScrollbarCtr
      // 
      this.pagedGridScrollbarCtr.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pagedGridScrollbarCtr.Location = new System.Drawing.Point(0, 1);
      this.pagedGridScrollbarCtr.Name = "pagedGridScrollbarCtr";
      this.pagedGridScrollbarCtr.Size = new System.Drawing.Size(20, 333);
      this.pagedGridScrollbarCtr.TabIndex = 1;
      this.pagedGridScrollbarCtr.TabStop = false;
      this.pagedGridScrollbarCtr.ButtonClick += new System.EventHandler<ECommunication.UI.GridSupport.ScrollbarButtonEventArgs>(this.pagedGridScrollbarCtr_ButtonClick);
      // 
      // pnlVertScrollBottom
      // 
      this.pnlVertScrollBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnlVertScrollBottom.Location = new System.Drawing.Point(0, 334);
      this.pnlVertScrollBottom.Name = "pnlVertScrollBottom";
      this.pnlVertScrollBottom.Size = new System.Drawing.Size(20, 17);
      this.pnlVertScrollBottom.TabIndex = 2;
      // 
      // pnlVertScrollTop
      // 
      this.pnlVertScrollTop.BackColor = System.Drawing.SystemColors.ControlDark;
      this.pnlVertScrollTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlVertScrollTop.Location = new System.Drawing.Point(0, 0);
      this.pnlVertScrollTop.Name = "pnlVertScrollTop";
      this.pnlVertScrollTop.Size = new System.Drawing.Size(20, 1);
      this.pnlVertScrollTop.TabIndex = 0;
      // 
      // vertScrollTimer
      // 
      this.vertScrollTimer.Interval = 90;
      this.vertScrollTimer.Tick += new System.EventHandler(this.vertScrollTimer_Tick);
      // 
      // BookOfSubmissionsGridPagedCtr
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pnlScroll);
      this.Name = "BookOfSubmissionsGridPagedCtr";
      this.Controls.SetChildIndex(this.pnlScroll, 0);
      this.pnlScroll.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel pnlScroll;
    private ECommunication.UI.GridSupport.PagedGridScrollbarCtr pagedGridScrollbarCtr;
    private System.Windows.Forms.Panel pnlVertScrollBottom;
    private System.Windows.Forms.Panel pnlVertScrollTop;
    private System.Windows.Forms.Timer vertScrollTimer;

  }
}
