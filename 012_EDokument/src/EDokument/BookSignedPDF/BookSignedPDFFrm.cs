/*
 * Lists a patient's signed PDF documents and opens the chosen one. The constructor builds a
 * read-only grid and a button row. OnLoad needs IdPac and EDokumentSQL set before the form loads,
 * and fills one grid row per matching booksignedpdf record, joining folder and file name into the
 * file column. A double-click or Zobrazit passes that path to PDFViewFrn.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EDokument.Configuration;
using EDokument.Tools;
using EDokument.Tools.UI.Common;
using EDokument.UI;

namespace EDokument.BookSignedPDF
{
    /// <summary>
    /// Kniha podepsaných dokumentů pacienta z registru eparafa.pg; vybraný dokument lze zobrazit.
    /// </summary>
    internal class BookSignedPDFFrm : GraphicBaseFrm
    {
        internal int IdPac;
        internal EDokumentSQL EDokumentSQL;
        internal ConfigurationUser ConfigurationUser;
        private DataGridView grid;

        public override string Caption
        {
            get { return "Kniha podepsaných dokumentů"; }
        }

        internal BookSignedPDFFrm() : base(UIHelper.FormScalingFactor)
        {
            this.Text = "Kniha podepsaných dokumentů";
            this.ClientSize = new Size(760, 420);
            grid = new DataGridView();
            grid.Name = "grid";
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.Columns.Add("dateofsignature", "Podepsáno");
            grid.Columns.Add("doctype", "Druh");
            grid.Columns.Add("createdoc", "Vytvořeno");
            grid.Columns.Add("subcnsig", "Podepsal");
            grid.Columns.Add("timestamp", "Časové razítko");
            grid.Columns.Add("file", "Soubor");
            // A double-click and the Zobrazit button share showSelected, so both act on the
            // current row.
            grid.CellDoubleClick += delegate { showSelected(); };
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            // Right-to-left flow puts the first-added Zavřít button at the far right, with
            // Zobrazit to its left.
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 32;
            Button btnClose = new Button();
            btnClose.Text = "Zavřít";
            // DialogResult.Cancel together with CancelButton lets both this button and Esc close
            // the form when it is shown as a dialog.
            btnClose.DialogResult = DialogResult.Cancel;
            Button btnShow = new Button();
            btnShow.Text = "Zobrazit";
            btnShow.Click += delegate { showSelected(); };
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnShow);
            this.pnlContainer.Controls.Add(grid);
            this.Controls.Add(buttons);
            this.CancelButton = btnClose;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Column names come from the enum, and each row is later indexed by casting enum
            // members to int, so the enum values must match their position in this array.
            string[] columns = Enum.GetNames(typeof(EDokumentSQL.EnumBookSignedPDF));
            object[] values = new object[columns.Length];
            // Only the idpac slot is set; every other value stays null.
            values[(int)EDokumentSQL.EnumBookSignedPDF.idpac] = IdPac;
            foreach (object[] row in EDokumentSQL.ReadTable(EDokumentSQL.EnumTable.booksignedpdf.ToString(), columns, values))
            {
                // Rows for another patient are skipped whatever ReadTable returned.
                // Convert.ToInt32 throws if idpac is not numeric.
                if (!IdPac.Equals(Convert.ToInt32(row[(int)EDokumentSQL.EnumBookSignedPDF.idpac])))
                {
                    continue;
                }
                // A null folder or name formats as empty; e.g. "C:\pdf" and "a.pdf" give
                // C:\pdf\a.pdf, and an empty folder leaves just a.pdf.
                grid.Rows.Add(row[(int)EDokumentSQL.EnumBookSignedPDF.dateofsignature],
                    EDokumentSQL.EnumDocTypeToString(string.Format("{0}", row[(int)EDokumentSQL.EnumBookSignedPDF.doctype])),
                    row[(int)EDokumentSQL.EnumBookSignedPDF.createdoc],
                    row[(int)EDokumentSQL.EnumBookSignedPDF.subcnsig],
                    row[(int)EDokumentSQL.EnumBookSignedPDF.timestamp],
                    Path.Combine(string.Format("{0}", row[(int)EDokumentSQL.EnumBookSignedPDF.folderfile]), string.Format("{0}", row[(int)EDokumentSQL.EnumBookSignedPDF.namefile])));
            }
        }

        private void showSelected()
        {
            // Nothing happens when no row is current, e.g. in an empty grid.
            if (grid.CurrentRow == null)
            {
                return;
            }
            try
            {
                // Caption is reused as the viewer's title. The viewer is disposed after its dialog
                // closes, and any error while opening it is shown to the user instead of thrown.
                using (PDFViewFrn pdfView = new PDFViewFrn((string)grid.CurrentRow.Cells["file"].Value, this.Caption, null))
                {
                    pdfView.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                FormBase.ShowError(this, ex);
            }
        }
    }
}
