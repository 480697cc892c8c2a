/*
 * Shows the list of code tables from a PredaniZpravyCSCB2B response in a read-only grid whose
 * columns are declared in the designer part. Assigning Response stores the object and rebinds the
 * grid to its ciselnik member, or clears the grid on null. While painting, byte-array cells show a
 * binary-data label and other array cells show a list label instead of their raw values. Clicking
 * such a cell opens a binary viewer for bytes or a modal window listing the column records.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ECommunication.VZP.XSD.PredaniZpravyCSCB2B;

using ECommunication.Properties;

using VALVIVEX.Tools.UI.Common;



namespace ECommunication.UI.VZP.Mailboxes
{
    /// <summary>
    /// Zobrazení výsledku zpracování odeslání zprávy s žádostí o vydání číselníku MZCR
    /// </summary>
    internal partial class PredaniZpravyCSCB2BResponseViewer : UserControl
    {
        /// <summary>
        /// Written only through the Response setter, so the grid is rebound on every change.
        /// </summary>
        private PredaniZpravyCSCB2B _response;

        public PredaniZpravyCSCB2BResponseViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Výsledek zpracování údajů
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public PredaniZpravyCSCB2B Response
        {
            get { return _response; }
            set
            {
                // Assigned before RefreshControls because that method reads the Response property,
                // not the new value.
                _response = value;
                RefreshControls();
            }
        }

        /// <summary>
        /// Refresh control after properties have been changed
        /// </summary>
        private void RefreshControls()
        {
            if (Response == null)
            {
                // Clearing the source on null keeps rows from an earlier response from staying on
                // screen.
                dataGridView.DataSource = null;
                return;
            }

            // Grid columns match members of each item through the DataPropertyName values set in
            // the designer.
            dataGridView.DataSource = Response.ciselnik;
        }

        private void DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // byte[] must be tested before Array, because a byte array is also an Array and would
            // otherwise get the list label.
            if (e.Value is byte[]) // binarni
            {
                e.Value                = Resources.BINARY_DATA_;
                e.FormattingApplied = true;
            }
            else if (e.Value is Array)
            {
                e.Value                = Resources.LIST_;
                e.FormattingApplied = true;
            }
        }

        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Header clicks report an index of -1, so they are skipped.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    DataGridViewCell cell = dataGridView[e.ColumnIndex, e.RowIndex];
                    // The cell's underlying value, not its formatted label, decides which viewer
                    // opens.
                    if (cell.Value is byte[])
                    {
                        ShowBinaryData((byte[])cell.Value, dataGridView.Columns[e.ColumnIndex].HeaderText);
                    }
                    else
                        if (cell.Value is ECommunication.VZP.XSD.PredaniZpravyCSCB2B.sloupec[])
                    {
                        ShowColumns((ECommunication.VZP.XSD.PredaniZpravyCSCB2B.sloupec[])cell.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            // Also runs after a caught exception, so the wait cursor is restored once the error is
            // shown.
            Cursor.Current = Cursors.Default;
        }

        private void ShowColumns(ECommunication.VZP.XSD.PredaniZpravyCSCB2B.sloupec[] sloupec)
        {
            // The using block disposes the dialog, since closing a form shown with ShowDialog does
            // not dispose it.
            using (Form frm = new Form())
            {
                Grid dgv = new Grid();
                dgv.Dock                = DockStyle.Fill;
                dgv.DataSource         = sloupec;
                dgv.AutoSizeColumnsMode         = DataGridViewAutoSizeColumnsMode.AllCells;
                frm.Controls.Add(dgv);
                dgv.AutoResizeColumns();

                frm.KeyPreview         = true      ;
                frm.MinimizeBox        = false     ;
                frm.ShowInTaskbar    = false     ;
                frm.Size                 = new Size(700, 300) ;
                frm.StartPosition    = FormStartPosition.CenterParent    ;
                frm.Text                 = Resources.COLUMNS;
                // Escape or Enter closes the dialog without needing the mouse.
                frm.KeyDown += (s, e) => { if ((e.KeyData == Keys.Escape || e.KeyData == Keys.Return)) { frm.Close(); } };

                frm.ShowDialog(this);
            }
        }

        private void ShowBinaryData(byte[] data, string caption)
        {
            RawBinaryForm.ShowBinaryData(this, data, caption);
        }
    }
}
