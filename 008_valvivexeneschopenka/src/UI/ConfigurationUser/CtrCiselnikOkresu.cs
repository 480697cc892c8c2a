/*
 * Shows a pick list of codes and place names, read from an embedded XML resource into a read-only,
 * sortable grid, and returns the chosen code through PobockaCsszKod when the user confirms with
 * OK, double-click or Enter. Cancel only closes the parent form with DialogResult.Cancel. Column
 * layout, scaling factor and sort state go to a preferences wrapper through SaveUserPreferences
 * and come back through RestoreUserPreferences. LoadData reads the sort fields and PobockaCsszKod
 * only once, during load, so both must be set before the control loads to take effect. The control
 * must sit on a form, because loading and closing both use ParentForm.
 */
using System;
using System.Windows.Forms;

using System.Xml;
using valvivex.eNeschopenka.UI.Components;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using valvivex.eneschopenka.Tools.UI.Common;
using valvivex.eneschopenka.UI.GridSupport;

namespace valvivex.eneschopenka.UI.ConfigurationUser
{
    /// <summary>
    /// Prezentace Okresu
    /// </summary>
    public partial class CtrCiselnikOkresu : UserControl
    {
        #region Const

        /// <summary>
        /// Keys in the preferences wrapper for the column layout XML, the scaling factor in use
        /// when saving, and the sort order and sort column name.
        /// </summary>
        private const string _ENESCHOPENKA_OKRESY_COLUMN_INFO_KEY = "EneschopenkaOkresyColumnInfoKey";
        private const string _ENESCHOPENKA_OKRESY_SCALING_FACTOR = "EneschopenkaOkresyScalingFactor";
        private const string _ENESCHOPENKA_OKRESY_SORT_ORDER = "EneschopenkaOkresySortOrder";
        private const string _ENESCHOPENKA_OKRESY_SORT_COLUMN = "EneschopenkaOkresySortColumn";

        #endregion Const

        #region Fields

        /// <summary>
        /// Current sort state of the grid. dataGridView_Sorted updates it, SaveUserPreferences
        /// stores it, and LoadData applies it. The column name starts empty until a sort happens or
        /// a value is restored.
        /// </summary>
        private SortOrder sortColumnOrderGrid;
        private string sortColumnNameGrid = "";

        /// <summary>
        /// Set before load to preselect the row with this code. After OK it holds the code of the
        /// current row, or an empty string if there is none. Cancel leaves it unchanged.
        /// </summary>
        public string PobockaCsszKod;

        #endregion Fields

        #region Konstrukce a inicializace

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CtrCiselnikOkresu()
        {
            InitializeComponent();

            // scaling podle rozliseni
            for (int i = 0; i < this.dataGridView.ColumnCount; i++)
            {
                // FormScalingFactor is used as a percentage of the designer width, e.g. 125 turns
                // the 300-pixel name column into 375. The cast to int drops any fraction.
                this.dataGridView.Columns[i].Width = (int)((UIHelper.FormScalingFactor * 0.01) * dataGridView.Columns[i].Width);
            }
        }

        #endregion Konstrukce a inicializace

        #region Prace s uzivatelskymi nastavenimi

        /// <summary>
        /// Writes all four entries and then calls Save. A null wrapper writes nothing. Any
        /// exception is only traced and not passed on.
        /// </summary>
        internal void SaveUserPreferences(FormPreferencesWrapper w)
        {
            try
            {
                TraceHelper.WriteLine(this, "+", "SaveUserPreferences");

                if (w != null)
                {
                    ColumnInfoCol infoColumnCol = dataGridView.GetColumnInfo();
                    string infoColumnxml = null;
                    // When the grid reports no column info, null is stored, which replaces any
                    // layout saved before.
                    if (infoColumnCol != null && infoColumnCol.Count > 0)
                    {
                        infoColumnxml = new XmlPersistor<ColumnInfoCol>(infoColumnCol).ToXml();
                    }
                    w[_ENESCHOPENKA_OKRESY_COLUMN_INFO_KEY] = infoColumnxml; // ulozi se XML popisujici vlastnosti sloupcu
                    // The scaling factor in use now is stored so a later restore can tell whether
                    // widths need rescaling.
                    w[_ENESCHOPENKA_OKRESY_SCALING_FACTOR] = ConversionHelper.ToString(UIHelper.FormScalingFactor);
                    w[_ENESCHOPENKA_OKRESY_SORT_ORDER] = ConversionHelper.ToString(this.sortColumnOrderGrid);
                    w[_ENESCHOPENKA_OKRESY_SORT_COLUMN] = sortColumnNameGrid;
                    w.Save();
                }

                TraceHelper.WriteLine(this, "-", "SaveUserPreferences");
            }
            catch (Exception ex)
            {
                TraceHelper.WriteLine(this, "x", "SaveUserPreferences", ex);
            }
        }

        /// <summary>
        /// Restores column widths and sort state. A null wrapper is ignored and exceptions are only
        /// traced.
        /// </summary>
        internal void RestoreUserPreferences(FormPreferencesWrapper w)
        {
            try
            {
                TraceHelper.WriteLine(this, "+", "RestoreUserPreferences");

                if (w != null)
                {
                    // Pokud je zapsane scaling factor, tak pak pokud se zmenilo tak provadim upravu sirek
                    int scalingFactorOld = 0;
                    // A missing or unparsable value leaves 0, which turns off the width rescaling
                    // below.
                    int.TryParse(w[_ENESCHOPENKA_OKRESY_SCALING_FACTOR], out scalingFactorOld);

                    string infoColumnxml = w[_ENESCHOPENKA_OKRESY_COLUMN_INFO_KEY];
                    if (!string.IsNullOrEmpty(infoColumnxml))
                    {
                        ColumnInfoCol infoColumnCol = XmlPersistor<ColumnInfoCol>.CreateObjectFromXml(infoColumnxml);
                        if (infoColumnCol != null)
                        {
                            // Pokud je zapsane scaling factor, tak pak pokud se zmenilo tak provadim upravu sirek
                            if (scalingFactorOld != 0 && scalingFactorOld != UIHelper.FormScalingFactor)
                            {
                                foreach (ColumnInfoObj item in infoColumnCol)
                                {
                                    // Rescales each saved width by the ratio of the new to the old
                                    // factor. For example, saved at 100 and now 150, a width of
                                    // 200 becomes 300. The maths is in float and the result is
                                    // truncated.
                                    item.Width = (int)((((float)UIHelper.FormScalingFactor) * ((float)item.Width)) / ((float)scalingFactorOld));
                                }
                            }

                            dataGridView.ApplyColumnInfo(infoColumnCol);
                        }
                    }

                    sortColumnOrderGrid = ConversionHelper.ToSortOrder(w[_ENESCHOPENKA_OKRESY_SORT_ORDER]);
                    sortColumnNameGrid = w[_ENESCHOPENKA_OKRESY_SORT_COLUMN];
                }

                TraceHelper.WriteLine(this, "-", "RestoreUserPreferences");
            }
            catch (Exception ex)
            {
                TraceHelper.WriteLine(this, "x", "RestoreUserPreferences", ex);
            }
        }

        #endregion Prace s uzivatelskymi nastavenimi

        #region Udalosti

        /// <summary>
        /// Pri inicializaci control
        /// </summary>
        /// <param name="e">argumenty</param>
        protected override void OnLoad(EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "OnLoad");

            base.OnLoad(e);
            TraceHelper.WriteLine(this, "", "OnLoad", "load data");
            LoadData();

            this.ParentForm.AcceptButton = btnOk;
            this.ParentForm.CancelButton = btnZrus;
            TraceHelper.WriteLine(this, "-", "OnLoad");
        }

        /// <summary>
        /// Nacteni okresu do gridu
        /// </summary>
        private void LoadData()
        {
            TraceHelper.WriteLine(this, "+", "LoadData");

            XmlDocument xmlDoc = new XmlDocument();
            // Expects Okr elements under a C_OKR root. A missing Kod or Naz child gives an empty
            // string for that field, so the row is still added.
            xmlDoc.LoadXml(valvivex.eneschopenka.Properties.Resources.Pobocky);
            TraceHelper.WriteLine(this, "", "LoadData", "loadXml z resources");

            foreach (XmlNode xn in xmlDoc.SelectNodes("/C_OKR/Okr"))
            {
                string kodOkresu = "";
                XmlNode xnKodOkresu = xn.SelectSingleNode("Kod");
                if (xnKodOkresu != null)
                {
                    kodOkresu = xnKodOkresu.InnerText;
                }

                string nazOkresu = "";
                XmlNode xnNazOkresu = xn.SelectSingleNode("Naz");
                if (xnNazOkresu != null)
                {
                    nazOkresu = xnNazOkresu.InnerText;
                }

                dsOkresy.Add(new CiselnikOkresuGridRecord(kodOkresu,nazOkresu));
            }

            dataGridView.Sort(sortColumnNameGrid, sortColumnOrderGrid, nazDataGridViewTextBoxColumn); //aby se sipka ve skutecnosti objevila ve sloupci, kde by mela pokazde
            TraceHelper.WriteLine(this, "", "LoadData", "nastavime pocatecni pozici podle aktualni pobocky");
            if (string.IsNullOrWhiteSpace(PobockaCsszKod))
            {
                dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];
            }
            else
            {
                // The loop does not stop at the first match, so the last row with the code becomes
                // current. With no match, the current cell stays where the sort left it.
                for (int i = 0; i < dataGridView.Rows.Count; i++)
                {
                    if (dataGridView.Rows[i].Cells["kodDataGridViewTextBoxColumn"].Value.ToString() == PobockaCsszKod)
                    {
                        dataGridView.CurrentCell = dataGridView.Rows[i].Cells[0];
                    }
                }
            }
            TraceHelper.WriteLine(this, "-", "LoadData");
        }

        /// <summary>
        /// Reads the code from the record bound to the current row, then closes the parent form
        /// with OK.
        /// </summary>
        private void btnPrenes_Click(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "btnPrenes_Click");

            PobockaCsszKod = "";
            if (dataGridView.CurrentRow != null)
            {
                PobockaCsszKod = ((CiselnikOkresuGridRecord)dataGridView.CurrentRow.DataBoundItem).Kod;
            }

            this.ParentForm.DialogResult = DialogResult.OK;
            this.ParentForm.Close();

            TraceHelper.WriteLine(this, "-", "btnPrenes_Click");
        }
        private void dataGridView_DoubleClick(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "dataGridView_DoubleClick");

            // The event args are cast to MouseEventArgs to hit-test the click point. Only a
            // double-click on a cell or a row header confirms, so a double-click on a column
            // header does not close the dialog.
            DataGridView.HitTestInfo hitTest = ((DataGridView)sender).HitTest(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
            if (hitTest.Type == DataGridViewHitTestType.Cell || hitTest.Type == DataGridViewHitTestType.RowHeader)
            {
                // Follows the OK button's enabled state, so the shortcut cannot confirm when the
                // button could not.
                if (btnOk.Enabled)
                {
                    TraceHelper.WriteLine(this, "", "dataGridView_DoubleClick", "btn_prenes click");
                    btnPrenes_Click(this.btnOk, System.EventArgs.Empty);
                }
            }

            TraceHelper.WriteLine(this, "-", "dataGridView_DoubleClick");
        }


        private void dataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "dataGridView_KeyDown");

            // Only plain Enter confirms. Marking the key as handled keeps the grid from also
            // moving to the next row.
            if (e.KeyCode == Keys.Return)
            {
                if (!e.Alt && !e.Control && !e.Shift && btnOk.Enabled)
                {
                    TraceHelper.WriteLine(this, "-", "dataGridView_KeyDown", "btn_prenes click");
                    btnPrenes_Click(this.btnOk, System.EventArgs.Empty);
                    e.Handled = true;
                }
            }

            TraceHelper.WriteLine(this, "-", "dataGridView_KeyDown");
        }
        #endregion Udalosti

        #region Sorting

        private void dataGridView_Sorted(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "dataGridView_Sorted");

            // Records the column and direction after every sort so SaveUserPreferences stores what
            // the user last chose.
            sortColumnNameGrid = dataGridView.SortedColumn.Name;
            sortColumnOrderGrid = dataGridView.SortOrder;
        }

        #endregion Sorting

        private void btnZavri_Click(object sender, EventArgs e)
        {
            // PobockaCsszKod is not touched here, so the caller keeps the value it passed in.
            this.ParentForm.DialogResult = DialogResult.Cancel;
            this.ParentForm.Close();
        }
    }

    #region Collections

    /// <summary>
    /// Sorted collection bound as the grid's data source. LoadData fills it with one
    /// CiselnikOkresuGridRecord per Okr element, and the designer turns off adding new items
    /// through the grid.
    /// </summary>
    class DsOkresy : SortedCollection<IGridCiselnikOkresu>
    {
        public DsOkresy()
        {
        }
    }

    #endregion Collections
}
