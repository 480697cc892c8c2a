/*
 * Shows an FDavka's bill requests as a six-column table in a WinForms control and can render the
 * same rows as an HTML fragment. SetFDavka stores the FDavka and builds a list of Riadok rows with
 * GetRiadky. For each BillRequest that list gets an optional capitation row from GetKapitacia,
 * then (for BillRequest_V) one row per batch line, then one bold summary row. AddRow then places
 * each Riadok's six labels in tlp1 below the header row. GetHTMLBody rebuilds the rows from the
 * stored FDavka and wraps them, with the header labels' texts, in an HTML table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ECommunication.HIFileObjects;

namespace ECommunication.UI
{
	/// <summary>
	/// UserControl pre LFDavka
	/// </summary>
	internal class FDavkaCtr : UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label labCaption;
        /// <summary>
        /// Rounded panel that hosts tlp1, the table filled by AddRow.
        /// </summary>
        private RoundCornerPanel gb;
        private System.Windows.Forms.TableLayoutPanel tlp1;
        /// <summary>
        /// These six labels form header row 0 of tlp1; GetHTMLBody also reuses their texts as the
        /// bold first HTML row.
        /// </summary>
        private System.Windows.Forms.Label labTyp;
        private System.Windows.Forms.Label labCislo;
        private System.Windows.Forms.Label labObdobie;
        private System.Windows.Forms.Label labBody;
        private System.Windows.Forms.Label labZUM;
        private System.Windows.Forms.Label labCelkem;

		public FDavkaCtr()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Reads and writes the caption label, so a Text set in the designer or by a caller becomes
		/// the visible caption.
		/// </summary>
		[Category("Behavior"),Browsable(true),DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return this.labCaption.Text; }
			set { this.labCaption.Text = value; }
		}

        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public FDavka FDavka { get; private set; }

        /// <summary>
        /// fdavka must not be null, since FullFileName is read from it. The caption is replaced
        /// only when it is empty, so a caption already set takes precedence over the file name.
        /// </summary>
        public void SetFDavka(FDavka fdavka) {

            this.FDavka = fdavka;
            if(string.IsNullOrEmpty(this.Text)) {
                this.Text = fdavka.FullFileName;
            }
            
            var ar = GetRiadky(fdavka);
            // One extra row for the header, e.g. 3 Riadky give RowCount 4 with data in rows 1 to
            // 3.
            this.tlp1.RowCount = ar.Count + 1;
            foreach(var r in ar) {
                AddRow(r);
            }
        }
        
        /// <summary>
        /// Adds six labels at grid row Index+1, in columns 0 to 5: Description, Order, Period,
        /// Body, ZUM, Price. Summary rows are bold in every column; detail rows are regular.
        /// </summary>
        private void AddRow(Riadok riadok) {

            this.tlp1.RowStyles.Add(new RowStyle());

            Label labTyp = new Label();
            labTyp.Text = riadok.Description;
            if(riadok.isSumar) {
                labTyp.Font = new Font(labTyp.Font, FontStyle.Bold);
            }
            else {
                // Only detail rows right-align their description; summary rows keep the default
                // alignment.
                labTyp.TextAlign = ContentAlignment.MiddleRight;
                labTyp.Font = new Font(labTyp.Font, FontStyle.Regular);
            }
            labTyp.AutoSize = true;
            labTyp.Margin = new System.Windows.Forms.Padding(3);
            // The +1 skips header row 0 built by InitializeComponent.
            this.tlp1.Controls.Add(labTyp,0, riadok.Index + 1);

            Label labCislo = new Label();
            labCislo.Text = riadok.Order;
            if(riadok.isSumar) {
                labCislo.Font = new Font(labCislo.Font, FontStyle.Bold);
            }
            else {
                labCislo.Font = new Font(labCislo.Font, FontStyle.Regular);
            }
            labCislo.AutoSize = true;
            labCislo.Margin = new System.Windows.Forms.Padding(3);
            this.tlp1.Controls.Add(labCislo, 1, riadok.Index + 1);

            Label labObdobie = new Label();
            labObdobie.Text = riadok.Period;
            if(riadok.isSumar) {
                labObdobie.Font = new Font(labObdobie.Font, FontStyle.Bold);
            }
            else {
                labObdobie.Font = new Font(labObdobie.Font, FontStyle.Regular);
            }
            labObdobie.AutoSize = true;
            labObdobie.Margin = new System.Windows.Forms.Padding(3);
            this.tlp1.Controls.Add(labObdobie, 2, riadok.Index + 1);

            Label labBody = new Label();
            labBody.Text = riadok.Body;
            if(riadok.isSumar) {
                labBody.Font = new Font(labBody.Font, FontStyle.Bold);
            }
            else {
                labBody.Font = new Font(labBody.Font, FontStyle.Regular);
            }
            labBody.AutoSize = true;
            labBody.Margin = new System.Windows.Forms.Padding(3);
            this.tlp1.Controls.Add(labBody, 3, riadok.Index + 1);


            Label labZUM = new Label();
            labZUM.Text = riadok.ZUM;
            if(riadok.isSumar) {
                labZUM.Font = new Font(labZUM.Font, FontStyle.Bold);
            }
            else {
                labZUM.Font = new Font(labZUM.Font, FontStyle.Regular);
            }
            labZUM.AutoSize = true;
            labZUM.Margin = new System.Windows.Forms.Padding(3);
            this.tlp1.Controls.Add(labZUM, 4, riadok.Index + 1);

            Label labCelkem = new Label();
            labCelkem.Text = riadok.Price;
            if(riadok.isSumar) {
                labCelkem.Font = new Font(labCelkem.Font, FontStyle.Bold);
            }
            else {
                labCelkem.Font = new Font(labCelkem.Font, FontStyle.Regular);
            }
            labCelkem.AutoSize = true;
            labCelkem.Margin = new System.Windows.Forms.Padding(3);
            this.tlp1.Controls.Add(labCelkem, 5, riadok.Index + 1);

        }

        /// <summary>
        /// One table or HTML row. Index is its zero-based position among all rows built for the
        /// FDavka, and isSumar marks the bold per-request summary row. Text fields may be null, as
        /// on capitation rows.
        /// </summary>
        internal class Riadok {
            public int Index { get; set; }
            public string Description { get; set; }
            public string Order { get; set; }
            public string Period { get; set; }
            public string Body { get; set; }
            public string ZUM { get; set; }
            public string Price { get; set; }
            public bool isSumar { get; set; }
        }

        /// <summary>
        /// i is a running index shared across all requests and is raised only when a row is added,
        /// so each Index equals its list position. Example: a V request with capitation and two
        /// batch lines gives indexes 0 (capitation), 1 and 2 (batches), 3 (summary), and a
        /// following Z request without capitation gets index 4 for its summary.
        /// </summary>
        private List<Riadok> GetRiadky(FDavka fdavka) {

            List<Riadok> ar = new List<Riadok>();
            List<BillRequest> ad = fdavka.GetAllBuillRequests();

            int i= 0;
            foreach(BillRequest XY in ad) {

                // Receives the current i as its Index; null means the request has no capitation
                // and i stays unchanged.
                var kapit = GetKapitacia(i, XY);
                if(kapit != null) {
                    ar.Add(kapit);
                    i++;
                }

                if(XY is BillRequest_V) {
                    // davky
                    foreach(var d in XY.Rows) {
                        // Rows whose trimmed DCIS is "0" are left out here; GetKapitacia handles
                        // the one with TYP "D" and DUHR "2".
                        if(d["DCIS"].Value.Trim() != "0") {
                            ar.Add(new Riadok() { Index = i
                                , Description = Properties.Resources.DAVKA
                                , Order = d["DCIS"].Value.Trim()
                                , Period = d["DROK"].Value.Trim() + "/" + d["DMES"].Value.Trim()
                                , Body = d["DBODY"].Value.Trim()
                                , ZUM = d["DKC"].Value.Trim().Replace(".", ",")
                                , Price = d.TotalPrice?.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Replace(".", ",")
                                , isSumar = false
                            });
                            i++;
                        }
                    }
                }

                // Summary row for the whole request. Order, Body and ZUM fall back to empty, and
                // Price is always formatted, e.g. 1234.5 becomes "1234.50" and then "1234,50".
                ar.Add(new Riadok() { Index = i
                    , Description = XY.Description 
                    , Order = XY.Order?.ToString() ?? string.Empty
                    , Period = XY.Period
                    , Body = XY.Body?.ToString() ?? string.Empty
                    , ZUM = XY.ZUM?.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Replace(".", ",") ?? string.Empty
                    , Price = XY.Price.ToString("0.00",System.Globalization.CultureInfo.InvariantCulture).Replace(".",",")
                    , isSumar = true 
                });
                i++;
            }

            return ar;
        }

        /// <summary>
        /// Hidden from IntelliSense; it only forwards to GetKapitacia so tests can reach it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Riadok Test_GetKapitacia(int startIndex, BillRequest billRequest) {
            return GetKapitacia(startIndex, billRequest);
        }

        /// <summary>
        /// For BillRequest_V, one matching row gives a capitation row with period DROK/DMES and the
        /// DKC text as price, and more than one throws, which ends GetRiadky and so SetFDavka or
        /// GetHTMLBody. For BillRequest_Z a FinKapitace value gives a price-only row. Any other
        /// case returns null.
        /// </summary>
        private Riadok GetKapitacia(int startIndex, BillRequest billRequest) {

            if(billRequest is BillRequest_V bv) {

                // TYP and DUHR are compared exactly, while DCIS is trimmed first.
                var rows = bv.Rows.FindAll(X => X["TYP"].Value == "D" && X["DCIS"].Value.Trim() == "0" && X["DUHR"].Value == "2");
                if(rows.Count > 1) throw new Exception("FDAVKA.D More then one D row with DCIS=0");
                if(rows.Count == 1) {
                    //has kapitacia
                    return new Riadok() { Index = startIndex
                        , Description = Properties.Resources.KAPITACE
                        , Period = rows[0]["DROK"].Value.Trim() + "/" + rows[0]["DMES"].Value.Trim()
                        , Price = rows[0]["DKC"].Value.Trim().Replace(".",",")
                        , isSumar = false
                    };
                }
            }
            else if(billRequest is BillRequest_Z bz) {
                if(bz.FinKapitace.HasValue) {
                    return new Riadok() { Index = startIndex
                        , Description = Properties.Resources.KAPITACE
                        , Price = bz.FinKapitace.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Replace(".",",")
                        , isSumar = false
                    };
                }
            }

            
            return null;
        }



        /// <summary>
        /// Returns null until SetFDavka has run. Rows are rebuilt through GetRiadky from the stored
        /// FDavka rather than read from the labels, so the result reflects that object's current
        /// data.
        /// </summary>
        internal string GetHTMLBody() {
            if(this.FDavka == null) return null;
            
            // {0} receives the caption and {1} the concatenated rows; the caption goes in as is,
            // while cell texts are encoded in InsertHTMLTableCell.
            string htmlTemplate = "\r\n<p style=\"font-size: medium; padding-bottom: 1px; margin-bottom: 1px\">{0}</p>\r\n\t<table style=\"width:100%;\">\r\n\t\t{1}\r\n\t</table>";

            string subBody = null;
            subBody = InsertHTMLTableRow(this.labTyp.Text, this.labCislo.Text, this.labObdobie.Text, this.labBody.Text, this.labZUM.Text, this.labCelkem.Text, true) + "\r\n";

            foreach(var r in GetRiadky(this.FDavka)) {
                subBody += InsertHTMLTableRow(r.Description, r.Order, r.Period, r.Body, r.ZUM, r.Price, r.isSumar) + "\r\n";
            }

            htmlTemplate = string.Format(htmlTemplate, this.Text, subBody);
            return htmlTemplate;
        }

        /// <summary>
        /// Builds one tr with six cells in the same column order as the on-screen table, all bold
        /// or all regular.
        /// </summary>
        private string InsertHTMLTableRow(string typ, string cislo, string obdobie, string body, string zum, string celkom, bool bold) {

            string content = "<tr>\r\n\t{0}\r\n\t{1}\r\n\t{2}\r\n\t{3}\r\n\t{4}\r\n\t{5}\r\n</tr>";

            content = string.Format(content
                , InsertHTMLTableCell(typ, bold)
                , InsertHTMLTableCell(cislo, bold)
                , InsertHTMLTableCell(obdobie, bold)
                , InsertHTMLTableCell(body, bold)
                , InsertHTMLTableCell(zum, bold)
                , InsertHTMLTableCell(celkom, bold)
                );
            return content;
        }

        /// <summary>
        /// Each value passes through HtmlEncode before insertion; bold wraps it in a b element
        /// inside the td.
        /// </summary>
        private string InsertHTMLTableCell(string columnValue, bool bold) {
            string htmlTemplate = null;
            if(bold) {
                htmlTemplate = "<td><b>{0}</b></td>";
            }
            else {
                htmlTemplate = "<td>{0}</td>";
            }
            return string.Format(htmlTemplate, VALVIVEX.Tools.HttpUtility.HtmlEncode(columnValue));
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// components is disposed only on explicit disposal, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labCaption = new System.Windows.Forms.Label();
            this.gb = new ECommunication.UI.RoundCornerPanel();
            this.tlp1 = new System.Windows.Forms.TableLayoutPanel();
            this.labTyp = new System.Windows.Forms.Label();
            this.labCislo = new System.Windows.Forms.Label();
            this.labObdobie = new System.Windows.Forms.Label();
            this.labBody = new System.Windows.Forms.Label();
            this.labZUM = new System.Windows.Forms.Label();
            this.labCelkem = new System.Windows.Forms.Label();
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
            this.labCaption.Size = new System.Drawing.Size(331, 16);
            this.labCaption.TabIndex = 2;
            this.labCaption.Text = "FDAVKA.XXX";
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
            this.gb.Size = new System.Drawing.Size(331, 38);
            this.gb.TabIndex = 1;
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
            this.tlp1.Controls.Add(this.labTyp, 0, 0);
            this.tlp1.Controls.Add(this.labCislo, 1, 0);
            this.tlp1.Controls.Add(this.labObdobie, 2, 0);
            this.tlp1.Controls.Add(this.labBody, 3, 0);
            this.tlp1.Controls.Add(this.labZUM, 4, 0);
            this.tlp1.Controls.Add(this.labCelkem, 5, 0);
            this.tlp1.Location = new System.Drawing.Point(8, 8);
            this.tlp1.Name = "tlp1";
            this.tlp1.RowCount = 1;
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlp1.Size = new System.Drawing.Size(310, 19);
            this.tlp1.TabIndex = 0;
            // 
            // labTyp
            // 
            this.labTyp.AutoSize = true;
            this.labTyp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(59)))), ((int)(((byte)(134)))));
            this.labTyp.Location = new System.Drawing.Point(3, 3);
            this.labTyp.Margin = new System.Windows.Forms.Padding(3);
            this.labTyp.Name = "labTyp";
            this.labTyp.Size = new System.Drawing.Size(72, 13);
            this.labTyp.TabIndex = 0;
            this.labTyp.Text = "Typ žádosti";
            // 
            // labCislo
            // 
            this.labCislo.AutoSize = true;
            this.labCislo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(59)))), ((int)(((byte)(134)))));
            this.labCislo.Location = new System.Drawing.Point(81, 3);
            this.labCislo.Margin = new System.Windows.Forms.Padding(3);
            this.labCislo.Name = "labCislo";
            this.labCislo.Size = new System.Drawing.Size(36, 13);
            this.labCislo.TabIndex = 0;
            this.labCislo.Text = "Číslo";
            // 
            // labObdobie
            // 
            this.labObdobie.AutoSize = true;
            this.labObdobie.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(59)))), ((int)(((byte)(134)))));
            this.labObdobie.Location = new System.Drawing.Point(123, 3);
            this.labObdobie.Margin = new System.Windows.Forms.Padding(3);
            this.labObdobie.Name = "labObdobie";
            this.labObdobie.Size = new System.Drawing.Size(49, 13);
            this.labObdobie.TabIndex = 0;
            this.labObdobie.Text = "Období";
            // 
            // labBody
            // 
            this.labBody.AutoSize = true;
            this.labBody.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(59)))), ((int)(((byte)(134)))));
            this.labBody.Location = new System.Drawing.Point(178, 3);
            this.labBody.Margin = new System.Windows.Forms.Padding(3);
            this.labBody.Name = "labBody";
            this.labBody.Size = new System.Drawing.Size(35, 13);
            this.labBody.TabIndex = 0;
            this.labBody.Text = "Body";
            // 
            // labZUM
            // 
            this.labZUM.AutoSize = true;
            this.labZUM.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(59)))), ((int)(((byte)(134)))));
            this.labZUM.Location = new System.Drawing.Point(219, 3);
            this.labZUM.Margin = new System.Windows.Forms.Padding(3);
            this.labZUM.Name = "labZUM";
            this.labZUM.Size = new System.Drawing.Size(34, 13);
            this.labZUM.TabIndex = 0;
            this.labZUM.Text = "ZUM";
            // 
            // labCelkem
            // 
            this.labCelkem.AutoSize = true;
            this.labCelkem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(59)))), ((int)(((byte)(134)))));
            this.labCelkem.Location = new System.Drawing.Point(259, 3);
            this.labCelkem.Margin = new System.Windows.Forms.Padding(3);
            this.labCelkem.Name = "labCelkem";
            this.labCelkem.Size = new System.Drawing.Size(48, 13);
            this.labCelkem.TabIndex = 0;
            this.labCelkem.Text = "Celkem";
            // 
            // FDavkaCtr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.gb);
            this.Controls.Add(this.labCaption);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "FDavkaCtr";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(337, 60);
            this.gb.ResumeLayout(false);
            this.gb.PerformLayout();
            this.tlp1.ResumeLayout(false);
            this.tlp1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion



    }
}
