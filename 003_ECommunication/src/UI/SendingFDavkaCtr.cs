/*
 * Shows a billing batch as a table of rows inside a user control, with a caption checkbox that
 * switches between that table and a notice panel. SetFDavka stores the batch and builds Riadok
 * rows through GetRiadky and GetKapitacia. AddRow then places six labels per row in tlp1, below
 * the header row. OnFDavkaCheckedChanged keeps the checkbox, SendFDavkaChecked and panel
 * visibility in step, and both the checkbox handler and SetSendFDavkaChecked call it. The initial
 * SendFDavkaChecked value reaches the checkbox only after load, through a posted call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using VALVIVEX.Tools;
using ECommunication.HIFileObjects;
using ECommunication.Properties;

namespace ECommunication.UI
{
    class SendingFDavkaCtr : UserControl
    {
        private IContainer components;
        private RoundCornerPanel pnlFDavka;
        private TableLayoutPanel tlp1;
        private Label labTyp;
        private Label labCislo;
        private Label labObdobie;
        private Label labBody;
        private Label labZUM;
        private Label labCelkem;
        private RoundCornerPanel pnlNoFDavka;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Panel pnlCaption;
        private Label labCaption;
        private CheckBox chbCaption;

        public SendingFDavkaCtr()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Text is routed to the caption label, so setting Text changes the visible heading;
        /// SetFDavka fills it from the file name only while it is null or empty.
        /// </summary>
        [Category("Behavior"), Browsable(true)]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return labCaption.Text;
            }
            set
            {
                labCaption.Text = value;
            }
        }

        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        internal FDavka FDavka { get; private set; }

        /// <summary>
        /// Setting this property alone changes neither the checkbox nor the panels; AfterLoad
        /// copies it to the checkbox, and OnFDavkaCheckedChanged writes it back.
        /// </summary>
        [Category("Behavior"), Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool SendFDavkaChecked { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // BeginInvoke posts AfterLoad to the message queue, so it runs after the current load
            // handling has finished; the call is skipped in the designer.
            if (!UIHelper.IsDesignMode(this))
                this.BeginInvoke(new MethodInvoker(this.AfterLoad));
        }

        private void AfterLoad()
        {
            // CheckedChanged fires only when the value differs from the current one; when the
            // value stays false, the designed state (notice shown, table hidden) already matches.
            this.chbCaption.Checked = this.SendFDavkaChecked;
        }

        internal void SetFDavka(FDavka fdavka)
        {
            this.FDavka = fdavka;
            if (string.IsNullOrEmpty(this.Text))
                this.Text = fdavka.FullFileName;
            List<SendingFDavkaCtr.Riadok> riadky = GetRiadky(fdavka);
            // Row 0 holds the header labels, so the data rows need one extra row.
            this.tlp1.RowCount = riadky.Count + 1;
            foreach (SendingFDavkaCtr.Riadok riadok in riadky)
                this.AddRow(riadok);
        }

        /// <summary>
        /// Adds one table row of six labels. Summary rows are bold in every cell; other rows are
        /// regular, and their description is right-aligned.
        /// </summary>
        private void AddRow(SendingFDavkaCtr.Riadok riadok)
        {
            this.tlp1.RowStyles.Add(new RowStyle());
            Label label1 = new Label();
            label1.Text = riadok.Description;
            if (riadok.isSumar)
            {
                label1.Font = new Font(label1.Font, FontStyle.Bold);
            }
            else
            {
                label1.TextAlign = ContentAlignment.MiddleRight;
                label1.Font = new Font(label1.Font, FontStyle.Regular);
            }
            label1.AutoSize = true;
            label1.Margin = new Padding(3);
            // Index + 1 skips the header row; for example, Index 0 lands in table row 1.
            this.tlp1.Controls.Add(label1, 0, riadok.Index + 1);
            Label label2 = new Label();
            label2.Text = riadok.Order;
            if (riadok.isSumar)
                label2.Font = new Font(label2.Font, FontStyle.Bold);
            else
                label2.Font = new Font(label2.Font, FontStyle.Regular);
            label2.AutoSize = true;
            label2.Margin = new Padding(3);
            this.tlp1.Controls.Add(label2, 1, riadok.Index + 1);
            Label label3 = new Label();
            label3.Text = riadok.Period;
            if (riadok.isSumar)
                label3.Font = new Font(label3.Font, FontStyle.Bold);
            else
                label3.Font = new Font(label3.Font, FontStyle.Regular);
            label3.AutoSize = true;
            label3.Margin = new Padding(3);
            this.tlp1.Controls.Add(label3, 2, riadok.Index + 1);
            Label label4 = new Label();
            label4.Text = riadok.Body;
            if (riadok.isSumar)
                label4.Font = new Font(label4.Font, FontStyle.Bold);
            else
                label4.Font = new Font(label4.Font, FontStyle.Regular);
            label4.AutoSize = true;
            label4.Margin = new Padding(3);
            this.tlp1.Controls.Add(label4, 3, riadok.Index + 1);
            Label label5 = new Label();
            label5.Text = riadok.ZUM;
            if (riadok.isSumar)
                label5.Font = new Font(label5.Font, FontStyle.Bold);
            else
                label5.Font = new Font(label5.Font, FontStyle.Regular);
            label5.AutoSize = true;
            label5.Margin = new Padding(3);
            this.tlp1.Controls.Add(label5, 4, riadok.Index + 1);
            Label label6 = new Label();
            label6.Text = riadok.Price;
            if (riadok.isSumar)
                label6.Font = new Font(label6.Font, FontStyle.Bold);
            else
                label6.Font = new Font(label6.Font, FontStyle.Regular);
            label6.AutoSize = true;
            label6.Margin = new Padding(3);
            this.tlp1.Controls.Add(label6, 5, riadok.Index + 1);
        }

        /// <summary>
        /// Walks every bill request and, for each one, emits an optional capitation row, then one
        /// detail row per qualifying record (V requests only), then a summary row. row_index
        /// advances only when a row is added, so indexes stay consecutive across requests. For
        /// example, a first request with capitation and two detail records gives indexes 0, 1, 2
        /// and summary 3, and the next request starts at 4.
        /// </summary>
        private List<SendingFDavkaCtr.Riadok> GetRiadky(FDavka fdavka)
        {
            List<SendingFDavkaCtr.Riadok> riadkyk = new List<SendingFDavkaCtr.Riadok>();
            List<BillRequest> allBuillRequests = fdavka.GetAllBuillRequests();

            int row_index = 0;

            foreach (BillRequest billRequest in allBuillRequests)
            {
                SendingFDavkaCtr.Riadok kapitacia = this.GetKapitacia(row_index, billRequest);
                if (kapitacia != null) {
                    riadkyk.Add(kapitacia);
                    row_index++;
                }


                // Records whose DCIS trims to "0" are left out here; a record among them that also
                // has TYP "D" and DUHR "2" is shown by GetKapitacia instead.
                if (billRequest is BillRequest_V)
                {
                    foreach (HIRecord hiRecord1 in billRequest.Rows)
                    {
                        if (!(hiRecord1["DCIS"].Value.Trim() == "0"))
                        {
                            SendingFDavkaCtr.Riadok riadok = new SendingFDavkaCtr.Riadok();
                            riadok.Index = row_index;
                            riadok.Description = Resources.DAVKA;
                            riadok.Order = hiRecord1["DCIS"].Value.Trim();
                            riadok.Period = hiRecord1["DROK"].Value.Trim() + "/" + hiRecord1["DMES"].Value.Trim();
                            riadok.Body = hiRecord1["DBODY"].Value.Trim();
                            // DKC keeps its stored text with the dot swapped for a comma, so
                            // "125.50" becomes "125,50" without rounding.
                            riadok.ZUM = hiRecord1["DKC"].Value.Trim().Replace(".", ",");
                            decimal? totalPrice = hiRecord1.TotalPrice;
                            // Uses invariant formatting to two decimals and then a comma, so 12.5
                            // becomes "12,50"; a null TotalPrice leaves Price null, which shows as
                            // an empty label.
                            riadok.Price = totalPrice.HasValue ? totalPrice.GetValueOrDefault().ToString("0.00", CultureInfo.InvariantCulture).Replace(".", ",") : null;
                            riadok.isSumar = false;
                            riadkyk.Add(riadok);
                            ++row_index;
                        }
                    }
                }
                SendingFDavkaCtr.Riadok riadok1 = new SendingFDavkaCtr.Riadok();
                riadok1.Index = row_index;
                riadok1.Description = billRequest.Description;
                long? order = billRequest.Order;
                riadok1.Order = order.HasValue ? order.ToString() : string.Empty;
                riadok1.Period = billRequest.Period;
                // The order variable is reused for Body; a null Body prints as an empty string.
                order = billRequest.Body;
                riadok1.Body = order.ToString();
                decimal? zum = billRequest.ZUM;
                string zumText;
                if (!zum.HasValue)
                {
                    zumText = string.Empty;
                }
                else
                {
                    // For example, a ZUM of 3.456 formats as "3.46" and is shown as "3,46".
                    zumText = zum.Value.ToString("0.00", CultureInfo.InvariantCulture).Replace(".", ",");
                }
                riadok1.ZUM = zumText;
                riadok1.Price = billRequest.Price.ToString("0.00", CultureInfo.InvariantCulture).Replace(".", ",");

                // isSumar makes AddRow render all six cells of this row in bold.
                riadok1.isSumar = true;
                riadkyk.Add(riadok1);
                ++row_index;
            }
            return riadkyk;
        }

        /// <summary>
        /// Returns a capitation row, or null when there is none, in which case GetRiadky keeps the
        /// row index unchanged. V requests search their records, and more than one match throws,
        /// which aborts SetFDavka. Z requests use FinKapitace. Order, Body and ZUM stay null and
        /// display empty.
        /// </summary>
        private SendingFDavkaCtr.Riadok GetKapitacia(int startIndex, BillRequest billRequest)
        {
            if (billRequest is BillRequest_V)
            {
                // Only DCIS is trimmed before comparison; TYP and DUHR must match exactly.
                List<HIRecord> all = ((BillRequest_V)billRequest).Rows.FindAll(X => X["TYP"].Value == "D" && X["DCIS"].Value.Trim() == "0" && X["DUHR"].Value == "2");
                if (all.Count > 1)
                    throw new Exception("FDAVKA.D More then one D row with DCIS=0");
                if (all.Count == 1)
                    return new SendingFDavkaCtr.Riadok()
                    {
                        Index = startIndex,
                        Description = Resources.KAPITACE,
                        Period = all[0]["DROK"].Value.Trim() + "/" + all[0]["DMES"].Value.Trim(),
                        Price = all[0]["DKC"].Value.Trim().Replace(".", ","),
                        isSumar = false
                    };
            }
            else if (billRequest is BillRequest_Z)
            {
                decimal? finKapitace;
                if ((finKapitace = ((BillRequest_Z)billRequest).FinKapitace).HasValue)
                    return new SendingFDavkaCtr.Riadok()
                    {
                        Index = startIndex,
                        Description = Resources.KAPITACE,
                        Price = finKapitace.Value.ToString("0.00", CultureInfo.InvariantCulture).Replace(".", ","),
                        isSumar = false
                    };
            }
            return null;
        }

        public void SetCheckboxVisible(bool visible)
        {
            this.chbCaption.Visible = visible;
        }

        /// <summary>
        /// Calls OnFDavkaCheckedChanged directly because assigning the same Checked value raises no
        /// CheckedChanged, and the property and panels must still be synced.
        /// </summary>
        public void SetSendFDavkaChecked(bool send)
        {
            this.chbCaption.Checked = send;
            this.OnFDavkaCheckedChanged(send);
        }

        /// <summary>
        /// The only place the panels switch: checked shows the batch table, unchecked shows the
        /// notice.
        /// </summary>
        private void OnFDavkaCheckedChanged(bool check)
        {
            this.SendFDavkaChecked = check;
            this.pnlFDavka.Visible = check;
            this.pnlNoFDavka.Visible = !check;
        }

        private void chbFDavka_CheckedChanged(object sender, EventArgs e)
        {
            this.OnFDavkaCheckedChanged(this.chbCaption.Checked);
        }

        /// <summary>
        /// Clicking the caption toggles the checkbox only while it is visible, so hiding the
        /// checkbox locks the choice; the toggle raises CheckedChanged, which updates the panels.
        /// </summary>
        private void labCaption_Click(object sender, EventArgs e)
        {
            if (!this.chbCaption.Visible)
                return;
            this.chbCaption.Checked = this.chbCaption.Checked ? false : true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the caption strip, the notice panel and the batch table panel; the table starts
        /// hidden with only its header row. Docking is laid out in reverse order of addition, so
        /// pnlCaption, added last, takes the top first. pnlNoFDavka docks beneath it, and pnlFDavka
        /// fills the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlFDavka = new RoundCornerPanel();
            this.tlp1 = new TableLayoutPanel();
            this.labTyp = new Label();
            this.labCislo = new Label();
            this.labObdobie = new Label();
            this.labBody = new Label();
            this.labZUM = new Label();
            this.labCelkem = new Label();
            this.pnlNoFDavka = new RoundCornerPanel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label1 = new Label();
            this.pnlCaption = new Panel();
            this.labCaption = new Label();
            this.chbCaption = new CheckBox();
            this.pnlFDavka.SuspendLayout();
            this.tlp1.SuspendLayout();
            this.pnlNoFDavka.SuspendLayout();
            this.pnlCaption.SuspendLayout();
            this.SuspendLayout();
            this.pnlFDavka.AutoSize = true;
            this.pnlFDavka.BackColor = Color.White;
            this.pnlFDavka.BorderColor = Color.FromArgb(141, 197, 230);
            this.pnlFDavka.Controls.Add(this.tlp1);
            this.pnlFDavka.Dock = DockStyle.Fill;
            this.pnlFDavka.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)238);
            this.pnlFDavka.Location = new Point(3, 62);
            this.pnlFDavka.Name = "pnlFDavka";
            this.pnlFDavka.Padding = new Padding(10, 3, 10, 3);
            this.pnlFDavka.Size = new Size(398, 54);
            this.pnlFDavka.TabIndex = 3;
            this.pnlFDavka.Visible = false;
            this.tlp1.AutoSize = true;
            this.tlp1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlp1.ColumnCount = 6;
            this.tlp1.ColumnStyles.Add(new ColumnStyle());
            this.tlp1.ColumnStyles.Add(new ColumnStyle());
            this.tlp1.ColumnStyles.Add(new ColumnStyle());
            this.tlp1.ColumnStyles.Add(new ColumnStyle());
            this.tlp1.ColumnStyles.Add(new ColumnStyle());
            this.tlp1.ColumnStyles.Add(new ColumnStyle());
            this.tlp1.Controls.Add(this.labTyp, 0, 0);
            this.tlp1.Controls.Add(this.labCislo, 1, 0);
            this.tlp1.Controls.Add(this.labObdobie, 2, 0);
            this.tlp1.Controls.Add(this.labBody, 3, 0);
            this.tlp1.Controls.Add(this.labZUM, 4, 0);
            this.tlp1.Controls.Add(this.labCelkem, 5, 0);
            this.tlp1.Location = new Point(8, 8);
            this.tlp1.Name = "tlp1";
            this.tlp1.RowCount = 1;
            this.tlp1.RowStyles.Add(new RowStyle());
            this.tlp1.Size = new Size(310, 19);
            this.tlp1.TabIndex = 0;
            this.labTyp.AutoSize = true;
            this.labTyp.ForeColor = Color.FromArgb(9, 59, 134);
            this.labTyp.Location = new Point(3, 3);
            this.labTyp.Margin = new Padding(3);
            this.labTyp.Name = "labTyp";
            this.labTyp.Size = new Size(72, 13);
            this.labTyp.TabIndex = 0;
            this.labTyp.Text = "Typ žádosti";
            this.labCislo.AutoSize = true;
            this.labCislo.ForeColor = Color.FromArgb(9, 59, 134);
            this.labCislo.Location = new Point(81, 3);
            this.labCislo.Margin = new Padding(3);
            this.labCislo.Name = "labCislo";
            this.labCislo.Size = new Size(36, 13);
            this.labCislo.TabIndex = 0;
            this.labCislo.Text = "Číslo";
            this.labObdobie.AutoSize = true;
            this.labObdobie.ForeColor = Color.FromArgb(9, 59, 134);
            this.labObdobie.Location = new Point(123, 3);
            this.labObdobie.Margin = new Padding(3);
            this.labObdobie.Name = "labObdobie";
            this.labObdobie.Size = new Size(49, 13);
            this.labObdobie.TabIndex = 0;
            this.labObdobie.Text = "Období";
            this.labBody.AutoSize = true;
            this.labBody.ForeColor = Color.FromArgb(9, 59, 134);
            this.labBody.Location = new Point(178, 3);
            this.labBody.Margin = new Padding(3);
            this.labBody.Name = "labBody";
            this.labBody.Size = new Size(35, 13);
            this.labBody.TabIndex = 0;
            this.labBody.Text = "Body";
            this.labZUM.AutoSize = true;
            this.labZUM.ForeColor = Color.FromArgb(9, 59, 134);
            this.labZUM.Location = new Point(219, 3);
            this.labZUM.Margin = new Padding(3);
            this.labZUM.Name = "labZUM";
            this.labZUM.Size = new Size(34, 13);
            this.labZUM.TabIndex = 0;
            this.labZUM.Text = "ZUM";
            this.labCelkem.AutoSize = true;
            this.labCelkem.ForeColor = Color.FromArgb(9, 59, 134);
            this.labCelkem.Location = new Point(259, 3);
            this.labCelkem.Margin = new Padding(3);
            this.labCelkem.Name = "labCelkem";
            this.labCelkem.Size = new Size(48, 13);
            this.labCelkem.TabIndex = 0;
            this.labCelkem.Text = "Celkem";
            this.pnlNoFDavka.BackColor = Color.White;
            this.pnlNoFDavka.BorderColor = Color.FromArgb(141, 197, 230);
            this.pnlNoFDavka.Controls.Add(this.tableLayoutPanel1);
            this.pnlNoFDavka.Controls.Add(this.label1);
            this.pnlNoFDavka.Dock = DockStyle.Top;
            this.pnlNoFDavka.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)238);
            this.pnlNoFDavka.Location = new Point(3, 22);
            this.pnlNoFDavka.Name = "pnlNoFDavka";
            this.pnlNoFDavka.Padding = new Padding(10, 3, 10, 3);
            this.pnlNoFDavka.Size = new Size(398, 40);
            this.pnlNoFDavka.TabIndex = 5;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Location = new Point(8, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(0, 0);
            this.tableLayoutPanel1.TabIndex = 0;
            this.label1.AutoEllipsis = true;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new Point(10, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(378, 34);
            this.label1.TabIndex = 1;
            this.label1.Text = "Upozornění: Nedochází k odesílání souboru FDAVKA z důvodu uživatelského nastavení.";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.pnlCaption.Controls.Add(this.labCaption);
            this.pnlCaption.Controls.Add(this.chbCaption);
            this.pnlCaption.Dock = DockStyle.Top;
            this.pnlCaption.Location = new Point(3, 3);
            this.pnlCaption.Name = "pnlCaption";
            this.pnlCaption.Size = new Size(398, 19);
            this.pnlCaption.TabIndex = 9;
            this.labCaption.Dock = DockStyle.Fill;
            this.labCaption.Font = new Font("Arial", 10f, FontStyle.Bold);
            this.labCaption.ForeColor = Color.FromArgb(141, 197, 230);
            this.labCaption.Location = new Point(15, 0);
            this.labCaption.Name = "labCaption";
            this.labCaption.Size = new Size(383, 19);
            this.labCaption.TabIndex = 0;
            this.labCaption.Text = "FDAVKA.XXX";
            this.labCaption.Click += new EventHandler(this.labCaption_Click);
            this.chbCaption.AutoSize = true;
            this.chbCaption.Dock = DockStyle.Left;
            this.chbCaption.Location = new Point(0, 0);
            this.chbCaption.Name = "chbCaption";
            this.chbCaption.Size = new Size(15, 19);
            this.chbCaption.TabIndex = 8;
            this.chbCaption.UseVisualStyleBackColor = true;
            this.chbCaption.CheckedChanged += new EventHandler(this.chbFDavka_CheckedChanged);
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = Color.FromArgb(237, 244, 255);
            this.Controls.Add(this.pnlFDavka);
            this.Controls.Add(this.pnlNoFDavka);
            this.Controls.Add(this.pnlCaption);
            this.Name = "SendingFDavkaCtr";
            this.Padding = new Padding(3);
            this.Size = new Size(404, 119);
            this.pnlFDavka.ResumeLayout(false);
            this.pnlFDavka.PerformLayout();
            this.tlp1.ResumeLayout(false);
            this.tlp1.PerformLayout();
            this.pnlNoFDavka.ResumeLayout(false);
            this.pnlNoFDavka.PerformLayout();
            this.pnlCaption.ResumeLayout(false);
            this.pnlCaption.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// One display row: Index is the zero-based data row, and every value is preformatted text,
        /// where null shows as an empty label.
        /// </summary>
        private class Riadok
        {
            public int Index { get; set; }

            public string Description { get; set; }

            public string Order { get; set; }

            public string Period { get; set; }

            public string Body { get; set; }

            public string ZUM { get; set; }

            public string Price { get; set; }

            public bool isSumar { get; set; }
        }
    }
}
