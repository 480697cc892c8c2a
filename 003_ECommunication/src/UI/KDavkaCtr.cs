/*
 * Shows the D rows of KDAVKA content as a six-column table and can render the same data as an HTML
 * fragment. SetKDavkaContent parses the text with KDavka.ParseDRowOnly and adds one row of labels
 * per record beneath the designer header row. It keeps the text in KDavkaContent only when parsing
 * succeeds. GetHTMLBody parses that stored text again and builds an HTML table whose header cells
 * reuse the designer label texts and whose heading is the control's Text. Both paths share
 * GetCHARText and the same column formatting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.UI;
using VALVIVEX.Tools;
using ECommunication.HIFileObjects;
using ECommunication.HIFileObjects.Exceptions;
using System.Drawing;

namespace ECommunication.UI
{
    /// <summary>
    /// Control for displaying content of KDavka.XXX file.
    /// </summary>
    internal partial class KDavkaCtr : UserControl
    {
        public KDavkaCtr()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Content of KDavka.XXX file.
        /// </summary>
        [Category("Behavior"), Browsable(true), DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            // Text maps to the caption label, so it also becomes the heading in GetHTMLBody.
            get { return labCaption.Text; }
            set { labCaption.Text = value; }
        }


        /// <summary>
        /// Original file content.
        /// </summary>
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string KDavkaContent { get; private set; }




        // ******************************************************************************************************************** //
        //
        // PUBLIC SET CONTENT
        //
        // ******************************************************************************************************************** //

        private void AddErrorMessage(string errMessage)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.ForeColor = Color.DarkRed;
            label.Name = "lErr";
            label.Dock = DockStyle.Top;
            label.Text = errMessage;

            // The error label goes into the bordered panel, docked at the top; each failed call
            // adds another label and earlier ones stay.
            gb.Controls.Add(label);
        }

        /// <summary>
        /// Fill control with content. Accept file KDAVKA.XXX content only.
        /// </summary>
        /// <param name="kdavkaContent">Original content from file "KDAVKA.XXX".</param>
        public void SetKDavkaContent(string kdavkaContent)
        {
            List<HIRecord> lstDavkaDRows = new List<HIRecord>();

            try
            {
                // Only KDavkaParseException is caught here; any other exception from parsing or
                // from the loop below propagates to the caller.
                lstDavkaDRows = KDavka.ParseDRowOnly(kdavkaContent);
            }
            catch (KDavkaParseException kdavkaEx)
            {
                AddErrorMessage(kdavkaEx.Message);

                return;
            }

            // Stored only after a successful parse, so a failed call leaves any earlier content in
            // place for GetHTMLBody.
            KDavkaContent = kdavkaContent;
            // Row 0 holds the designer header labels, so n records need n + 1 rows, and record i
            // goes to row i + 1.
            tlp1.RowCount = lstDavkaDRows.Count + 1;

            for (int i = 0; i < lstDavkaDRows.Count; i++)
            {
                tlp1.RowStyles.Add(new RowStyle());

                HIRecord hiRecord = lstDavkaDRows[i];

                // *** DTYP
                Label labTypD = new Label();
                labTypD.Text = hiRecord["DTYP"].Value;
                labTypD.AutoSize = true;
                labTypD.Margin = new Padding(3);

                // *** POPIS
                Label labPopisD = new Label();
                // The description column comes from the object Davka.Create returns for the
                // record's DTYP value.
                labPopisD.Text = ECommunication.HIFileObjects.Davka.Create(hiRecord["DTYP"].Value, new Version()).Description;
                labPopisD.AutoSize = true;
                labPopisD.Margin = new Padding(3);

                // *** CHAR
                Label labCharD = new Label();
                // An unknown CHAR code makes GetCHARText throw, which stops filling partway and
                // leaves the rows added so far in the table.
                labCharD.Text = GetCHARText(hiRecord["CHAR"].Value.Trim());
                labCharD.AutoSize = true;
                labCharD.Margin = new Padding(3);

                // *** DCID
                Label labCisloD = new Label();
                labCisloD.Text = hiRecord["DCID"].Value.Trim();
                labCisloD.AutoSize = true;
                labCisloD.Margin = new Padding(3);

                // *** DBODY
                Label labBodyD = new Label();
                labBodyD.Text = hiRecord["DBODY"].Value.Trim();
                labBodyD.AutoSize = true;
                labBodyD.Margin = new Padding(3);

                // *** ZUM
                Label labZUMD = new Label();
                // The decimal point is shown as a comma; for example, 1234.50 becomes 1234,50.
                labZUMD.Text = hiRecord["DFIN"].Value.Trim().Replace(".", ",");
                labZUMD.AutoSize = true;
                labZUMD.Margin = new Padding(3);

                // Add
                tlp1.Controls.Add(labTypD, 0, i + 1);
                tlp1.Controls.Add(labPopisD, 1, i + 1);
                tlp1.Controls.Add(labCharD, 2, i + 1);
                tlp1.Controls.Add(labCisloD, 3, i + 1);
                tlp1.Controls.Add(labBodyD, 4, i + 1);
                tlp1.Controls.Add(labZUMD, 5, i + 1);
            }
        }


        private string GetCHARText(string charCode)
        {
            // Codes arrive trimmed; P, O, Z and Y map to resource strings, and anything else
            // throws NotImplementedException naming the code.
            switch (charCode)
            {
                case "P":
                    return Properties.Resources.CHAR_P;

                case "O":
                    return Properties.Resources.CHAR_O;

                case "Z":
                    return Properties.Resources.CHAR_Z;

                case "Y":
                    return Properties.Resources.CHAR_Y;

                default:
                    throw new NotImplementedException($"Charakter dávky = '{charCode}'");
            }

        }








        // ******************************************************************************************************************** //
        //
        // PUBLIC GET NICE HTML
        //
        // ******************************************************************************************************************** //


        public string GetHTMLBody()
        {
            // Null until SetKDavkaContent has parsed content successfully.
            if (string.IsNullOrEmpty(KDavkaContent))
            {
                return null;
            }

            const string TEMPLATE = @"
<p style=""font-size: medium; padding-bottom: 1px; margin-bottom: 1px"">{0}</p>
	<table style=""width:100%;"">
		{1}
	</table>";

            string tableRows = null;

            // N
            tableRows = InsertHTMLTableRow(labTyp.Text, labPopis.Text, labChar.Text, labCislo.Text, labBody.Text, labZum.Text, true) + Environment.NewLine;

            List<HIRecord> lstDavkaDRows = new List<HIRecord>();
            // Rows come from parsing the stored text again, not from the labels, with the same
            // column formatting as SetKDavkaContent.
            lstDavkaDRows = KDavka.ParseDRowOnly(KDavkaContent);

            // Fill Davka rows
            foreach (HIRecord hiRecord in lstDavkaDRows)
            {
                tableRows +=
                    InsertHTMLTableRow(hiRecord["DTYP"].Value, ECommunication.HIFileObjects.Davka.Create(hiRecord["DTYP"].Value, new Version()).Description,
                    GetCHARText(hiRecord["CHAR"].Value.Trim()), hiRecord["DCID"].Value.Trim(),
                    hiRecord["DBODY"].Value.Trim(), hiRecord["DFIN"].Value.Trim().Replace(".", ","), false) + Environment.NewLine;
            }

            // Fill values
            string returnValue = string.Format(TEMPLATE, this.Text, tableRows);

            // Placeholder {0} receives the control's Text as is, and {1} the header row followed
            // by one row per record, each ending in a newline.
            return returnValue;
        }

        private string InsertHTMLTableRow(string typ, string popis, string charakter, string cislo, string body, string zum, bool bold)
        {
            // Cells follow the table's column order: type, description, character, number, points
            // and ZUM.
            return @"<tr>
	" + InsertHTMLTableCell(typ, bold) + @"
	" + InsertHTMLTableCell(popis, bold) + @"
	" + InsertHTMLTableCell(charakter, bold) + @"
	" + InsertHTMLTableCell(cislo, bold) + @"
	" + InsertHTMLTableCell(body, bold) + @"
	" + InsertHTMLTableCell(zum, bold) + @"
</tr>";
        }

        private string InsertHTMLTableCell(string columnValue, bool bold)
        {
            string BOLD_TEMPLATE = "<td><b>{0}</b></td>";
            string CELL_TEMPLATE = "<td>{0}</td>";

            string TEMPLATE = null;
            if (bold)
            {
                TEMPLATE = BOLD_TEMPLATE;
            }
            else
            {
                TEMPLATE = CELL_TEMPLATE;
            }
            // Each value passes through HttpUtility.HtmlEncode before insertion; the bold flag,
            // set only for the header row, wraps it in b tags.
            return string.Format(TEMPLATE, HttpUtility.HtmlEncode(columnValue));
        }
    }
}
