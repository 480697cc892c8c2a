/*
 * Shows in a grid the records that DataRetriever.LoadDataPrubeh puts into dsNeschopenka for the
 * Neschopenka passed through NeschopenkaProPrubeh. Above the grid it shows a patient header, and
 * below it an error panel for the selected row. The host must set EpnSqlClient and
 * NeschopenkaProPrubeh before calling OnShown, which runs loadData; the filter control's load
 * event and the column-header click handler run loadData again. The sort column and order are kept
 * in fields that the grid's Sorted event updates, and they are applied again after each load.
 * These fields, the column widths and the scaling factor are saved and restored through
 * FormPreferencesWrapper. btnDetail reloads the current row's record from the database and opens
 * it in a modal detail form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using valvivex.eneschopenka.Persistor;
using valvivex.eNeschopenka.UI.Components;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using valvivex.eneschopenka.Tools.UI.Common;
using valvivex.eneschopenka.Tools.UI;
using valvivex.eneschopenka.UI.Fronta;
using valvivex.eneschopenka.UI.GridSupport;
using valvivex.eneschopenka.UI.NeschopenkaDetail;

namespace valvivex.eneschopenka.UI.NeschopenkaPrubeh

{
    public class CtrPrubeh : UserControl
    {
        internal class DsNeschopenka : SortedCollection<INeschopenkaGridRecord> { }

        /// <summary>
        /// Used for row error texts and detail loading; the EpnSqlClient setter also passes it to
        /// dataRetriever, so both work with the same client.
        /// </summary>
        private EpnSqlClient epnSqlClient;
        /// <summary>
        /// True while loadData runs, so dataGridView_RowEnter does not fetch error texts for rows
        /// that are entered while the grid is being refilled.
        /// </summary>
        private bool loadingData = false;
        private DataRetriever dataRetriever = new DataRetriever();

        /// <summary>
        /// Keys under which the wrapper stores this control's column layout, scaling factor and
        /// sort state.
        /// </summary>
        private const string _ENESCHOPENKA_PRUBEH_COLUMN_INFO_KEY = "EneschopenkaPrubehColumnInfoKey";
        private const string _ENESCHOPENKA_PRUBEH_SCALING_FACTOR = "EneschopenkaPrubehScalingFactor";
        private const string _ENESCHOPENKA_PRUBEH_SORT_ORDER = "EneschopenkaPrubehSortOrder";
        private const string _ENESCHOPENKA_PRUBEH_SORT_COLUMN = "EneschopenkaPrubehSortColumn";

        // ukládám stav sortu v gridu, aby bylo možno ho obnovit
        private SortOrder sortColumnOrderGrid = SortOrder.None;
        /// <summary>
        /// Both sort fields are written by dataGridView_Sorted and RestoreUserPreferences, and read
        /// by loadData and SaveUserPreferences.
        /// </summary>
        private string sortColumnNameGrid = "";

        /// <summary>
        /// Must be set through NeschopenkaProPrubeh before loadData runs, otherwise loadData
        /// throws.
        /// </summary>
        private Neschopenka neschopenkaProPrubeh = null;

        #region Constructor, Initialize

        public CtrPrubeh()
        {
            InitializeComponent();

            // tady nastavim sirky a vysky do velikosti odpovidajici typu na ktery jsem ho pripil
            // tohle se dela tady na spravne pouziti Designeru grafickeho prostredi
            for (int i = 0; i < dataGridView.ColumnCount; i++)
            {
                // The scaling factor is treated as a percentage, e.g. factor 125 turns a designer
                // width of 108 into (int)(1.25 * 108) = 135.
                dataGridView.Columns[i].Width = (int)((double)(UIHelper.FormScalingFactor) * 0.01 * dataGridView.Columns[i].Width);
            }

            // Starts with an empty error panel until a row is entered.
            ctrErrDetail.SetErrText("");

            // When the filter control's load is clicked, OnCtrFilterSetLoad_Click reloads the
            // data.
            ctrFilterSet.CtrFilterSet_LoadClick += new EventHandler(OnCtrFilterSetLoad_Click);

            TraceHelper.WriteLine(this, "-", "CtrPrubeh konstruktor");
        }

        #endregion

        #region User Preferences

        // při ukončování aplikace je uložen scaling faktor, šířky sloupců pracujícího gridu
        internal void SaveUserPreferences(FormPreferencesWrapper w)
        {
            try
            {
                TraceHelper.WriteLine(this, "+", "SaveUserPreferences");

                if (w != null)
                {
                    ColumnInfoCol ciInfo = dataGridView.GetColumnInfo(); // ColumnInfoCol tvoří kolekci informaci o sloupcich
                    string s = null;
                    // With no column info, s stays null and null is stored under the key, which
                    // RestoreUserPreferences then skips.
                    if ((ciInfo != null) && (ciInfo.Count > 0))
                    {
                        // převed na string v xml formátu
                        s = ((IXmlPersist)new XmlPersistor<ColumnInfoCol>(ciInfo)).ToXml();
                    }
                    w[_ENESCHOPENKA_PRUBEH_COLUMN_INFO_KEY] = s;
                    // The current factor is saved with the widths so that RestoreUserPreferences
                    // can rescale them if the factor has changed by the next start.
                    w[_ENESCHOPENKA_PRUBEH_SCALING_FACTOR] = ConversionHelper.ToString(UIHelper.FormScalingFactor);

                    w[_ENESCHOPENKA_PRUBEH_SORT_ORDER] = ConversionHelper.ToString(sortColumnOrderGrid);
                    w[_ENESCHOPENKA_PRUBEH_SORT_COLUMN] = sortColumnNameGrid;

                    w.Save(); // v tomto místě se teprve provedou změny na Preferences.Default, které udělal předcházející kód
                }

                TraceHelper.WriteLine(this, "-", "SaveUserPreferences");

            }
            catch (Exception exc)
            {
                TraceHelper.WriteLine(this, "x", "SaveUserPreferences", exc);
            }
        }

        // při startu aplikace je načten scaling faktor, šířky sloupců pracujícího gridu
        internal void RestoreUserPreferences(FormPreferencesWrapper w)
        {
            try
            {
                TraceHelper.WriteLine(this, "+", "RestoreUserPreferences");
                if (w != null)
                {
                    // načíst scaling factor
                    int scalingFactor = 0;
                    // A missing or non-numeric value leaves scalingFactor at 0, which skips
                    // rescaling below.
                    int.TryParse(w[_ENESCHOPENKA_PRUBEH_SCALING_FACTOR], out scalingFactor);

                    string s = w[_ENESCHOPENKA_PRUBEH_COLUMN_INFO_KEY];
                    if (!string.IsNullOrEmpty(s))
                    {
                        ColumnInfoCol ciInfo = XmlPersistor<ColumnInfoCol>.CreateObjectFromXml(s);
                        if (ciInfo != null)
                        {
                            // prepočítat šířky sloupců aby odpovídaly aktuálnímu scaling factoru
                            if (scalingFactor != 0 && scalingFactor != UIHelper.FormScalingFactor)
                            {
                                foreach (var inf in ciInfo)
                                {
                                    // Example: widths saved at factor 100 and restored at 125 turn
                                    // width 80 into 125 * 80 / 100 = 100.
                                    inf.Width =
                                        (int)
                                        ((float)(UIHelper.FormScalingFactor) * (float)inf.Width / (float)scalingFactor);
                                }
                            }
                            // Restored column info is applied here; any sort state is applied
                            // later, by loadData.
                            dataGridView.ApplyColumnInfo(ciInfo);
                        }
                    }

                    sortColumnOrderGrid = ConversionHelper.ToSortOrder(w[_ENESCHOPENKA_PRUBEH_SORT_ORDER]);
                    sortColumnNameGrid = w[_ENESCHOPENKA_PRUBEH_SORT_COLUMN];
                }
                TraceHelper.WriteLine(this, "-", "RestoreUserPreferences");

            }
            catch (Exception exc)
            {
                TraceHelper.WriteLine(this, "x", "RestoreUserPreferences", exc);
            }
        }

        #endregion

        // vytáhne informace o parent formu a nastaví tlačítka formu
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Needs ParentForm to exist; both Enter and Esc then trigger btnZavri.
            this.ParentForm.AcceptButton = this.btnZavri;
            this.ParentForm.CancelButton = this.btnZavri;
        }

        /// <summary>
        /// Entry point called by the host after the control is shown; EpnSqlClient and
        /// NeschopenkaProPrubeh must already be set.
        /// </summary>
        internal void OnShown()
        {
            TraceHelper.WriteLine(this, "+", "OnShown");

            loadData();
            dataGridView.Focus();

            TraceHelper.WriteLine(this, "-", "OnShown");
        }

        internal EpnSqlClient EpnSqlClient
        {
            get { return epnSqlClient; }
            set { epnSqlClient = value; dataRetriever.EpnSqlClient = epnSqlClient; }
        }

        internal Neschopenka NeschopenkaProPrubeh
        {
            set { neschopenkaProPrubeh = value; }
        }

        // Event Handlery

        private void btnZavri_Click(object sender, EventArgs e)
        {
            // x tlačítko okna nastavuje dialog result na Cancel, zde to nastavím také
            this.ParentForm.Close();
        }

        #region Data Loading

        /// <summary>
        /// Order matters: set the flag, fill dsNeschopenka, sort it, fill the header labels from
        /// the Neschopenka and the loaded rows, update the button, then clear the flag.
        /// </summary>
        private void loadData()
        {
            TraceHelper.WriteLine(this, "+", "loadData");

            loadingData = true;

            if (neschopenkaProPrubeh == null)
            {
                // No try/catch here, so the exception reaches whoever called loadData.
                throw new ArgumentNullException("Není nastavena neschopenka pro kterou se dělá průběh");
            }

            // Refills the grid's data source and passes the filter control's DeletedChecked state
            // along.
            dataRetriever.LoadDataPrubeh(dsNeschopenka, neschopenkaProPrubeh, ctrFilterSet.DeletedChecked);

            dataGridView.Sort(sortColumnNameGrid, sortColumnOrderGrid, vznikDataGridViewTextBoxColumn); // pokud sortColumnNameGrid nemá správnou hodnotu, tak se přešortuje podle vzniku

            // načtu jméno a údaje pacienta
            StringBuilder sbIdent = new StringBuilder();
            // Values of 9 characters or more are split after the sixth one, e.g. "123456789"
            // becomes "123456/789". Shorter values are only trimmed.
            if (neschopenkaProPrubeh.PacientRC.Length >= 9)
            {
                sbIdent.Append(neschopenkaProPrubeh.PacientRC.Substring(0, 6));
                sbIdent.Append("/");
                sbIdent.Append(neschopenkaProPrubeh.PacientRC.Substring(6).TrimEnd());
            }
            else
            {
                sbIdent.Append(neschopenkaProPrubeh.PacientRC.Trim());
            }
            sbIdent.Append(", ");
            sbIdent.Append(neschopenkaProPrubeh.PacientPrijmeniJmeno);
            lblIdentifikacePacienta.Text = sbIdent.ToString();

            // An empty result shows "?"; otherwise the number is taken from the first record in
            // the sorted collection.
            if (dsNeschopenka.Count == 0)
            {
                lblCisloPn.Text = "?";
            }
            else
            {
                lblCisloPn.Text = dsNeschopenka[0].GridCisloPn;
            }

            // Stays true only if every loaded record has the same PacientRC and
            // PacientPrijmeniJmeno as the Neschopenka given. An empty collection also leaves it
            // true, so the warning label stays hidden.
            bool jednoznacne = true;
            foreach (var dsr in dsNeschopenka)
            {
                if (dsr.PacientRC != neschopenkaProPrubeh.PacientRC ||
                    dsr.PacientPrijmeniJmeno != neschopenkaProPrubeh.PacientPrijmeniJmeno)
                {
                    jednoznacne = false;
                    break;
                }
            }
            if (jednoznacne)
            {
                lblNejednoznacne.Visible = false;
            }
            else
            {
                lblNejednoznacne.Visible = true;
            }

            // Called after the reload so that the Detail button matches the new row count.
            povolTlacitka();

            loadingData = false;

            TraceHelper.WriteLine(this, "-", "loadData");
        }
        #endregion

        private void povolTlacitka()
        {
            // Detail needs a current row, so it is enabled only while the grid has rows.
            if (dataGridView.RowCount > 0)
            {
                btnDetail.Enabled = true;
            }
            else
            {
                btnDetail.Enabled = false;
            }
        }

        private void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Painting is handed to a static method of NeschopenkaGridRecord.
            NeschopenkaGridRecord.dataGridView_CellPainting(sender, e);
        }

        private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "dataGridView_ColumnHeaderMouseClick");

            // Acts only on columns with programmatic sorting. Ascending flips to descending and
            // any other state becomes ascending. All other headers lose their glyph, and then the
            // data is reloaded.
            if (dataGridView.Columns[e.ColumnIndex].SortMode ==
                DataGridViewColumnSortMode.Programmatic)
            {
                Cursor.Current = Cursors.WaitCursor;

                if (dataGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection
                    == SortOrder.Ascending)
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

                TraceHelper.WriteLine(this, "", "dataGridView_ColumnHeaderMouseClick", "load data");

                // teprve teď dojde k implementovanému dosortování podle správného sloupce
                loadData();

                dataGridView.Refresh();

                Cursor.Current = Cursors.Default;
            }

            TraceHelper.WriteLine(this, "-", "dataGridView_ColumnHeaderMouseClick");
        }

        private void dataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "dataGridView_RowEnter");

            // Skipped during loadData, and for rows with no bound item.
            if (loadingData == false && ((DataGridView)sender).Rows[e.RowIndex].DataBoundItem != null)
            {
                NeschopenkaGridRecord ngr = (NeschopenkaGridRecord)((DataGridView)sender).Rows[e.RowIndex].DataBoundItem;

                // The error text is fetched through epnSqlClient each time a row is entered.
                ctrErrDetail.SetErrText(ngr.GetTextChyby(epnSqlClient));
            }

            TraceHelper.WriteLine(this, "-", "dataGridView_RowEnter");
        }

        private void dataGridView_Sorted(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "dataGridView_Sorted");
            // Stores the sort state that the next loadData and SaveUserPreferences use.
            sortColumnNameGrid = dataGridView.SortedColumn.Name;
            sortColumnOrderGrid = dataGridView.SortOrder;
        }

        private void btnDetail_Click(object sender, EventArgs e)
        {
            TraceHelper.WriteLine(this, "+", "btnDetail_Click");

            // CurrentRow is null when the grid is empty, so nothing opens then.
            if (dataGridView.CurrentRow != null)
            {
                NeschopenkaGridRecord ngr = (NeschopenkaGridRecord)dataGridView.CurrentRow.DataBoundItem;

                // The record is loaded again from the database by Id, not taken from the grid row,
                // so the detail form gets a full Neschopenka.
                Neschopenka ng = new Neschopenka();
                ng.LoadFromDb(epnSqlClient, ngr.Id);

                // The using block disposes the modal form after it closes; its owner is the window
                // behind this control's handle.
                using (NeschopenkaDetailFrm pn = new NeschopenkaDetailFrm())
                {
                    pn.EpnSqlClient = epnSqlClient;
                    pn.NeschopenkaProDetail = ng;
                    TraceHelper.WriteLine(this, "", "btnDetail_Click", "show dialog");
                    pn.ShowDialog(UIHelper.WindowFromHandle(this.Handle));
                }
            }
            TraceHelper.WriteLine(this, "-", "btnDetail_Click");
        }

        private void OnCtrFilterSetLoad_Click(object sender, EventArgs e)
        {
            // Ignores the event unless the control is visible and enabled.
            if (this.Visible && this.Enabled)
            {
                TraceHelper.WriteLine(this, "+", "OnCtrFilterSetLoad_Click");

                loadData();
                dataGridView.Refresh();
                dataGridView.Focus();

                TraceHelper.WriteLine(this, "-", "OnCtrFilterSetLoad_Click");
            }
        }

        #region Component Designer generated code

        private IContainer components = null;
        private Panel pnlMain;
        private RoundCornerPanel pnlPage;
        private Panel pnlButton;
        private ToolTip toolTip1;
        private RoundCornerPanel pnlRoundGrid;
        private CtrErrDetail ctrErrDetail;
        private Panel pnlProuzekMeziGridemAErrorem;
        private Panel pnlPredFiltrem;
        protected internal Button btnZavri;
        private Button btnDetail;
        private CtrUserFilterPrubeh ctrFilterSet;
        private Panel pnlIdentifikace;
        private Label lblCisloPn;
        private Label lblIdentifikacePacienta;
        private Label lblNejednoznacne;
        /// <summary>
        /// The grid's DataSource; loadData fills it through dataRetriever and reads it for the
        /// header labels.
        /// </summary>
        private global::valvivex.eneschopenka.UI.Fronta.DsNeschopenka dsNeschopenka;
        private Grid dataGridView;
        private DataGridViewTextBoxColumn typDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn gridStavPnDataGridViewTextBoxColumn;
        /// <summary>
        /// Passed to dataGridView.Sort in loadData as the fallback sort column.
        /// </summary>
        private DataGridViewTextBoxColumn vznikDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn odesilaIcpeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn userJmenoDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn odeslaniDataGridViewTextBoxColumn;

        /// <summary>
        /// Disposes the components container, which owns toolTip1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is false, so only the six declared columns are shown. Their widths
        /// set here are the base that the constructor scales, and the grid's CellPainting, RowEnter
        /// and Sorted handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle icpeCellStyle = new DataGridViewCellStyle();
            this.pnlMain = new Panel();
            this.pnlPage = new RoundCornerPanel();
            this.pnlRoundGrid = new RoundCornerPanel();
            this.dataGridView = new Grid();
            this.typDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.gridStavPnDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.vznikDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.odesilaIcpeDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.userJmenoDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.odeslaniDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.dsNeschopenka = new global::valvivex.eneschopenka.UI.Fronta.DsNeschopenka();
            this.pnlProuzekMeziGridemAErrorem = new Panel();
            this.ctrErrDetail = new CtrErrDetail();
            this.pnlIdentifikace = new Panel();
            this.lblNejednoznacne = new Label();
            this.lblCisloPn = new Label();
            this.lblIdentifikacePacienta = new Label();
            this.pnlButton = new Panel();
            this.ctrFilterSet = new CtrUserFilterPrubeh();
            this.pnlPredFiltrem = new Panel();
            this.btnDetail = new Button();
            this.btnZavri = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.pnlMain.SuspendLayout();
            this.pnlPage.SuspendLayout();
            this.pnlRoundGrid.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView)).BeginInit();
            this.pnlIdentifikace.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.pnlPredFiltrem.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlMain
            //
            this.pnlMain.BackColor = Color.White;
            this.pnlMain.Controls.Add(this.pnlPage);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(650, 602);
            this.pnlMain.TabIndex = 0;
            //
            // pnlPage
            //
            this.pnlPage.BackColor = Color.FromArgb(237, 244, 255);
            this.pnlPage.BorderColor = Color.FromArgb(141, 197, 230);
            this.pnlPage.Controls.Add(this.pnlRoundGrid);
            this.pnlPage.Controls.Add(this.pnlProuzekMeziGridemAErrorem);
            this.pnlPage.Controls.Add(this.ctrErrDetail);
            this.pnlPage.Controls.Add(this.pnlIdentifikace);
            this.pnlPage.Controls.Add(this.pnlButton);
            this.pnlPage.Dock = DockStyle.Fill;
            this.pnlPage.Location = new Point(0, 0);
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.Padding = new Padding(10);
            this.pnlPage.Size = new Size(650, 602);
            this.pnlPage.TabIndex = 0;
            //
            // pnlRoundGrid
            //
            this.pnlRoundGrid.BackColor = Color.FromArgb(141, 197, 230);
            this.pnlRoundGrid.BorderColor = Color.FromArgb(141, 197, 230);
            this.pnlRoundGrid.Controls.Add(this.dataGridView);
            this.pnlRoundGrid.Dock = DockStyle.Fill;
            this.pnlRoundGrid.Location = new Point(10, 34);
            this.pnlRoundGrid.Name = "pnlRoundGrid";
            this.pnlRoundGrid.Padding = new Padding(7);
            this.pnlRoundGrid.Size = new Size(527, 472);
            this.pnlRoundGrid.TabIndex = 2;
            //
            // dataGridView
            //
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.AutoGenerateColumns = false;
            this.dataGridView.BackgroundColor = Color.White;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.typDataGridViewTextBoxColumn,
                this.gridStavPnDataGridViewTextBoxColumn,
                this.vznikDataGridViewTextBoxColumn,
                this.odesilaIcpeDataGridViewTextBoxColumn,
                this.userJmenoDataGridViewTextBoxColumn,
                this.odeslaniDataGridViewTextBoxColumn});
            this.dataGridView.DataSource = this.dsNeschopenka;
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.Location = new Point(7, 7);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new Size(513, 458);
            this.dataGridView.StandardTab = true;
            this.dataGridView.TabIndex = 1;
            this.dataGridView.CellPainting += new DataGridViewCellPaintingEventHandler(this.dataGridView_CellPainting);
            this.dataGridView.RowEnter += new DataGridViewCellEventHandler(this.dataGridView_RowEnter);
            this.dataGridView.Sorted += new EventHandler(this.dataGridView_Sorted);
            //
            // typDataGridViewTextBoxColumn
            //
            this.typDataGridViewTextBoxColumn.DataPropertyName = "Typ";
            this.typDataGridViewTextBoxColumn.HeaderText = "Typ";
            this.typDataGridViewTextBoxColumn.Name = "typDataGridViewTextBoxColumn";
            this.typDataGridViewTextBoxColumn.ReadOnly = true;
            this.typDataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.typDataGridViewTextBoxColumn.Width = 30;
            //
            // gridStavPnDataGridViewTextBoxColumn
            //
            this.gridStavPnDataGridViewTextBoxColumn.DataPropertyName = "GridStavPn";
            this.gridStavPnDataGridViewTextBoxColumn.HeaderText = "Stav";
            this.gridStavPnDataGridViewTextBoxColumn.Name = "gridStavPnDataGridViewTextBoxColumn";
            this.gridStavPnDataGridViewTextBoxColumn.ReadOnly = true;
            this.gridStavPnDataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.gridStavPnDataGridViewTextBoxColumn.Width = 30;
            //
            // vznikDataGridViewTextBoxColumn
            //
            this.vznikDataGridViewTextBoxColumn.DataPropertyName = "Vznik";
            this.vznikDataGridViewTextBoxColumn.HeaderText = "Vznik";
            this.vznikDataGridViewTextBoxColumn.Name = "vznikDataGridViewTextBoxColumn";
            this.vznikDataGridViewTextBoxColumn.ReadOnly = true;
            this.vznikDataGridViewTextBoxColumn.Width = 108;
            //
            // odesilaIcpeDataGridViewTextBoxColumn
            //
            this.odesilaIcpeDataGridViewTextBoxColumn.DataPropertyName = "OdesilaIcpe";
            icpeCellStyle.Format = "########00000000";
            this.odesilaIcpeDataGridViewTextBoxColumn.DefaultCellStyle = icpeCellStyle;
            this.odesilaIcpeDataGridViewTextBoxColumn.HeaderText = "IČPE";
            this.odesilaIcpeDataGridViewTextBoxColumn.Name = "odesilaIcpeDataGridViewTextBoxColumn";
            this.odesilaIcpeDataGridViewTextBoxColumn.ReadOnly = true;
            this.odesilaIcpeDataGridViewTextBoxColumn.Width = 70;
            //
            // userJmenoDataGridViewTextBoxColumn
            //
            this.userJmenoDataGridViewTextBoxColumn.DataPropertyName = "UserJmeno";
            this.userJmenoDataGridViewTextBoxColumn.HeaderText = "Uživatel";
            this.userJmenoDataGridViewTextBoxColumn.Name = "userJmenoDataGridViewTextBoxColumn";
            this.userJmenoDataGridViewTextBoxColumn.ReadOnly = true;
            //
            // odeslaniDataGridViewTextBoxColumn
            //
            this.odeslaniDataGridViewTextBoxColumn.DataPropertyName = "Odeslani";
            this.odeslaniDataGridViewTextBoxColumn.HeaderText = "Odeslání";
            this.odeslaniDataGridViewTextBoxColumn.Name = "odeslaniDataGridViewTextBoxColumn";
            this.odeslaniDataGridViewTextBoxColumn.ReadOnly = true;
            this.odeslaniDataGridViewTextBoxColumn.Width = 108;
            //
            // dsNeschopenka
            //
            this.dsNeschopenka.AllowEdit = true;
            this.dsNeschopenka.AllowNew = false;
            this.dsNeschopenka.AllowRemove = true;
            this.dsNeschopenka.RaiseListChangedEvents = true;
            //
            // pnlProuzekMeziGridemAErrorem
            //
            this.pnlProuzekMeziGridemAErrorem.Dock = DockStyle.Bottom;
            this.pnlProuzekMeziGridemAErrorem.Location = new Point(10, 506);
            this.pnlProuzekMeziGridemAErrorem.Name = "pnlProuzekMeziGridemAErrorem";
            this.pnlProuzekMeziGridemAErrorem.Size = new Size(527, 5);
            this.pnlProuzekMeziGridemAErrorem.TabIndex = 6;
            //
            // ctrErrDetail
            //
            this.ctrErrDetail.Dock = DockStyle.Bottom;
            this.ctrErrDetail.Location = new Point(10, 511);
            this.ctrErrDetail.Name = "ctrErrDetail";
            this.ctrErrDetail.Size = new Size(527, 81);
            this.ctrErrDetail.TabIndex = 3;
            //
            // pnlIdentifikace
            //
            this.pnlIdentifikace.Controls.Add(this.lblNejednoznacne);
            this.pnlIdentifikace.Controls.Add(this.lblCisloPn);
            this.pnlIdentifikace.Controls.Add(this.lblIdentifikacePacienta);
            this.pnlIdentifikace.Dock = DockStyle.Top;
            this.pnlIdentifikace.Location = new Point(10, 10);
            this.pnlIdentifikace.Name = "pnlIdentifikace";
            this.pnlIdentifikace.Size = new Size(527, 24);
            this.pnlIdentifikace.TabIndex = 7;
            //
            // lblNejednoznacne
            //
            this.lblNejednoznacne.AutoSize = true;
            this.lblNejednoznacne.Dock = DockStyle.Top;
            this.lblNejednoznacne.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lblNejednoznacne.ForeColor = Color.Red;
            this.lblNejednoznacne.Location = new Point(125, 0);
            this.lblNejednoznacne.Name = "lblNejednoznacne";
            this.lblNejednoznacne.Size = new Size(110, 15);
            this.lblNejednoznacne.TabIndex = 2;
            this.lblNejednoznacne.Text = "Není všude stejné!";
            this.toolTip1.SetToolTip(this.lblNejednoznacne, "Rodná čísla nebo jména nejsou stejná ve všech záznamech.");
            //
            // lblCisloPn
            //
            this.lblCisloPn.AutoSize = true;
            this.lblCisloPn.Dock = DockStyle.Right;
            this.lblCisloPn.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCisloPn.Location = new Point(473, 0);
            this.lblCisloPn.Name = "lblCisloPn";
            this.lblCisloPn.Size = new Size(54, 15);
            this.lblCisloPn.TabIndex = 1;
            this.lblCisloPn.Text = "Číslo PN";
            this.toolTip1.SetToolTip(this.lblCisloPn, "Číslo PN");
            //
            // lblIdentifikacePacienta
            //
            this.lblIdentifikacePacienta.AutoSize = true;
            this.lblIdentifikacePacienta.Dock = DockStyle.Left;
            this.lblIdentifikacePacienta.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblIdentifikacePacienta.Location = new Point(0, 0);
            this.lblIdentifikacePacienta.Name = "lblIdentifikacePacienta";
            this.lblIdentifikacePacienta.Size = new Size(125, 15);
            this.lblIdentifikacePacienta.TabIndex = 0;
            this.lblIdentifikacePacienta.Text = "Identifikace pacienta";
            this.toolTip1.SetToolTip(this.lblIdentifikacePacienta, "Rodné číslo, příjmení a jméno pacienta ");
            //
            // pnlButton
            //
            this.pnlButton.Controls.Add(this.ctrFilterSet);
            this.pnlButton.Controls.Add(this.pnlPredFiltrem);
            this.pnlButton.Dock = DockStyle.Right;
            this.pnlButton.Location = new Point(537, 10);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new Size(103, 582);
            this.pnlButton.TabIndex = 1;
            //
            // ctrFilterSet
            //
            this.ctrFilterSet.Dock = DockStyle.Top;
            this.ctrFilterSet.Location = new Point(0, 62);
            this.ctrFilterSet.Name = "ctrFilterSet";
            this.ctrFilterSet.Size = new Size(103, 349);
            this.ctrFilterSet.TabIndex = 6;
            //
            // pnlPredFiltrem
            //
            this.pnlPredFiltrem.Controls.Add(this.btnDetail);
            this.pnlPredFiltrem.Controls.Add(this.btnZavri);
            this.pnlPredFiltrem.Dock = DockStyle.Top;
            this.pnlPredFiltrem.Location = new Point(0, 0);
            this.pnlPredFiltrem.Name = "pnlPredFiltrem";
            this.pnlPredFiltrem.Size = new Size(103, 62);
            this.pnlPredFiltrem.TabIndex = 5;
            //
            // btnDetail
            //
            this.btnDetail.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnDetail.BackColor = Color.FromArgb(141, 197, 230);
            this.btnDetail.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnDetail.ForeColor = Color.FromArgb(20, 61, 90);
            this.btnDetail.Location = new Point(5, 28);
            this.btnDetail.Margin = new Padding(2);
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.Size = new Size(96, 24);
            this.btnDetail.TabIndex = 5;
            this.btnDetail.Text = "D&etail";
            this.toolTip1.SetToolTip(this.btnDetail, "Zobrazit detail záznamu neschopenky");
            this.btnDetail.UseVisualStyleBackColor = true;
            this.btnDetail.Click += new EventHandler(this.btnDetail_Click);
            //
            // btnZavri
            //
            this.btnZavri.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnZavri.BackColor = Color.FromArgb(141, 197, 230);
            this.btnZavri.DialogResult = DialogResult.Cancel;
            this.btnZavri.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnZavri.ForeColor = Color.FromArgb(20, 61, 90);
            this.btnZavri.Location = new Point(5, 0);
            this.btnZavri.Margin = new Padding(2);
            this.btnZavri.Name = "btnZavri";
            this.btnZavri.Size = new Size(96, 24);
            this.btnZavri.TabIndex = 3;
            this.btnZavri.Text = "&Zavři";
            this.toolTip1.SetToolTip(this.btnZavri, "Zavřít okno");
            this.btnZavri.UseVisualStyleBackColor = true;
            this.btnZavri.Click += new EventHandler(this.btnZavri_Click);
            //
            // CtrPrubeh
            //
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.pnlMain);
            this.Name = "CtrPrubeh";
            this.Size = new Size(650, 602);
            this.pnlMain.ResumeLayout(false);
            this.pnlPage.ResumeLayout(false);
            this.pnlRoundGrid.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView)).EndInit();
            this.pnlIdentifikace.ResumeLayout(false);
            this.pnlIdentifikace.PerformLayout();
            this.pnlButton.ResumeLayout(false);
            this.pnlPredFiltrem.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
