using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI.EKontrol.Comparison
{
  partial class stavPojisteniCtrl : System.Windows.Forms.UserControl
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
      if (disposing && (this.components != null))
        this.components.Dispose();
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.ctrlAIS = new stavPojisteniAISCtrl();
      this.ctrlB2B = new stavPojisteniB2BCtrl();
      this.label2 = new Label();
      this.label1 = new Label();
      this.pnlMain = new RoundCornerPanel();
      this.panel1 = new Panel();
      this.txtCeleJmenoPojistence = new TextBox();
      this.label5 = new Label();
      this.txtKDatu = new TextBox();
      this.label4 = new Label();
      this.txtCisloPojistence = new TextBox();
      this.label3 = new Label();
      this.label6 = new Label();
      this.tableLayoutPanel1.SuspendLayout();
      this.pnlMain.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      this.tableLayoutPanel1.AutoSize = true;
      this.tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.InsetDouble;
      this.tableLayoutPanel1.ColumnCount = 2;
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
      this.tableLayoutPanel1.Controls.Add((Control) this.ctrlAIS, 0, 1);
      this.tableLayoutPanel1.Controls.Add((Control) this.ctrlB2B, 1, 1);
      this.tableLayoutPanel1.Controls.Add((Control) this.label2, 1, 0);
      this.tableLayoutPanel1.Controls.Add((Control) this.label1, 0, 0);
      this.tableLayoutPanel1.Dock = DockStyle.Top;
      this.tableLayoutPanel1.Location = new Point(5, 47);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
      this.tableLayoutPanel1.Size = new Size(790, 143);
      this.tableLayoutPanel1.TabIndex = 1;
      this.ctrlAIS.AutoSize = true;
      this.ctrlAIS.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.ctrlAIS.Dock = DockStyle.Top;
      this.ctrlAIS.Location = new Point(6, 35);
      this.ctrlAIS.Name = "ctrlAIS";
      this.ctrlAIS.Size = new Size(384, 102);
      this.ctrlAIS.TabIndex = 1;
      this.ctrlAIS.HyperlinkClicked += new EventHandler(this.ctrlAIS_HyperlinkClicked);
      this.ctrlB2B.AutoScroll = true;
      this.ctrlB2B.Dock = DockStyle.Fill;
      this.ctrlB2B.Location = new Point(399, 35);
      this.ctrlB2B.Name = "ctrlB2B";
      this.ctrlB2B.Size = new Size(385, 102);
      this.ctrlB2B.TabIndex = 3;
      this.label2.Dock = DockStyle.Top;
      this.label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 238);
      this.label2.Location = new Point(399, 3);
      this.label2.Name = "label2";
      this.label2.Padding = new Padding(3, 0, 0, 0);
      this.label2.Size = new Size(385, 26);
      this.label2.TabIndex = 2;
      this.label2.Text = "Data vrácená portálem VZP:";
      this.label2.TextAlign = ContentAlignment.MiddleLeft;
      this.label1.Dock = DockStyle.Top;
      this.label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 238);
      this.label1.Location = new Point(6, 3);
      this.label1.Name = "label1";
      this.label1.Padding = new Padding(3, 0, 0, 0);
      this.label1.Size = new Size(384, 26);
      this.label1.TabIndex = 0;
      this.label1.Text = "Data v programu:";
      this.label1.TextAlign = ContentAlignment.MiddleLeft;
      this.pnlMain.AutoSize = true;
      this.pnlMain.BackColor = Color.White;
      this.pnlMain.BorderColor = Color.FromArgb(141, 197, 230);
      this.pnlMain.Controls.Add((Control) this.tableLayoutPanel1);
      this.pnlMain.Controls.Add((Control) this.panel1);
      this.pnlMain.Dock = DockStyle.Top;
      this.pnlMain.Location = new Point(0, 29);
      this.pnlMain.Name = "pnlMain";
      this.pnlMain.Padding = new Padding(5);
      this.pnlMain.Size = new Size(800, 195);
      this.pnlMain.TabIndex = 1;
      this.panel1.Controls.Add((Control) this.txtCeleJmenoPojistence);
      this.panel1.Controls.Add((Control) this.label5);
      this.panel1.Controls.Add((Control) this.txtKDatu);
      this.panel1.Controls.Add((Control) this.label4);
      this.panel1.Controls.Add((Control) this.txtCisloPojistence);
      this.panel1.Controls.Add((Control) this.label3);
      this.panel1.Dock = DockStyle.Top;
      this.panel1.Location = new Point(5, 5);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(790, 42);
      this.panel1.TabIndex = 0;
      this.txtCeleJmenoPojistence.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.txtCeleJmenoPojistence.BackColor = SystemColors.Info;
      this.txtCeleJmenoPojistence.Location = new Point(515, 11);
      this.txtCeleJmenoPojistence.Name = "txtCeleJmenoPojistence";
      this.txtCeleJmenoPojistence.ReadOnly = true;
      this.txtCeleJmenoPojistence.Size = new Size(244, 20);
      this.txtCeleJmenoPojistence.TabIndex = 5;
      this.txtCeleJmenoPojistence.TabStop = false;
      this.label5.AutoSize = true;
      this.label5.Location = new Point(471, 14);
      this.label5.Name = "label5";
      this.label5.Size = new Size(38, 13);
      this.label5.TabIndex = 4;
      this.label5.Text = "Jméno";
      this.txtKDatu.BackColor = SystemColors.Info;
      this.txtKDatu.Location = new Point(317, 11);
      this.txtKDatu.Name = "txtKDatu";
      this.txtKDatu.ReadOnly = true;
      this.txtKDatu.Size = new Size(129, 20);
      this.txtKDatu.TabIndex = 3;
      this.txtKDatu.TabStop = false;
      this.label4.AutoSize = true;
      this.label4.Location = new Point(273, 14);
      this.label4.Name = "label4";
      this.label4.Size = new Size(38, 13);
      this.label4.TabIndex = 2;
      this.label4.Text = "K datu";
      this.txtCisloPojistence.BackColor = SystemColors.Info;
      this.txtCisloPojistence.Location = new Point(97, 11);
      this.txtCisloPojistence.Name = "txtCisloPojistence";
      this.txtCisloPojistence.ReadOnly = true;
      this.txtCisloPojistence.Size = new Size(157, 20);
      this.txtCisloPojistence.TabIndex = 1;
      this.txtCisloPojistence.TabStop = false;
      this.label3.AutoSize = true;
      this.label3.Location = new Point(9, 14);
      this.label3.Name = "label3";
      this.label3.Size = new Size(82, 13);
      this.label3.TabIndex = 0;
      this.label3.Text = "Číslo pojištěnce";
      this.label6.Dock = DockStyle.Top;
      this.label6.Font = new Font("Arial", 10.2f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, (byte) 238);
      this.label6.ForeColor = Color.FromArgb(0, 64, 160);
      this.label6.Location = new Point(0, 0);
      this.label6.Margin = new Padding(2, 0, 2, 0);
      this.label6.Name = "label6";
      this.label6.Padding = new Padding(8, 0, 0, 0);
      this.label6.Size = new Size(800, 29);
      this.label6.TabIndex = 0;
      this.label6.Text = "Porovnání informací o stavu pojištění pacienta";
      this.label6.TextAlign = ContentAlignment.BottomLeft;
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.BackColor = Color.FromArgb(237, 244, 255);
      this.Controls.Add((Control) this.pnlMain);
      this.Controls.Add((Control) this.label6);
      this.Name = nameof (stavPojisteniCtrl);
      this.Size = new Size(800, 230);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.pnlMain.ResumeLayout(false);
      this.pnlMain.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private TableLayoutPanel tableLayoutPanel1;
    private stavPojisteniAISCtrl ctrlAIS;
    private stavPojisteniB2BCtrl ctrlB2B;
    private Label label2;
    private Label label1;
    private RoundCornerPanel pnlMain;
    private Panel panel1;
    private Label label6;
    private TextBox txtKDatu;
    private Label label4;
    private TextBox txtCisloPojistence;
    private Label label3;
    private TextBox txtCeleJmenoPojistence;
    private Label label5;
  }
}
