/*
 * Shows records in a virtual-mode grid whose rows are pulled on demand from a Cache built over a
 * DataRetriever. The host must set EpnSqlClient and UserProperties before the control first
 * becomes visible, because OnVisibleChanged, loadData and the preference methods read both. Each
 * filter or sort change goes through loadData, which writes the chosen radio filter into the
 * shared UserProperties, restarts the cache and resizes the grid; the grid then asks for cell
 * values through CellValueNeeded. Detail, Prubeh and the context menu reload the selected record
 * from the database by Id, and the context menu can move a non-active record back to sending after
 * two confirmations.
 */
using valvivex.eneschopenka.Persistor;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using valvivex.eneschopenka.Tools.UI.Common;
using valvivex.eneschopenka.UI.ConfigurationUser;
using valvivex.eneschopenka.UI.GridSupport;
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

using valvivex.eneschopenka.UI.Sklad;
using valvivex.eneschopenka.UI.NeschopenkaPrubeh;
using valvivex.eneschopenka.UI.NeschopenkaDetail;
using valvivex.eneschopenka.UI.MainFrm;

namespace valvivex.eneschopenka.UI.Sklad
{
    public partial class CtrSklad : UserControl
    {
        /// <summary>
        /// Page size handed to the Cache constructor.
        /// </summary>
        private const Int32 rowsPerPage = 30;
        /// <summary>
        /// Shared with dataRetriever through the UserProperties setter; holds the radio filter, the
        /// sort column and order, and the patient and user data that this control reads.
        /// </summary>
        private UserProperties userProperties;
        internal ConfUser Confuser;
        /// <summary>
        /// Created in the constructor and wrapped by memoryCache; receives the SQL client and user
        /// properties from the property setters.
        /// </summary>
        private DataRetriever dataRetriever;
        private Cache memoryCache;
        /// <summary>
        /// Kept false while code sets the radio buttons, so their CheckedChanged handlers don't
        /// each start a reload; OnVisibleChanged sets it true only after its own loadData.
        /// </summary>
        private bool userInteract;
        private EpnSqlClient epnSqlClient;


        /// <summary>
        /// Preference keys; SaveUserPreferences and RestoreUserPreferences must use the same four
        /// keys or restored values come back empty.
        /// </summary>
        private const string _ENESCHOPENKA_SKLAD_COLUMN_INFO_KEY = "EneschopenkaSkladColumnInfoKey";
        private const string _ENESCHOPENKA_SKLAD_SCALING_FACTOR = "EneschopenkaSkladColumnScalingFactor";
        private const string _ENESCHOPENKA_SKLAD_SORT_ORDER = "EneschopenkaSkladSortOrder";
        private const string _ENESCHOPENKA_SKLAD_SORT_COLUMN = "EneschopenkaSkladSortColumn";


        /// <summary>
        /// First-show flag: the default filter is chosen from PacientId only once, and later shows
        /// keep whatever filter was last used.
        /// </summary>
        private bool nastavitRadioPoprve = true;

        public CtrSklad()
        {
            InitializeComponent();
            dataRetriever = new DataRetriever();

            {
                for (var i = 0; i < dataGridView.ColumnCount; i++)
                {
                    // FormScalingFactor is treated as a percentage: with factor 125 a 150 px
                    // column becomes (int)(125 * 0.01 * 150) = 187, the .5 being truncated. This
                    // must run after InitializeComponent, which creates the columns.
                    dataGridView.Columns[i].Width = (int)(UIHelper.FormScalingFactor * 0.01 * dataGridView.Columns[i].Width);
                }
            }
            // Starts with an empty error panel until a row is entered.
            ctrErrDetail.SetErrText("");
            memoryCache = new Cache(dataRetriever, rowsPerPage);
            memoryCache.StartPosition = CacheStartPosition.bottom;
            // Fires when the cache's row count changes; the handler marshals the grid update onto
            // the UI thread.
            memoryCache.PocetRadkuChanged += new EventHandler(memoryCache_PocetRadkuChanged);
            // The filter control asks this control to reload and to supply the list of users for
            // its choices.
            ctrUserFilter.CtrFilterSet_LoadClick += OnCtrFilterSetLoad_Click;
            ctrUserFilter.CtrFilterSet_UsersNeeded += OnCtrFilterSet_UsersNeeded;
            TraceHelper.WriteLine(this, "-", "CtrSklad konstruktor");
        }

        /// <summary>
        /// Raised by the Fronta tab button; it is invoked without a null check, so the host must
        /// subscribe before that button can be clicked.
        /// </summary>
        public event EventHandler OnCtrStore_ChangeTabToFronta;

        #region button

        /// <summary>
        /// Clicking the tab of the view already shown does nothing.
        /// </summary>
        private void btnZalozkaOdeslane_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Passes the button and its click arguments straight on to the host, which switches views.
        /// </summary>
        private void btnZalozkakOdeslani_Click(object sender, EventArgs e)
        {
            OnCtrStore_ChangeTabToFronta(sender, e);
        }

        #endregion button

        #region save & restore

        /// <summary>
        /// Writes column layout, the scaling factor the widths were taken at, and the sort column
        /// and order into the wrapper, then saves it. Any exception is only traced, so a failed
        /// save never stops the caller.
        /// </summary>
        internal void SaveUserPreferences(FormPreferencesWrapper w)
        {
            try
            {
                TraceHelper.WriteLine(this, "+", "SaveUserPreferences");

                if (w != null)
                {
                    ColumnInfoCol colInfo = dataGridView.GetColumnInfo();
                    string xmlColInfo = null;
                    // No column info, or an empty set, stores null under the layout key;
                    // RestoreUserPreferences then skips the layout.
                    if ((colInfo != null) && (colInfo.Count > 0))
                    {
                        xmlColInfo = ((IXmlPersist)new XmlPersistor<ColumnInfoCol>(colInfo)).ToXml();
                    }

                    w[_ENESCHOPENKA_SKLAD_COLUMN_INFO_KEY] = xmlColInfo;
                    // Saved with the widths so a later restore at a different scaling factor can
                    // rescale them.
                    w[_ENESCHOPENKA_SKLAD_SCALING_FACTOR] = ConversionHelper.ToString(UIHelper.FormScalingFactor);

                    // Reads userProperties, so UserProperties must be set; otherwise the exception
                    // lands in the catch and nothing is saved.
                    w[_ENESCHOPENKA_SKLAD_SORT_ORDER] = ConversionHelper.ToString(userProperties.SortColumnOrderSklad);
                    w[_ENESCHOPENKA_SKLAD_SORT_COLUMN] = userProperties.SortColumnNameSklad;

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
        /// Reapplies saved column layout, rescaled to the current factor, and restores the sort
        /// column and order with fallbacks for missing or bad values. Exceptions are traced and
        /// swallowed, leaving whatever was applied before the failure.
        /// </summary>
        internal void RestoreUserPreferences(FormPreferencesWrapper w)
        {
            try
            {
                TraceHelper.WriteLine(this, "+", "RestoreUserPreferences");
                if (w != null)
                {
                    int scalingFactorSaved = 0;
                    // A missing or non-numeric value leaves 0, which later means the widths are
                    // applied without rescaling.
                    int.TryParse(w[_ENESCHOPENKA_SKLAD_SCALING_FACTOR], out scalingFactorSaved);

                    string xmlColInfo = w[_ENESCHOPENKA_SKLAD_COLUMN_INFO_KEY];
                    if (!string.IsNullOrEmpty(xmlColInfo))
                    {
                        var colInfo = XmlPersistor<ColumnInfoCol>.CreateObjectFromXml(xmlColInfo);
                        if (colInfo != null)
                        {
                            if ((scalingFactorSaved != 0) && (scalingFactorSaved != UIHelper.FormScalingFactor))
                            {
                                foreach (ColumnInfoObj col in colInfo)
                                {
                                    // Multiplying before dividing keeps integer precision: saved
                                    // at 100, now 150, a width of 80 becomes 150 * 80 / 100 = 120.
                                    col.Width = (Int32)(UIHelper.FormScalingFactor * col.Width / scalingFactorSaved);
                                }
                            }
                            dataGridView.ApplyColumnInfo(colInfo);
                        }
                    }
                    userProperties.SortColumnOrderSklad = ConversionHelper.ToSortOrder(w[_ENESCHOPENKA_SKLAD_SORT_ORDER]);
                    userProperties.SortColumnNameSklad = w[_ENESCHOPENKA_SKLAD_SORT_COLUMN];
                    // Any stored order other than Ascending or Descending, such as None or an
                    // unparsable value, becomes Ascending.
                    if ((userProperties.SortColumnOrderSklad != SortOrder.Ascending) &&
                        (userProperties.SortColumnOrderSklad != SortOrder.Descending)) {
                            userProperties.SortColumnOrderSklad = SortOrder.Ascending;
                    }
                    // An empty or unknown column name falls back to the Vznik column, so the sort
                    // glyph and the query always refer to a column that exists.
                    if (string.IsNullOrEmpty(userProperties.SortColumnNameSklad))
                    {
                        userProperties.SortColumnNameSklad = vznikDataGridViewTextBoxColumn.Name;
                    }
                    else
                    {
                        bool isCorrectColumn = false;
                        foreach (var col in dataGridView.Columns)
                        {
                            if (((DataGridViewColumn)col).Name == userProperties.SortColumnNameSklad)
                            {
                                isCorrectColumn = true;
                                break;
                            }
                        }
                        if (!isCorrectColumn)
                        {
                            userProperties.SortColumnNameSklad = vznikDataGridViewTextBoxColumn.Name;
                        }
                    }
                }

                TraceHelper.WriteLine(this, "-", "RestoreUserPreferences");
            }
            catch (Exception ex)
            {
                TraceHelper.WriteLine(this, "x", "RestoreUserPreferences", ex);
            }
        }
        #endregion save & restore

        /// <summary>
        /// Each time the control is shown it sets the parent form's accept, cancel and help
        /// settings, picks the radio filter, restores sort glyphs and reloads data; hiding only
        /// stops the radio handlers from reacting.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "OnVisibleChanged");
            base.OnVisibleChanged(e);
            if (Visible)
            {
                TraceHelper.WriteLine(this, "", "OnVisibleChanged", "true");
                // Off before the radios are changed below, so those changes don't trigger loads.
                userInteract = false;
                ((Form)Parent).AcceptButton = btnZavri;
                ((Form)Parent).CancelButton = btnZavri;
                ((MainFrm.MainFrm)Parent).HelpTopic = "cgmesky_fronta.htm";
                if (nastavitRadioPoprve)
                {
                    // On the first show, a known patient (PacientId not 0) selects the patient
                    // filter, and otherwise all records are shown.
                    if (userProperties.PacientId != 0)
                    {
                        userProperties.RdbFilterSklad = RdbFilter.Pacient;
                    }
                    else
                    {
                        userProperties.RdbFilterSklad = RdbFilter.Vse;
                    }
                    nastavitRadioPoprve = false;
                }

                // All four are cleared, then exactly the one matching RdbFilterSklad is checked;
                // an unrecognised value falls to Vsechny.
                rdbUzivatel.Checked = false;
                rdbIcpe.Checked = false;
                rdbVsechny.Checked = false;
                rdbPacient.Checked = false;
                switch (userProperties.RdbFilterSklad)
                {
                    case RdbFilter.Pacient:
                        rdbPacient.Checked = true;
                        break;
                    case RdbFilter.Icpe:
                        rdbIcpe.Checked = true;
                        break;
                    case RdbFilter.Uzivatel:
                        rdbUzivatel.Checked = true;
                        break;
                    default:
                        rdbVsechny.Checked = true;
                        break;
                }
                // Without a patient the patient radio is unchecked and disabled.
                if (userProperties.PacientId == 0)
                {
                    rdbPacient.Checked = false;
                    rdbPacient.Enabled = false;
                }

                // Shows the glyph only on the saved sort column, matching the order loadData will
                // use.
                foreach (DataGridViewColumn col in dataGridView.Columns)
                {
                    if (col.Name == userProperties.SortColumnNameSklad)
                    {
                        col.HeaderCell.SortGlyphDirection = userProperties.SortColumnOrderSklad;
                    }
                    else
                    {
                        col.HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                }

                TraceHelper.WriteLine(this, "", "OnVisibleChanged", "nactu data");
                loadData();
                // Enabled only after the load, so later user clicks on the radios reload the data.
                userInteract = true;
                dataGridView.Focus();
            }
            else
            {
                userInteract = false;
            }
            TraceHelper.WriteLine(this, "-", "OnVisibleChanged");
        }

        /// <summary>
        /// Setting the client also hands it to dataRetriever; it must be set before any load,
        /// detail or resend call uses it.
        /// </summary>
        internal EpnSqlClient EpnSqlClient
        {
            get
            {
                return epnSqlClient;
            }
            set
            {
                epnSqlClient = value;
                dataRetriever.EpnSqlClient = epnSqlClient;
            }
        }

        /// <summary>
        /// Links the properties to dataRetriever and stores this control's user filter in them; the
        /// value is dereferenced, so null throws.
        /// </summary>
        internal UserProperties UserProperties
        {
            get
            {
                return userProperties;
            }
            set
            {
                userProperties = value;
                dataRetriever.UserPropertiesFrontaSklad = userProperties;
                userProperties.UserFilterSklad = ctrUserFilter;
            }
        }
        
        private void memoryCache_PocetRadkuChanged(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "memoryCache_PocetRadkuChanged");
            // BeginInvoke queues the update onto the thread that owns the control's handle,
            // whichever thread raised the event, and returns at once.
            BeginInvoke(new Action(() => memoryCache_PocetRadkuChanged_Invoke()));
            TraceHelper.WriteLine(this, "-", "memoryCache_PocetRadkuChanged");
        }

        /// <summary>
        /// Restarts the cache and matches the grid's row count to it. A failure is reported through
        /// FailException and then rethrown.
        /// </summary>
        private void memoryCache_PocetRadkuChanged_Invoke()
        {
            try
            {
                TraceHelper.WriteLine(this, "+", "memoryCache_PocetRadkuChanged_Invoke()");
                memoryCache.Start();
                dataGridView.RowCount = memoryCache.Rows;
                TraceHelper.WriteLine(this, "-", "memoryCache_PocetRadkuChanged_Invoke()");
            }
            catch (Exception ex)
            {
                TraceHelper.WriteLine(this, "x", "memoryCache_PocetRadkuChanged_Invoke", ex);
                valvivex.lib.ValvivexContainer.FailException(ex, "App_DispatcherUnhandledException", new StackTrace(true));
                throw;
            }
        }

        private void btnZavri_Click(object sender, EventArgs e) 
        {
            ParentForm.Close();
        }
       

        /// <summary>
        /// Virtual-mode callback: each visible cell is filled from the cached row. Rows at or past
        /// memoryCache.Rows, or rows the cache returns as null, show empty.
        /// </summary>
        private void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            INeschopenkaGridRecord gridRecord = null;

            if (e.RowIndex < memoryCache.Rows)
            {
                gridRecord = (INeschopenkaGridRecord)memoryCache.RetrieveRow(e.RowIndex);
            }

            if (gridRecord == null)
            {
                e.Value = null;
            }
            else
            {
                // Matches by column Name, so these strings must equal the names set in
                // InitializeComponent; an unmatched column leaves e.Value untouched.
                switch (((DataGridView)sender).Columns[e.ColumnIndex].Name)
                {
                    case "typDataGridViewTextBoxColumn":
                        e.Value = gridRecord.Typ;
                        break;
                    case "gridStavPnDataGridViewTextBoxColumn":
                        e.Value = gridRecord.GridStavPn;
                        break;
                    case "pacientPrijmeniJmenoDataGridViewTextBoxColumn":
                        e.Value = gridRecord.PacientPrijmeniJmeno;
                        break;
                    case "pacientRCDataGridViewTextBoxColumn":
                        e.Value = gridRecord.PacientRC;
                        break;
                    case "vznikDataGridViewTextBoxColumn":
                        e.Value = gridRecord.Vznik;
                        break;
                    case "vystavilCpnDataGridViewTextBoxColumn":
                        e.Value = gridRecord.GridCisloPn;
                        break;
                    case "odesilaIcpeDataGridViewTextBoxColumn":
                        e.Value = gridRecord.OdesilaIcpe;
                        break;
                    case "userJmenoDataGridViewTextBoxColumn":
                        e.Value = gridRecord.UserJmeno;
                        break;
                    case "odeslaniDataGridViewTextBoxColumn":
                        e.Value = gridRecord.Odeslani;
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the checked radio into RdbFilterSklad, restarts the cache and reloads the grid.
        /// If no radio is checked, the previous filter value stays.
        /// </summary>
        private void loadData()
        {
            TraceHelper.WriteLine(this, "+", "loadData");
            if (rdbPacient.Checked)
            {
                UserProperties.RdbFilterSklad = RdbFilter.Pacient;
            }
            if (rdbUzivatel.Checked)
            {
                UserProperties.RdbFilterSklad = RdbFilter.Uzivatel;
            }
            if (rdbIcpe.Checked)
            {
                UserProperties.RdbFilterSklad = RdbFilter.Icpe;
            }
            if (rdbVsechny.Checked)
            {
                UserProperties.RdbFilterSklad = RdbFilter.Vse;
            }

            memoryCache.Start();
            // Setting 0 first removes every row, so CellValueNeeded is asked again for all cells
            // even when the new count equals the old one.
            dataGridView.RowCount = 0;
            dataGridView.RowCount = memoryCache.Rows;
            TraceHelper.WriteLine(this, "-", "loadData", "memory cache start");
            // Selects the last row, e.g. row 44 of 45, which also raises RowEnter and updates the
            // error panel.
            if (dataGridView.RowCount >= 1)
            {
                dataGridView.CurrentCell = dataGridView.Rows[dataGridView.RowCount - 1].Cells[0];
            }
            povolTlacitka();
            TraceHelper.WriteLine(this, "-", "loadData");
        }
        
        /// <summary>
        /// Detail and Prubeh read CurrentRow, so they stay disabled while the grid has no rows.
        /// </summary>
        private void povolTlacitka()
        {
            if (dataGridView.RowCount > 0)
            {
                btnDetail.Enabled = true;
                btnPrubeh.Enabled = true;
            }
            else
            {
                btnDetail.Enabled = false;
                btnPrubeh.Enabled = false;
            }
        }

        private void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            NeschopenkaGridRecord.dataGridView_CellPainting(sender, e);
        }

        private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "dataGridView_ColumnHeaderMouseClick");
            // Only Programmatic columns react; Typ and Stav are NotSortable and are ignored.
            if (dataGridView.Columns[e.ColumnIndex].SortMode == DataGridViewColumnSortMode.Programmatic)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Ascending flips to Descending; None or Descending becomes Ascending, so the
                // first click on a new column sorts ascending.
                if (dataGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                {
                    dataGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }
                else
                {
                    dataGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }
                for (int i = 0; i < dataGridView.ColumnCount; i++)
                {
                    if (i != e.ColumnIndex)
                    {
                        dataGridView.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                }
                // Stored in userProperties before the reload; this is what loadData and
                // SaveUserPreferences use.
                userProperties.SortColumnNameSklad = dataGridView.Columns[e.ColumnIndex].Name;
                userProperties.SortColumnOrderSklad = dataGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection;
                TraceHelper.WriteLine(this, "", "dataGridView_ColumnHeaderMouseClick", "load data");
                loadData();
                dataGridView.Refresh();
                Cursor.Current = Cursors.Default;
            }
            TraceHelper.WriteLine(this, "-", "dataGridView_ColumnHeaderMouseClick");
        }


        /// <summary>
        /// Shows the entered row's error text, read through the SQL client. A null record leaves
        /// the previous row's text in place.
        /// </summary>
        private void dataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "dataGridView_RowEnter");

            NeschopenkaGridRecord gridRecord = null;

            if (e.RowIndex < memoryCache.Rows)
            {
                gridRecord = (NeschopenkaGridRecord)memoryCache.RetrieveRow(e.RowIndex);
            }


            if (gridRecord != null)
            {
                ctrErrDetail.SetErrText(gridRecord.GetTextChyby(epnSqlClient));
            }

            TraceHelper.WriteLine(this, "-", "dataGridView_RowEnter");
        }

        private void btnDetail_Click(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "btnDetail_Click");
            NeschopenkaGridRecord record = null;
            // CurrentRow is dereferenced; this relies on the button being disabled while the grid
            // is empty.
            if (dataGridView.CurrentRow.Index < memoryCache.Rows)
            {
                record = (NeschopenkaGridRecord)memoryCache.RetrieveRow(dataGridView.CurrentRow.Index);
            }

            TraceHelper.WriteLine(this, "", "btnDetail_Click", "neschopenka");
            if (record != null)
            {
                TraceHelper.WriteLine(this, "", "btnDetail_Click", "neschopenka load");
                // The full record is loaded fresh from the database by Id, not taken from the
                // cached grid row.
                var neschopenka = new Neschopenka();
                neschopenka.LoadFromDb(epnSqlClient, record.Id);

                // Modal dialog owned by the window behind this control's handle; the using block
                // disposes it after it closes.
                using (NeschopenkaDetailFrm frm = new NeschopenkaDetailFrm())
                {
                    frm.EpnSqlClient = epnSqlClient;
                    frm.NeschopenkaProDetail = neschopenka;

                    TraceHelper.WriteLine(this, "", "btnDetail_Click", "show dialog");
                    frm.ShowDialog(UIHelper.WindowFromHandle(Handle));
                }
            }
            TraceHelper.WriteLine(this, "-", "btnDetail_Click");
        }
        private void btnPrubeh_Click(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "btnPrubeh_Click");
            NeschopenkaGridRecord record = null;
            if (dataGridView.CurrentRow.Index < memoryCache.Rows)
            {
                // Same lookup as Detail; the record chosen here is the one handed to the Prubeh
                // dialog.
                record = (NeschopenkaGridRecord)memoryCache.RetrieveRow(dataGridView.CurrentRow.Index);
            }

            TraceHelper.WriteLine(this, "", "btnPrubeh_Click", "neschopenka");
            if (record != null)
            {
                TraceHelper.WriteLine(this, "", "btnPrubeh_Click", "neschopenka load");
                var neschopenka = new Neschopenka();
                neschopenka.LoadFromDb(epnSqlClient, record.Id);

                using (NeschopenkaPrubehFrm frm = new NeschopenkaPrubehFrm())
                {
                    frm.EpnSqlClient = epnSqlClient;
                    frm.NeschopenkaProPrubeh = neschopenka;

                    TraceHelper.WriteLine(this, "", "btnPrubeh_Click", "show dialog");
                    frm.ShowDialog(UIHelper.WindowFromHandle(Handle));
                }
            }
            TraceHelper.WriteLine(this, "-", "btnPrubeh_Click");
        }

        /// <summary>
        /// CheckedChanged fires both for the radio being unchecked and for the one being checked;
        /// only the newly checked one reloads, and only when userInteract is set, so one switch
        /// gives one load.
        /// </summary>
        private void rdbPacient_CheckedChanged(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "rdbPacient_CheckedChanged");
            if (userInteract && rdbPacient.Checked)
            {
                TraceHelper.WriteLine(this, "", "rdbPacient_CheckedChanged", "Load data");
                loadData();
                dataGridView.Refresh();
                dataGridView.Focus();
            }
            TraceHelper.WriteLine(this, "-", "rdbPacient_CheckedChanged");
        }

        private void rdbUzivatel_CheckedChanged(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "rdbUzivatel_CheckedChanged");
            if (userInteract && rdbUzivatel.Checked)
            {
                TraceHelper.WriteLine(this, "", "rdbUzivatel_CheckedChanged", "Load data");
                loadData();
                dataGridView.Refresh();
                dataGridView.Focus();
            }
            TraceHelper.WriteLine(this, "-", "rdbUzivatel_CheckedChanged");
        }

        private void rdbIcpe_CheckedChanged(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "rdbIcpe_CheckedChanged");
            if (userInteract && rdbIcpe.Checked)
            {
                TraceHelper.WriteLine(this, "", "rdbIcpe_CheckedChanged", "load data");
                loadData();
                dataGridView.Refresh();
                dataGridView.Focus();
            }
            TraceHelper.WriteLine(this, "-", "rdbIcpe_CheckedChanged");
        }

        private void rdbVsechny_CheckedChanged(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "rdbVsechny_CheckedChanged");
            if (userInteract && rdbVsechny.Checked)
            {
                TraceHelper.WriteLine(this, "", "rdbVsechny_CheckedChanged", "Load data");
                loadData();
                dataGridView.Refresh();
                dataGridView.Focus();
            }
            TraceHelper.WriteLine(this, "-", "rdbVsechny_CheckedChanged");
        }

        /// <summary>
        /// Ignored while hidden or disabled; OnVisibleChanged loads the data anyway when the
        /// control is shown again.
        /// </summary>
        private void OnCtrFilterSetLoad_Click(object sender, EventArgs e)
        {
            if (Visible && Enabled)
            {
                TraceHelper.WriteLine(this, "+", "OnCtrFilterSetLoad_Click");
                loadData();
                dataGridView.Refresh();
                TraceHelper.WriteLine(this, "-", "OnCtrFilterSetLoad_Click");
            }
        }

        private void OnCtrFilterSet_UsersNeeded(object sender, CtrFilterUsersNeededEventArgs e)
        {
            e.UsersList = dataRetriever.LoadSeznamUzivateluFilter();
        }

        private void dataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // The right button makes the clicked row current before opening the menu, so the menu
            // item acts on that row.
            if (e.Button == MouseButtons.Right)
            {
                TraceHelper.WriteLine(this, "+", "dataGridView_MouseDown");
                var hitTest = dataGridView.HitTest(e.X, e.Y);
                // Column headers give row index -1 and are ignored; clicks on the row header
                // (column -1) select the row's first cell.
                if (hitTest.RowIndex >= 0)
                {
                    if (hitTest.ColumnIndex >= 0)
                    {
                        dataGridView.CurrentCell = dataGridView.Rows[hitTest.RowIndex].Cells[hitTest.ColumnIndex];
                    }
                    else
                    {
                        dataGridView.CurrentCell = dataGridView.Rows[hitTest.RowIndex].Cells[0];
                    }
                    // The resend item is enabled only for a cached record whose Aktivni is not
                    // Aktivni.
                    toolStripMenuOdeslatZnovu.Enabled = false;


                    if(dataGridView.CurrentRow.Index < memoryCache.Rows)
                    {
                        NeschopenkaGridRecord record = (NeschopenkaGridRecord)memoryCache.RetrieveRow(dataGridView.CurrentRow.Index);
                        if (record != null)
                        {
                            if (record.Aktivni != DataTableNeschopenkyAktivni.Aktivni)
                            {
                                toolStripMenuOdeslatZnovu.Enabled = true;
                            }
                        }
                    }


                    contextMenuRowGrid.Show(dataGridView, new System.Drawing.Point(e.X, e.Y));
                }
                TraceHelper.WriteLine(this, "-", "dataGridView_MouseDown");
            }
        }

        /// <summary>
        /// Resends the current record: reloads it from the database, checks it belongs to the
        /// user's IČPE, asks a state-specific question and then a general one, and only after two
        /// Yes answers resets it to an active, prepared second sending.
        /// </summary>
        private void toolStripMenuOdeslatZnovu_Click(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "toolStripMenuOdeslatZnovu_Click");

            NeschopenkaGridRecord record = null;

            if (dataGridView.CurrentRow.Index < memoryCache.Rows)
            {
                record = (NeschopenkaGridRecord)memoryCache.RetrieveRow(dataGridView.CurrentRow.Index);
            }

            Neschopenka neschopenka = null;
            if (record != null)
            {
                neschopenka = new Neschopenka();
                neschopenka.LoadFromDb(epnSqlClient, record.Id);
            }           
            if (neschopenka != null)
            {
                bool Ok = false;

                // The message shows the record's own OdesilaIcpe, the only IČPE allowed to change
                // it.
                if (!neschopenka.EnabledForIcpe(userProperties.Icpe))
                {
                    MessageBox.Show(UIHelper.WindowFromHandle(this.Handle), "S touto neschopenkou může manipulovat pouze uživatel s IČPE " + neschopenka.OdesilaIcpe.ToString() + ".", UIHelper.HostProduct, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Only Dokonceno, VymazalModul and VymazalUser can be resent; any other state
                    // silently leaves Ok false.
                    switch (neschopenka.Aktivni)
                    {
                        case DataTableNeschopenkyAktivni.Dokonceno:

                            StringBuilder s1 = new StringBuilder();
                            s1.Append("Neschopenka číslo ");
                            s1.Append(NeschopenkaGridRecord.FormatCisloPn(neschopenka.VystavilIcpe, neschopenka.VystavilPorCislo, neschopenka.VystavilCpn));
                            s1.Append(" pro ");
                            s1.Append(neschopenka.PacientPrijmeniJmeno);
                            s1.Append(" byla na ČSSZ přijata.");
                            s1.Append(" Opravdu ji chcete zařadit znovu do odeslání?");

                            // YesNoCancel: both No and Cancel decline.
                            if (MessageBox.Show(UIHelper.WindowFromHandle(this.Handle), s1.ToString(), UIHelper.HostProduct, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                Ok = true;
                            }
                            break;

                        case DataTableNeschopenkyAktivni.VymazalModul:
                            StringBuilder s2 = new StringBuilder();
                            s2.Append("Neschopenka číslo ");
                            s2.Append(NeschopenkaGridRecord.FormatCisloPn(neschopenka.VystavilIcpe, neschopenka.VystavilPorCislo, neschopenka.VystavilCpn));
                            s2.Append(" pro ");
                            s2.Append(neschopenka.PacientPrijmeniJmeno);
                            s2.Append(" již byla nahrazena novějším podáním.");
                            s2.Append(" Opravdu ji chcete zařadit znovu do odeslání?");

                            if (MessageBox.Show(UIHelper.WindowFromHandle(this.Handle), s2.ToString(), UIHelper.HostProduct, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                Ok = true;
                            }
                            break;

                        case DataTableNeschopenkyAktivni.VymazalUser:
                            StringBuilder s3 = new StringBuilder();
                            s3.Append("Neschopenka číslo ");
                            s3.Append(NeschopenkaGridRecord.FormatCisloPn(neschopenka.VystavilIcpe, neschopenka.VystavilPorCislo, neschopenka.VystavilCpn));
                            s3.Append(" pro ");
                            s3.Append(neschopenka.PacientPrijmeniJmeno);
                            s3.Append(" byla smazána uživatelem.");
                            s3.Append(" Chcete zařadit zpět do odeslání?");

                            if (MessageBox.Show(UIHelper.WindowFromHandle(this.Handle), s3.ToString(), UIHelper.HostProduct, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                Ok = true;
                            }
                            break;

                        default:
                            Ok = false;
                            break;
                    }
                }

                if (Ok)
                {
                    // Second confirmation for every allowed state; anything but Yes cancels the
                    // resend.
                    if (MessageBox.Show(UIHelper.WindowFromHandle(this.Handle), "Nové odeslání neschopenky je určeno pouze pro řešení vyjímečných situací a běžně není potřeba. Opravdu chcete odeslat neschopenku znovu?", UIHelper.HostProduct, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                    {
                        Ok = false;
                    }
                }

                if (Ok)
                {
                    // The history text is built before SetStavCssz, so it records the old state;
                    // moving it after that call would record Pripraveno.
                    neschopenka.SetHistorie(epnSqlClient, "Změna z " + neschopenka.StavCssz.ToString()+", odeslat znovu ("+userProperties.UserJmeno.Trim()+")");
                    neschopenka.SetDruhyOdeslani(epnSqlClient, DataTableNeschopenkyDruhyOdeslani.Druhy);
                    neschopenka.SetAktivni(epnSqlClient, DataTableNeschopenkyAktivni.Aktivni);
                    neschopenka.SetStavCssz(epnSqlClient, DataTableNeschopenkyStavCssz.Pripraveno);
                    // Copies the new values into the cached row so the grid and painting show the
                    // change without restarting the cache.
                    record.Aktivni = neschopenka.Aktivni;
                    record.StavCssz = neschopenka.StavCssz;
                    record.Opravna = neschopenka.Opravna;
                }
                // refresh the screen
                var currentCell = dataGridView.CurrentCell;
                // Clearing and restoring CurrentCell raises RowEnter again, refreshing the error
                // panel for the same row; this runs even when the resend was declined.
                dataGridView.CurrentCell = null;
                dataGridView.CurrentCell = currentCell;
                dataGridView.Refresh();
            }

            TraceHelper.WriteLine(this, "-", "toolStripMenuOdeslatZnovu_Click");

        }
    }
}
