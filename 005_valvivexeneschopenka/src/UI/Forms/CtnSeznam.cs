/*
 * Loads a list of submission protocols from the server into a grid, shows a summary of the
 * selected record, and lets the user block, send, reprint, export or import records. Startup runs
 * in two phases: CtnSeznam_Load disables the controls and sets the default sort column, then the
 * first Activated call runs LoadData, sorts the grid and enables it. LoadData checks that the
 * server answers and refills dsNeschopenka through LoadDataFronta, using pnlFiltr.NactiData. It
 * then fetches the counts of unsent and blocked submissions. Entering a grid row goes through
 * LoadRow, which sets rowData (its setter turns the buttons on or off by state), fetches the
 * record's detail JSON on first use and passes the record to ctnFrontaSummary. The loading paths
 * share loadData, selectRow, rowData, firstLoading, _formClosing and TokenSource, and check the
 * last two to stop early.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using valvivex.eneschopenka.UI.Tools.UI.Common;
using valvivex.eneschopenka.logger;
using valvivex.eNeschopenka.UI.Components;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using System.Drawing;
using System.Printing;
using System.Diagnostics;
using System.Reflection;
using valvivex.eNeschopenka.UI.Forms.NeschopenkaDetail;
using System.Threading;
using System.Net;
using System.Linq;

namespace valvivex.eNeschopenka.UI.Forms
{
    public partial class CtnSeznam : UserControl
    {
        /// <summary>
        /// LoadData, the row search in LoadData(int, bool) and RefreshQueueInfo check this between
        /// steps and stop early once it is cancelled. It is also passed to the status test task and
        /// to SendToServer.
        /// </summary>
        public CancellationTokenSource TokenSource { get; private set; } = new CancellationTokenSource();
        #region Splňování minimálních požadavků pro certifikaci

        /// <summary>
        /// Native call used by GetCsszStatus to bring the process's main window to the front after
        /// the service test finishes.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);


        /// <summary>
        /// Načtení xml orozunetí uživatelských práv
        /// </summary>
        private string _xmlUser
        {
            get;
            set;
        } = "";
        /// <summary>
        /// Vybraný řádek v gridu
        /// </summary>
        private int selectRow
        {
            // Holds the grid index of the last entered row, or -1 for none. The loadData setter
            // resets it to -1 on every reload, and LoadRow ignores -1 because of its bounds check.
            get;
            set;
        } = -1;

        

        #endregion

        #region Properties

        /// <summary>
        /// Server address passed to every WsServices call and to pnlFiltr.NactiData. When it is the
        /// empty string, LoadDataFronta only clears the list and loads nothing.
        /// </summary>
        public string uri
        {
            get;
            set;
        } = "";

        /// <summary>
        /// Dosud neproběhlo první načtení dat
        /// </summary>
        private bool firstLoading
        {
            // Stays true until the first Activated call has loaded data. While it is true, Filtr
            // does not reload, and LoadData skips sorting and enabling so that Activated can do
            // both after the load.
            get;
            set;
        } = true;


        /// <summary>
        /// Směr řazení gridu
        /// </summary>
        private SortOrder sortColumnOrderGrid
        {
            // Together with sortColumnNameGrid, this holds the sort that LoadData reapplies after
            // each reload. gridFronta_Sorted overwrites both whenever the user sorts.
            get;
            set;
        } = SortOrder.Descending;

        /// <summary>
        /// Název sloupce, podle kterého se grid řadí
        /// </summary>
        private string sortColumnNameGrid
        {
            // Matches the DataPropertyName of the date column that CtnSeznam_Load sets as
            // sortTextBoxColumn.
            get;
            set;
        } = "datumPodani";

        /// <summary>
        /// Set true in CtnSeznam_Load and false in Activated. While it is true, the
        /// server-unavailable branch of LoadData does not restore the default cursor.
        /// </summary>
        private bool isSorting
        {
            get;
            set;
        } = false;
        /// <summary>
        /// Server
        /// </summary>
        public ServerCertificatePolicy serverCertificatePolicy
        {
            get;
            set;
        }

        /// <summary>
        /// User
        /// </summary>
        public ModulCore core
        {
            get;
            set;
        }

        /// <summary>
        /// Backing value for userId. The public setter also copies it to pnlFiltr so the filter
        /// panel uses the same user.
        /// </summary>
        private int _userId
        {
            get;
            set;
        } = 0;

        /// <summary>
        /// User
        /// </summary>
        public int userId
        {
            get { return _userId; }
            set
            {
                // The null check on pnlFiltr means assigning userId never fails on a missing
                // filter panel.
                _userId = value;
                if (pnlFiltr != null)
                    pnlFiltr.userId = value;
            }
        }

        /// <summary>
        /// Po načtení dat z knihy podání se nastaví na true
        /// </summary>
        private bool _loadData
        {
            get;
            set;
        } = false;
        /// <summary>
        /// Assigning any value clears rowData, and the rowData setter then disables the detail,
        /// block and send buttons. Assigning false also resets selectRow to -1, so the next
        /// RowEnter reloads even if it lands on the same index as before.
        /// </summary>
        private bool loadData
        {
            get { return _loadData; }
            set 
            {
                _loadData = value;
                if (value == false)
                {
                    selectRow = -1;
                }
                rowData = null;
            }
        }

        /// <summary>
        /// Assigning a non-empty value parses it as XML, so a malformed string makes
        /// XmlDocument.LoadXml throw before any control changes. The same value later feeds
        /// UserXml, StartQueueStr and the BIS export and import calls.
        /// </summary>
        public String xmlUser
        {
            get { return _xmlUser; }
            set
            {
                _xmlUser = value ;
                if (!String.IsNullOrEmpty(value))
                {
                    //Načtu data o uživateli                    
                    XmlDocument xmlU = new XmlDocument();
                    xmlU.LoadXml(value);

                    // Pokud neni chcube zobrazit button Bisu
                    bool isBIS = xmlU.SelectSingleNode("Uzivatel/ServerID")?.InnerText == "2" || xmlU.SelectSingleNode("Uzivatel/ServerID")?.InnerText == "-2";
                    

                    // The BIS buttons show only when Uzivatel/ServerID is "2" or "-2", and the
                    // offline button is hidden in that case. For example, ServerID "2" shows
                    // export and import and hides the offline button.
                    btn_BisExport.Visible = isBIS;
                    btn_BisImport.Visible = isBIS;

                    btnVypnoutOfflineMod.Visible = !isBIS;

                    // The BIS buttons sit lower in the button panel, so a parent shorter than 670
                    // is raised to 710 and held there by its minimum size.
                    if (isBIS && this.Parent != null && this.Parent.Height < 670)
                    {
                        this.Parent.MinimumSize = new Size(this.Parent.Width, 710);
                        this.Parent.Height = 710;
                    }
                    xmlU.RemoveAll();

                }
                // Status polling starts only for a non-empty user outside BIS mode. The immediate
                // call shows the CSSZ state now instead of after the timer's first 30-second
                // interval.
                if (!string.IsNullOrEmpty(value) && !Globals.BISmode)
                {
                    // Aktivuji timer pro zobrazení stavu ČSSZ Služby
                    timeGetStatusCssz.Enabled = true;

                    // Prvitně spouštím metodu, toho abych se dozvěděl aktuální stav a nečekal na první interval.
                    GetCsszStatus();
                }
            }
        }

        /// <summary>
        /// Probíhá zavírání formuláře
        /// </summary>
        public bool _formClosing
        {
            // Set by FormClosing. SetEnabled, LoadData, LoadDataFronta and LoadRow return early
            // while it is true, and the record loop breaks, so no controls change during shutdown.
            get;
            set;
        } = false;
        #endregion

        #region Methods
        /// <summary>
        /// Builds the control from the designer layout and adjusts two parts of it.
        /// </summary>
        public CtnSeznam()
        {            
            InitializeComponent();
            // The designer docks the loading panel at the bottom. Docking it to Fill makes the
            // "Načítání dat" message cover the grid area while the grid is hidden.
            pnlLoadInfo.Dock = DockStyle.Fill;
            // The designer text "{0}  " is a format template, so the label ends up showing
            // Globals.ThisVersion followed by two spaces.
            lblAboutDll.Text = string.Format(lblAboutDll.Text, Globals.ThisVersion);
        }

        /// <summary>
        /// Releases the current record when the window handle goes away, in addition to the
        /// explicit Dispose.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (_rowData != null)
                _rowData.Dispose();
            base.OnHandleDestroyed(e);
        }
        /// <summary>
        /// Disposes the selected record and drops the references to the certificate policy, record,
        /// core and token source before base disposal. Clearing rowData runs its setter, so the row
        /// buttons are disabled as part of this.
        /// </summary>
        public void Dispose()
        {
            if (_rowData != null)
                _rowData.Dispose();
            if (serverCertificatePolicy != null)
            {
                serverCertificatePolicy = null;
            }
            if (rowData != null)
            {
                rowData = null;
            }
            if (core != null)
            {
                core = null;
            }
            TokenSource = null;
            base.Dispose();
        }

        /// <summary>
        /// Nastavení filtru
        /// </summary>
        /// <param name="filtr"></param>
        public void Filtr(XmlDocument filtr)
        {
            // Nastavím filtr
            if (pnlFiltr != null)
            {
                // Passes the filter to the filter panel. The data is reloaded only after the first
                // load; before that, Activated performs the load with this filter.
                pnlFiltr.Filtr(filtr);
            }

            // Pokud je komponenta již načtená, načtu data znovu
            if (firstLoading == false)
                LoadData();
        }

        /// <summary>
        /// Nastaví enabled na tlačítkách a ostatních komponentách
        /// </summary>
        /// <param name="isEnabled"></param>
        private void SetEnabled(bool isEnabled)
        {
            // Returns during shutdown so that nothing touches controls that are closing.
            if (_formClosing)
                return;
            // The id column is hidden on every call, so it stays hidden whatever the grid has done
            // since.
            gridFronta.Columns[idProtokolColumn.Index].Visible = false;
            // The loading panel and the grid are shown alternately, never together.
            pnlLoadInfo.Visible = !isEnabled;
            gridFronta.Visible = isEnabled;
            // Tlačítka
            btnLoad.Enabled = isEnabled;
            btnPrint.Enabled = isEnabled;
            btnClose.Enabled = isEnabled;
            // Ostatní záležitosti
            lblGridCount.Visible = isEnabled;
            // Enabling does not turn the row buttons on directly: LoadRow turns them on from the
            // state of the selected record. Disabling clears them outright.
            if (isEnabled == true)
            {
                // Načtu řádek
                LoadRow(gridFronta, selectRow);
            }
            else
            {
                // Tlačítka
                btnDetail.Enabled = isEnabled;
                btnZablokovat.Enabled = isEnabled;
                btnOdeslat.Enabled = isEnabled;
                // Komponenty
                btnVypnoutOfflineMod.Enabled = isEnabled;
                lblGridCount.Visible = isEnabled;
            }

            // The filter panel follows the same enabled state. DoEvents then repaints before a
            // long load begins.
            pnlFiltr.SetEnabled(isEnabled);

            // Zpracuji čekající zprávy
            Application.DoEvents();
        }

        private SeznamGridRecord _rowData
        {
            get;
            set;
        }
        /// <summary>
        /// Vybraný protokol
        /// </summary>
        private SeznamGridRecord rowData
        {
            // Reading goes straight to _rowData. Writing also sets the three row-dependent
            // buttons.
            get { return _rowData; }
            set 
            {
                
                // Detail needs any record. Block needs stavId X, F or S, and Send needs F or S.
                // For example, a record in state "P" enables only Detail.
                _rowData = value;

                // Pokud není provedeno načtení detailu
                btnDetail.Enabled = (value != null);
                        
                // Caso, kdy je povoleno odeslání z fronty, čeká na odeslání (F) a povoleno odeslání podání (X)
                btnZablokovat.Enabled = (value != null && (value.stavId == "X" || value.stavId == "F" || value.stavId == "S"));

                // LoadRow repeats these two rules after it assigns a record, so both paths give
                // the same result.
                btnOdeslat.Enabled = (value != null && (value.stavId == "F" || value.stavId == "S"));

            }
        }

        /// <summary>
        /// Stays null until CtnSeznam_Load sets it to the date column. LoadData re-sorts only when
        /// it is set.
        /// </summary>
        private DataGridViewTextBoxColumn sortTextBoxColumn { get; set; } = null;

        /// <summary>
        /// Načtu a vybere záznam naplněný dle parametru
        /// </summary>
        private void LoadData(int idpodani, bool enabled = true)
        {
            // Načtu data
            LoadData(enabled);


            // Nastavím aktivitu na potřebný řádek
            try
            {
                // Prohledám načtená data
                for (int i = 0; i < gridFronta.RowCount; i++)
                {
                    // Požádnavek na ukocnení načítání naskytl v době načítání a cyklu se de stav config_input 
                    if (true == TokenSource.Token.IsCancellationRequested)
                    {
                        // A cancellation stops the search, and the grid is left as loaded.
                        break;
                    }
                    // Only the bound row whose id matches is assigned to rowData. When no row
                    // matches, rowData is left as it was.
                    if (loadData == true && gridFronta.Rows[i].DataBoundItem != null)
                    {
                        // Načtu aktuální rížádek plný dat z grida
                        SeznamGridRecord record = (SeznamGridRecord)(gridFronta.Rows[i].DataBoundItem);

                        // Pokud jso splněny podmonky pro načtení a idNutpro a idNePOsarceni máj ou stejné id jako záhlv. nastavím focus na daynta
                        if (record.idProtokol == idpodani)
                        {
                            // The loop does not stop at a match, so if ids repeat, the last
                            // matching row wins. Cell index 5 is the birth number column,
                            // following the designer's column order from idProtokol (0) to rc (5).
                            // Moving CurrentCell to another row raises RowEnter, which runs
                            // LoadRow.
                            rowData = record;
                            // Nastavím aktivní cell v řádku
                            gridFronta.CurrentCell = gridFronta.Rows[i].Cells[5]; // Jedním bude to nejdůležitějších
                        }
                    }
                    // Focus is requested on every pass, so the grid holds focus after the search
                    // even when no row matches.
                    gridFronta.Focus();
                }
            }
            catch (Exception e)
            {
                // Any failure during the search is rethrown as a CsszException with code 11005 and
                // the original message.
                throw CsszException.FailException(e, 11005, e.Message, new StackTrace(true), null, this);
            }
            // Překreslím grid - ještě by to to mělo překreslit
           

            gridFronta.Refresh();

            // Počet načtených záznamů v gridu
            lblGridCount.Text = string.Format("{0} / {1}"
                                              , gridFronta.CurrentRow != null
                                                ? gridFronta.CurrentRow.Index
                                                : 0
                                              , gridFronta.RowCount);

        }

        /// <summary>
        /// Oživneí po aktivaci Usercontrolu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Activated(object sender, ref EventArgs e)
        {
            // Only the first call does any work; later activations just log.
            var methodStart = Logger.Method(MethodBase.GetCurrentMethod());
            // The order matters here. LoadData runs while firstLoading is still true, so it
            // neither sorts nor enables. The flag is then cleared and the sort and enable are done
            // below.
            if (firstLoading)
            {

                #region Načtu data, seřadím je a odemknu grid
                Application.DoEvents();

                LoadData();

                Logger.Result(MethodBase.GetCurrentMethod(),
                          methodStart,
                          new[]
                          {
                            new LoggerParams("LoadData", "Finished"),
                          });

                // Cleared before sorting, so a Filtr call from now on reloads immediately.
                firstLoading = false;

                // Spuštšní před zobrazením
                methodStart = DateTime.Now;
            
                // Uses the default date column set in CtnSeznam_Load, in descending order.
                gridFronta.Sort(sortColumnNameGrid, sortColumnOrderGrid, sortTextBoxColumn);

                firstLoading = false;

                Logger.Result(MethodBase.GetCurrentMethod(),
                          methodStart,
                          new[]
                          {
                            new LoggerParams("Sort", "Finished"),
                          });

                // Aktivace gridu
                
                isSorting = false;
                // Shows the grid and loads the row at selectRow, which is ignored if it is -1.
                SetEnabled(true);

                #endregion
            }
            Logger.Result(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Only sets the closing flag. The loading paths see it at their next check, and
        /// TokenSource is not cancelled here.
        /// </summary>
        public void FormClosing(object sender, ref FormClosingEventArgs e)
        {
            // Rychlí cesta pro ukončení
            _formClosing = true;
            

        }
        /// <summary>
        /// Načtení dat na základě filtru
        /// </summary>
        private void LoadData(Boolean enabled = true)
        {
            // Reloads all data in this order: server check, records, unsent count, blocked count,
            // then sort and enable. A cancellation between steps returns early, without counts and
            // without enabling.
            Logger.Method(MethodBase.GetCurrentMethod());

            // Grid + data
            
            Cursor.Current = Cursors.WaitCursor;

            // Načtení počtu neodeslaných a blokovaných podání.
            int pocetNeodeslanych = 0;
            // Both counts start at zero and are replaced by the server's values only when every
            // step completes.
            int pocetBlokovanych = 0;
            // Určím zda je povoleno/zakázáno načítat data v gridu
            loadData = false;
            
            // Připojení na server               
            using (WsServices service = new WsServices(serverCertificatePolicy))
            {
                // PosledniOdeslani is used as a reachability probe here. Any HTTP status other
                // than OK stops the load with a CsszException coded 404 before the grid is
                // cleared.
                try
                {
                    // Zjištění posledního odeslání
                    service.PosledniOdeslani(uri);
                    // Ověření zda je server dostupný
                    if (service.StatusCode != HttpStatusCode.OK)
                    {
                        if (isSorting == false)
                        {
                            Cursor.Current = Cursors.Default;
                        }
                        // The cursor is restored on this path only when no initial sort is
                        // pending.
                        throw new CsszException(404,
                                                "VALVIVEX Server je momentálně nedostupný.");
                    }
                }
                catch (CsszException e)
                {
                    #region Zobrazím detail chyby
                    // Error details are shown only when Globals.ShowErrorRequested is set.
                    if (Globals.ShowErrorRequested)
                    {
                        CsszException.ShowException(e,
                                                    e.errorCode,
                                                    e.errorMessage,
                                                    new StackTrace(true));
                    }
                    #endregion

                    // The exception is rethrown in every case, so callers such as btnLoad_Click
                    // still run their finally blocks.
                    throw;
                    
                }

                // Cancellation is checked after the probe, after the record load and after the
                // first count, each before the next server call.
                if (true == TokenSource.Token.IsCancellationRequested)
                {
                    return;
                }
                // Načtu knihu podání
                LoadDataFronta(dsNeschopenka);

                // Returning here leaves the new records in the grid but skips both counts.
                if (TokenSource.Token.IsCancellationRequested == true)
                {
                    return;
                }
                // Načtení počtu neodeslaných podání
                pocetNeodeslanych = service.PocetNeodeslanych(uri);
                // A cancellation here skips only the blocked count and the steps after it.
                if (TokenSource.Token.IsCancellationRequested == true)
                {
                    return;
                }
                // Načtení počtu blokovaných ze serveru

                pocetBlokovanych = service.PocetZablokovanych(uri);
            }

            // After the service is released, a closing form returns before any control changes.
            // Only loads after the first one re-sort and enable. A caller passing enabled false,
            // as SendPodaniToCsszClick does, keeps the controls disabled and enables them itself.
            if (_formClosing)
                return;

            // Nastavím aktivitu na grid
            if (firstLoading == false)
            {
                // Seřadím dle zobrazených dat - načtou se sloupce
                if (sortTextBoxColumn != null)
                    gridFronta.Sort(sortColumnNameGrid, sortColumnOrderGrid, sortTextBoxColumn);
                // Pokud je nastaven grid,tak ,.
                if (enabled)
                    SetEnabled(true);
                
            }

            // The counters in the header change only when the whole load ran uncancelled.
            if (TokenSource.Token.IsCancellationRequested == true)
            {
                return;
            }
            // Shows the counts in the header label and its tooltip.
            ZobrazPoctyNeodeslanych(pocetNeodeslanych, pocetBlokovanych);
            

            Logger.Result(MethodBase.GetCurrentMethod());
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes both counts as "unsent / blocked", so 4 and 1 give "Počet neodeslaných podání 4 /
        /// 1". A balloon tooltip on the same label lists the two counts on separate lines, and the
        /// label is then made visible.
        /// </summary>
        private void ZobrazPoctyNeodeslanych(int pocetNeodeslanych, int pocetBlokovanych)
        {
            lblNeodeslanych.Text = string.Format("Počet neodeslaných podání {0} / {1}", pocetNeodeslanych, pocetBlokovanych);
            var s = new ToolTip
            {
                ToolTipIcon = ToolTipIcon.Info,
                IsBalloon = true,
                ShowAlways = true,
                ToolTipTitle = "Přehled neodeslaných podání."
            };
            s.SetToolTip(this.lblNeodeslanych, $"Počet neodeslaných podání {pocetNeodeslanych}{Environment.NewLine}Počet automaticky zablokovaných podání {pocetBlokovanych}");
            lblNeodeslanych.Visible = true;
        }
        /// <summary>
        /// Refills the bound list from the filter panel's query. The list is cleared first even
        /// when uri is empty, so the grid always shows either nothing or the fresh result.
        /// </summary>
        private void LoadDataFronta(BindingList<ISeznamGridRecord> lstRecord)
        {
            if (_formClosing)
                return;

            // Zobrazení požadavků na výkon
            var now = DateTime.Now;
            Logger.Params(new[]
            {
                new LoggerParams("LoadData.ParseData.Start", now.ToString("HH:mm:ss.fffffff"))
            });

            // Clears the selection and rowData before the old rows go away.
            loadData = false;

            // Smažu stará data v gridu
            lstRecord.Clear();
            // Načtu stránku knihy podání
            if (uri != "")
            {
                // The query result is disposed after the rows are copied into grid records.
                using (SeznamProtokolu protokoly = pnlFiltr.NactiData(uri))
                {
                    var dtStart = DateTime.Now;
                    // Pokud není návratová hodnota null a je větší než 0 pak načtu data - pokud je 0 nemá smysl tvořit arrayList a pak mamat error v Grid.VScroll
                    if (protokoly != null && protokoly.Count() > 0)
                    {
                        try
                        {
                            // Donačtu a převedu data z resultu
                            pbLoad.Visible = true;
                            // The maximum is one above the count, and each added record sets the
                            // value to i + 1. For 10 records the bar stops at 10 of 11 and is then
                            // hidden.
                            pbLoad.Maximum = protokoly.Count() + 1;
                            pbLoad.Value = 0;

                            for (int i = 0; i < protokoly.Count(); i++)
                            {
                                // When the filter's StavPodani is "N", only records in state X, F
                                // or S are added; any other filter value adds every record. For
                                // example, under "N", records in states P, F and S add two rows.
                                if (pnlFiltr.StavPodani != "N" || protokoly.protokoly.protokol[i].stav == "X" || protokoly.protokoly.protokol[i].stav == "F" || protokoly.protokoly.protokol[i].stav == "S")
                                {
                                    SeznamGridRecord protokol = new SeznamGridRecord(protokoly.protokoly.protokol[i]);
                                    lstRecord.Add(protokol);

                                    //Uživatelské prostředí je volně k dispozici - postačuje nechat běžet event loop v samostatném vlákně, jako je například tenhle směšný covering window v podobě Progress baru.
                                    //Hlavní, co je potřeba zajistit v hlavním vlákně při neefektivním způsobu praní, je aby se pravidelně voláno Application.DoEvents().
                                    loadData = true;
                                    // loadData turns true once at least one row is added, which
                                    // allows LoadRow to act. A closing form stops the copy, and
                                    // DoEvents keeps the window responsive during long lists.
                                    pbLoad.Value = i + 1;
                                    if (_formClosing)
                                        break;
                                    Application.DoEvents();
                                }
                            }
                            pbLoad.Visible = false;
                            pbLoad.Value = 0;
                        }
                        catch
                        {
                            // Any failure while copying shows a warning and keeps the rows added
                            // so far.
                            InformationMessageBox.ShowModal(this, "Chyba při čtení dat", "Varování");
                        }
                        // Nastavím aktuálnámi daty v gridu aktivní záznam
                        if (protokoly.Count() == 1)
                        {
                            // With exactly one returned record, its row is selected at once. If
                            // the state filter skipped that record, the grid is empty and
                            // LoadRow's bounds check returns.
                            loadData = true;
                            LoadRow(gridFronta, 0);
                        }

                        ctnFrontaSummary.Visible = true;
                    }
                    else
                    {
                        // An empty or null result shows a notice and leaves the grid empty.
                        InformationMessageBox.ShowModal(this, "Podmínkám omezení nevyhovuje žádný záznam.", "Upozornění");
                    }

                    Logger.Result(MethodBase.GetCurrentMethod(), dtStart);
                }
            }

            // Ukončení požadavkuna výkon
            Logger.Result(MethodBase.GetCurrentMethod(), now);
        }

        #endregion

        #region Events

        /// <summary>
        /// Prepares the control before the first data load.
        /// </summary>
        private void CtnSeznam_Load(object sender, EventArgs e)
        {
            // The offline button is usable only while Globals.CsszOffline is set when the control
            // loads.
            btnVypnoutOfflineMod.Enabled = Globals.CsszOffline;
            // The designer placeholder is cleared so that no state is shown until GetCsszStatus
            // reports one. The status label is hidden in BIS mode, where polling never starts.
            if (lblCsszInfo.Text == "Stav ČSSZ")
            {
                lblCsszInfo.Text = "";
            }
            lblCsszInfo.Visible = !Globals.BISmode;

            // Shows the queue label state straight away instead of waiting for the first status
            // poll.
            RefreshQueueInfo();

            #region Zobrazení sloupce činnosti dle verze serveru

            if (!DesignMode)
            {
                using (WsServices ws = new WsServices(serverCertificatePolicy))
                {
                    // The Činnost column is shown only when the server's WarVersion is greater
                    // than 1. This is skipped in the designer, where no server call is made.
                    gridFronta.Columns[cinnost.Index].Visible = ws.WarVersion(uri) <= 1 ? false : true;
                }
            }
            #endregion

            // Nastavím defaulntí hodnoty pro sortování
            sortTextBoxColumn = datumPodaniDataGridViewTextBoxColumn;

            // Animace myši = probíhá načítání
            Cursor.Current = Cursors.WaitCursor;
            // DoEvents lets the wait cursor show before the controls are locked.
            Application.DoEvents();

            // Zablokuji ovládání do načtení dat
            isSorting = true;
            // The grid stays hidden and the buttons locked until the first Activated call loads
            // the data.
            SetEnabled(false);
        }
        /// <summary>
        /// Handles the user, or code, moving to another grid row.
        /// </summary>
        private void gridFronta_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Entering the same row again does not fetch its detail a second time.
            if (e.RowIndex != selectRow)
            {
                selectRow = e.RowIndex;

                // Načtu záznam
                LoadRow(sender, selectRow);
            }
        }
        /// <summary>
        /// Načte vybraný řádek gridu
        /// </summary>
        private void LoadRow(object sender, int RowCount)
        {
            // The requested row index must lie within the grid's rows.
            if (RowCount < 0 || RowCount >= ((DataGridView)sender).Rows.Count)
                return;
            if (_formClosing)
                return;
            

            // Acts only after a load has produced rows and the target row is bound to a record;
            // otherwise rowData is cleared and the counter shows "0 / 0".
            try
            {
                // Je povolena akce read/write - existují podání
                if (loadData && ((DataGridView)(sender)).RowCount > 0 && ((DataGridView)(sender)).Rows[RowCount].DataBoundItem != null)
                {
                    // Počet načtených záznamů v gridu
                    lblGridCount.Text = string.Format("{0} / {1}"
                                                      , ((DataGridView)sender).Rows[RowCount].Index + 1
                                                      , gridFronta.RowCount);

                    // Najdu aktuálně načtený řádek
                    rowData = (SeznamGridRecord)((DataGridView)(sender)).Rows[RowCount].DataBoundItem;

                    // Nastavení povolených/zakázaných tlačítek
                    btnZablokovat.Enabled = (rowData.stavId == "F" || rowData.stavId == "X" || rowData.stavId == "S");

                    btnOdeslat.Enabled = rowData.stavId == "F" || rowData.stavId == "S";

                    // Nastavím vhodný tooltip ke zvoleném počtu
                    if (rowData.stavId == "P")
                    {
                        // The tag picks the print action. Records in state "P" get "1", which
                        // leads to PrintAgain; all others get "0", which leads to PrintAll.
                        btnPrint.Tag = "1";
                        btnPrint.Text = "Vytisknout znovu";
                    }
                    else
                    {
                        btnPrint.Tag = "0";
                        btnPrint.Text = "Vytisknout neodeslané";
                    }

                    // Pokus se v revisionDay není nic uloženo, smy xml ještě nenačetli načtu
                    if (rowData.detailJson == null)
                    {
                        // The detail is fetched from the server as a view only and stored on the
                        // record. Later visits reuse it until PrintAgain clears it.
                        using (var ws = new WsServices(serverCertificatePolicy))
                        {
                            JObject podani = new JObject();
                            // Načtu xml daného záznamu

                            podani = ws.DejPodani(rowData.idProtokol, isViewOnly: true, isExport: false);

                            rowData.detailJson = podani;
                        }
                    }

                    // Načtu data do panelu
                    ctnFrontaSummary.ReadFromJson(rowData);

                }
                else
                {
                    rowData = null;

                    // Počet načtených záznamů v gridu
                    lblGridCount.Text = string.Format("{0} / {1}"
                                                      , 0
                                                      , 0);
                }

            }
            catch
            {
                // Any failure here, including a service error, is replaced by a CsszException with
                // code 10013 and a fixed message.
                throw (new CsszException(10013,
                                         "Nepodařilo se načíst knihu podání."));
            }
        }
        /// <summary>
        /// Closes the whole host form, not just this control.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.ParentForm.Close();
        }

        /// <summary>
        /// Blocks the selected submission on the server after a Yes/No confirmation. It does
        /// nothing when no record is selected.
        /// </summary>
        private void btnZablokovat_Click(object sender, EventArgs e)
        {
            if (rowData == null)
                return;

            if (MessageBox.Show("Chcete vybrané podání označit jako blokované?", "Dotaz", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (WsServices service = new WsServices(serverCertificatePolicy))
                {
                    // After blocking, the data is reloaded and the same protocol is selected
                    // again, so the buttons reflect its new state.
                    service.ZablokujPodani(uri, rowData.idProtokol);
                    LoadData(rowData.idProtokol);
                }
            }
            catch (CsszException)
            {
                // Both failure paths restore the cursor. CsszException is rethrown unchanged; any
                // other error is wrapped with code 0.
                Cursor.Current = Cursors.Default;
                throw;
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                throw (CsszException.FailException(ex, 0, ex.Message, new StackTrace(false)));
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Načtení dat do gridu dle filtru - zkrácený postup pro opětovné načtení dat
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            // Nastavím potřebné položky
            ctnFrontaSummary.Visible = false;
            // Hides the summary and the grid and shows the loading panel during a reload started
            // by the user.
            gridFronta.Visible = false;

            pnlLoadInfo.Visible = true;

            // Deaktivuji ovládací panel
            SetEnabled(false);

            // Animace myši = probíhá načítání
            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();

            // Načtu data ze serveru
            try
            {
                LoadData();
            }
            finally
            {
                // Runs even when LoadData throws, so the grid comes back and the cursor is
                // restored.
                pnlLoadInfo.Visible = false;
                gridFronta.Visible = true;
                // The counter here uses the zero-based row index, while LoadRow writes index + 1.
                // The third of 10 rows shows "2 / 10" here and "3 / 10" after LoadRow.
                if (gridFronta.CurrentRow != null)
                {
                    // Počet načtených záznamů v gridu
                    lblGridCount.Text = string.Format("{0} / {1}", gridFronta.CurrentRow.Index, gridFronta.RowCount);
                }
                else
                {
                    // Počet načtených záznamů v gridu
                    lblGridCount.Text = string.Format("{0} / {1}", 0, gridFronta.RowCount);
                }

                // Animace myši = probíhá načítání
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Otevře detail daného protokolu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDetail_Click(object sender, EventArgs e)
        {
            // Opens the detail window modally for rowData. The double-click handler also comes
            // here.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (var detail = new DetailFrm())
                {

                    detail.LoadData(rowData);
                    
                    // The cursor is reset before the modal dialog opens, so the wait cursor does
                    // not stay over it.
                    Cursor.Current = Cursors.Default;
                    detail.ShowDialog();                    
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Remembers the user's sort and reloads the summary after sorting.
        /// </summary>
        private void gridFronta_Sorted(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();

            // Přeuložím data o sortování
            if (gridFronta.SortedColumn != null)
            {
                // Stored so that LoadData applies the same column and direction on the next
                // reload.
                sortColumnNameGrid = gridFronta.SortedColumn.Name;
                sortColumnOrderGrid = gridFronta.SortOrder;
            }

            // selectRow is a row position, so after the sort the record now at that position
            // becomes rowData.
            LoadRow(sender, selectRow);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Turns both offline flags off and disables the button again. In this file it is
        /// re-enabled only by CtnSeznam_Load.
        /// </summary>
        private void btnVypnoutOfflineMod_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Globals.CsszOffline = false;
                Globals.ValvivexOffline = false;
                btnVypnoutOfflineMod.Enabled = false;
            }
            catch (Exception te)
            {
                Cursor.Current = Cursors.Default;
                throw (CsszException.FailException(te,
                                                   11009,
                                                   te.Message,
                                                   new StackTrace(false)));
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The tag written by LoadRow picks the action: "0" prints all unsent records, any other
        /// value reprints the selected one.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (btnPrint.Tag.ToString() == "0")
                PrintAll();
            else
                PrintAgain();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Double-clicking any cell opens the same detail window as the Detail button.
        /// </summary>
        private void gridFronta_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            btnDetail_Click(this, new EventArgs());
        }

        /// <summary>
        /// Starts the background queue on request. It acts only while RefreshQueueInfo has marked
        /// the label red (not running).
        /// </summary>
        private void lblFrontaInfo_DoubleClick(object sender, EventArgs e)
        {
            if (lblFrontaInfo.ForeColor != System.Drawing.Color.Red)
                // DObrovolná fronta není spuštěna
                return;

            if (MessageBox.Show("Opravdu chcete spustit odesílání podání na pozadí?", "Dotaz", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            // Starts the queue with the value 5 and the user XML. The UI thread then sleeps two
            // seconds before reading the last loop time for the label.
            Globals.Epn.StartQueueStr(5, xmlUser);
            lblFrontaInfo.Text = "Fronta je spuštěna.";
            lblFrontaInfo.ForeColor = System.Drawing.Color.Green;
            System.Threading.Thread.Sleep(2000);

            var result = Globals.QueueLastLoop;
            lblFrontaInfo.Text += string.Format(" Naposled odesláno v {0}.", result.ToString());
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Shows the wait cursor while the grid rebinds to new data.
        /// </summary>
        private void gridFronta_DataSourceChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();
        }

        /// <summary>
        /// The first tick comes 30 seconds after the user is set.
        /// </summary>
        private void timeGetCsszStatus(object sender, EventArgs e)
        {
            // Timer trvá 30 sekund.
            GetCsszStatus();

            // After the first tick the interval is doubled once, so later polls run every 60
            // seconds.
            if (timeGetStatusCssz.Interval == 30000)
            {
                // Na využití prostředků nastavím timer na další počáteční spuštění minutu
                timeGetStatusCssz.Interval = 60000;
            }
        }
        #endregion

        #region Privat Methods

        /// <summary>
        /// Opens the replacement-print dialog for the ICPE values of the unsent rows now in the
        /// grid. It returns early with a notice when the server reports no unsent submissions.
        /// </summary>
        private void PrintAll()
        {
            using (var service = new WsServices(serverCertificatePolicy))
            {
                if (service.PocetNeodeslanych(uri) == 0)
                {
                    InformationMessageBox.ShowModal(this, "Ve frontě nejsou žádná podání čekající na odeslání.", "Upozornění");
                    return;
                }

                int pocetNeodeslanych = 0;
                int pocetBlokovanych = 0;
                try
                {
                    var frm = new ZduvodneniTiskuForm();
                    frm.uri = uri;
                    frm.serverCertificatePolicy = this.serverCertificatePolicy;
                    // -1 leaves no ICPE preselected until the loop below finds one that matches
                    // the filter.
                    frm.SelectIcpe = -1;
                    int selectIndex = 0;
                    SeznamGridRecord protokol = null;
                    string radek = "";
                    // Rows in state F or S add their ICPE followed by a space. For rows "A", "B"
                    // and "A" this builds "A B A ".
                    for (int i = 0; i < gridFronta.RowCount; i++)
                    {
                        protokol = (SeznamGridRecord)gridFronta.Rows[i].DataBoundItem;
                        if (protokol.stavId == "F" || protokol.stavId == "S")
                            radek += protokol.icpe + " ";
                    }

                    // The set removes duplicates. The trailing space leaves one empty entry, so "A
                    // B A " becomes A, B and an empty string.
                    HashSet<string> arrIcpe = new HashSet<string>(radek.Split(' '));

                    int idx = 0;
                    foreach (var item in arrIcpe)
                    {
                        // The empty entry is skipped. The index returned by AddIcpe for the value
                        // matching the filter's ICPE field becomes the preselected one.
                        if (item != "")
                        {
                            idx = frm.AddIcpe(item);
                            if (item == pnlFiltr.teICPE.Text)
                                selectIndex = idx;
                        }
                    }
                    frm.SelectIcpe = selectIndex;
                    frm.ShowDialog();
                }
                catch (Exception e)
                {
                    // The exception that FailException returns is not thrown here, so the reload
                    // and the count refresh below still run.
                    CsszException.FailException(e, 0, "Tisk náhradních protokolů se nezdařil.", new StackTrace(false));
                }
                finally
                {
                    // After the dialog closes, the data is reloaded with the previously selected
                    // protocol selected again, and the counts are updated.
                    LoadData(rowData.idProtokol);
                }
                pocetNeodeslanych = service.PocetNeodeslanych(uri);
                pocetBlokovanych = service.PocetZablokovanych(uri);
                ZobrazPoctyNeodeslanych(pocetNeodeslanych, pocetBlokovanych);
            }
        }

        /// <summary>
        /// Reprints the selected record after the user confirms a WPF print dialog.
        /// </summary>
        private void PrintAgain()
        {
            try
            {
                // The dialog starts on the local default print queue and its default ticket.
                // Nothing prints unless the dialog returns true.
                var wpfPrintDialog = new System.Windows.Controls.PrintDialog();
                wpfPrintDialog.PrintQueue = LocalPrintServer.GetDefaultPrintQueue();
                wpfPrintDialog.PrintTicket = wpfPrintDialog.PrintQueue.DefaultPrintTicket;

                bool? okClicked = wpfPrintDialog.ShowDialog();

                if (okClicked == true)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    using (var formPrint = new FormPrint())
                    {
                        formPrint.serverCertificatePolicy = serverCertificatePolicy;
                        formPrint.printDialog = wpfPrintDialog;
                        using (Protokol protokol = new Protokol())
                        {
                            protokol.idprotokol = rowData.idProtokol;
                            protokol.ico = rowData.ico;
                            protokol.icpe = rowData.icpe;
                            protokol.idaisuzivatel = rowData.idAisUzivatele;
                            protokol.typpodani = rowData.typPodani.ToString();
                            protokol.stav = rowData.stavId;
                            protokol.rc = rowData.rc;
                            protokol.lekar = rowData.uzivatel;

                            // The protocol passed to the printer is built from rowData's fields.
                            // Only a successful print goes on to record state "P" on the server.
                            if (formPrint.PrintOneProtokol(protokol, "Náhradní tisk"))
                            {
                                using (WsServices service = new WsServices(serverCertificatePolicy))
                                {
                                    // A failed state write is logged and shown to the user, and
                                    // the grid is not reloaded.
                                    if (service.ZapisOdpoved(uri, protokol.idprotokol, null, null, "P") == false)
                                    {
                                        Logger.Warning(MethodBase.GetCurrentMethod(), $"Nepodařilo se uložit stav protokolu {protokol.idprotokol}", new LoggerParams[] { });
                                        InformationMessageBox.ShowModal(this, "Nepodařilo se uložit aktualizaci stavu protokolu.", "Chyba");
                                    }
                                    else
                                    {
                                        // Protože se vytvoří nový Xml tak se změnil
                                        rowData.detailJson = null;
                                        // Clearing detailJson makes LoadRow fetch the record
                                        // again. The reload then selects the same protocol.
                                        LoadData(protokol.idprotokol, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CsszException.FailException(e, 0, $"Tisk náhradního protokolu {rowData.idProtokol} se nezdařil.", new StackTrace(false));
            }
        }



        /// <summary>
        /// Exports through Globals.Epn. Code 0 reports success, 12003 is ignored silently, and any
        /// other code or exception is shown as an error; the finally block reloads the grid in
        /// every case.
        /// </summary>
        private void BisExport(object sender, EventArgs e)
        {
            int code = 0;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                code = Globals.Epn.BisExportStr(xmlUser);
                // The returned code is the only signal of the result, and no exception is thrown
                // to the caller.
                if (code == 0)
                {
                    MessageBox.Show("Export neodeslaných podání byl dokončen.", "eNeschopenka");
                }
                else if (code == 12003)
                {
                    // Uživtel ukončil ok trasatcni okno
                }
                else
                {
                    MessageBox.Show(string.Format("Export neodeslaných podání skončil chybou ({0}).", code), "eNeschopenka");

                }
            }
            catch (Exception te)
            {
                MessageBox.Show(string.Format("Export neodeslaných podání skončil chybou ({0}).", te.Message), "eNeschopenka");

            }
            finally
            {
                btnLoad_Click(sender, e);
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Importuje podání.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BISImport(object sender, EventArgs e)
        {
            // Mirrors BisExport for import, with 12002 as the silent code instead of 12003, and
            // likewise reloads the grid afterwards.
            int code = 0;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                code = Globals.Epn.BisImportStr(xmlUser);
                if (code == 0)
                {
                    MessageBox.Show("Import odeslaných podání byl dokončen.", "eNeschopenka");
                }
                else if (code == 12002)
                {
                    // Uživtel ukončil ok trasatcni okno
                }
                else
                {
                    MessageBox.Show(string.Format("Import neodeslaných podání skončil chybou ({0}).", code), "eNeschopenka");

                }
            }
            catch (Exception te)
            {
                MessageBox.Show(string.Format("Import neodeslaných podání skončil chybou ({0}).", te.Message), "eNeschopenka");

            }
            finally
            {
                btnLoad_Click(sender, e);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Odešle přímo vybrané eNeschopenky.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SendPodaniToCsszClick(object sender, EventArgs e)
        {
            var pTemp = Process.GetCurrentProcess();
            var handle = this.ParentForm.Handle;

            // The submission XML is taken from the "xmlais" value of the cached detail JSON and
            // Base64-decoded. LoadRow has already fetched that detail by the time the Send button
            // is enabled.
            JsonTool.SelectValue(rowData.detailJson, "xmlais", out string xmlPodani);
            xmlPodani = Base64.Decode(xmlPodani);

            using (CsszXmlReader cXmlPodani = new CsszXmlReader(xmlPodani, rowData.csszFunctionID))
            using (CsszTransaction ics2Transaction2 = new CsszTransaction())
            using (UserXml userXml = new UserXml(xmlUser))
            {
                ics2Transaction2.ServerCertPolicy = serverCertificatePolicy;

                // When the submission carries its own certificate hash, that hash replaces the one
                // in the user XML for this send.
                if (cXmlPodani.SslCertificateHash() != null)
                {
                    //nastavíme SslcOnFig_input z certifikátu ve výkaze
                    userXml.SslCertificateHash = cXmlPodani.SslCertificateHash();

                }

                // The message is built and sent using the record's function id, the user XML and
                // core's initialization XML. The shared token source lets the send be cancelled.
                using (User user = new User(userXml, rowData.csszFunctionID, core.initializeXml))
                {
                    CsszMessageCustom message = ics2Transaction2.PrepareXml(user, rowData.csszFunctionID, cXmlPodani.XmlDocument, this.serverCertificatePolicy, rowData.idProtokol);
                    ics2Transaction2.SendToServer(rowData.csszFunctionID, message, userXml, core, TokenSource);
                }
            }

            // The controls stay disabled through the reload, which is why LoadData receives false.
            // They are re-enabled only after the sent protocol has been selected again.
            SetEnabled(false);
            Application.DoEvents();
            LoadData(rowData.idProtokol, false);
            SetEnabled(true);

        }

        /// <summary>
        /// Tests the CSSZ service off the UI thread and shows the result in the status label, then
        /// refreshes the queue label.
        /// </summary>
        private async void GetCsszStatus()
        {
            bool vysledek = false;
            var pTemp = Process.GetCurrentProcess();
            var handle = this.ParentForm.Handle;

            // The test runs on a task that is awaited, so the UI thread stays responsive while
            // the service answers. The result is passed back through the captured vysledek.
            Task odeslaniFronty = new Task(() =>
            {
                string vysledekString;
                using (UserXml userXml = new UserXml(xmlUser))
                {

                    userXml.ShowWaitForm = false;
                    // Sends an empty PozadavekData request with the user XML and keeps the
                    // service's reply text.
                    Globals.Epn.TestServiceStr("<PozadavekData/>", userXml?.xmlUser.OuterXml ?? this.xmlUser, out vysledekString);
                }
                using (CsszResult responseResult = new CsszResult(vysledekString))
                {
                    // Only an OK status in the reply counts as available.
                    vysledek = responseResult.status == CsszResponseStatus.OK;
                }
                // Runs on the task's thread and brings the main window back to the front after the
                // service call.
                SetForegroundWindow(pTemp.MainWindowHandle);
            }, TokenSource.Token);
            try
            {
                odeslaniFronty.Start();
                await odeslaniFronty;
            }
            catch (Exception)
            {
                vysledek = false;
            }
            // The control may be disposed while the test runs, so nothing is updated after that.
            if (IsDisposed)
                return;

            // Any exception, cancellation included, leaves the result false and shows the red "not
            // available" text.
            if (vysledek == true)
            {
                lblCsszInfo.ForeColor = Color.Green;
                lblCsszInfo.Text = "Systém ČSSZ je dostupný.";
            }
            else
            {
                lblCsszInfo.ForeColor = Color.Red;
                lblCsszInfo.Text = "Systém ČSSZ není dostupný.";
            }

            // Refreshing the queue label on every poll keeps its colour current for the
            // double-click handler.
            RefreshQueueInfo();
            Application.DoEvents();
        }
        /// <summary>
        /// Nastaví aktuální stav Odesílacího fronty WAR
        /// </summary>
        private void RefreshQueueInfo()
        {
            // A cancellation leaves the label as it is.
            if (true == TokenSource.Token.IsCancellationRequested)
            {
                return;
            }
            // The label is shown only for a signed-in user on the test or live storage server; in
            // every other case it is hidden.
            if (Globals.User != null)
            {
                if (Globals.User.ServerID.ID == CsszServerType.TESTOVACI_ULOZISTE | Globals.User.ServerID.ID == CsszServerType.OSTRE_ULOZISTE)
                {
                    lblFrontaInfo.Visible = true;

                    // Running shows green text with the last loop time. Not running shows red,
                    // which is what allows lblFrontaInfo_DoubleClick to start the queue.
                    if (Globals.QueueRunning == true)
                    {
                        lblFrontaInfo.Text = "Fronta je spuštěna";
                        lblFrontaInfo.ForeColor = Color.Green;
                        var result = Globals.QueueLastLoop;
                        lblFrontaInfo.Text += string.Format(", naposled v {0}.", result.ToString());
                        return;
                    }
                    else
                    {
                        lblFrontaInfo.Text = "Fronta není spuštěna.";
                        lblFrontaInfo.ForeColor = Color.Red;
                        return;
                    }
                }
            }
            lblFrontaInfo.Visible = false;
        }
        #endregion
    }
}
