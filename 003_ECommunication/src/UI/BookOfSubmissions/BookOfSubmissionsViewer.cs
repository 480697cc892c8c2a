/*
 * Submission book panel: a filter on top, a grid filling the middle, and Detail and Close buttons
 * at the bottom. Each load first copies the filter into the grid; the first load is deferred with
 * BeginInvoke. Grid confirmation and the Detail button both open the current record's detail. The
 * row is refreshed after the dialog closes. All actions go through RunAction, which shows a wait
 * cursor and reports exceptions instead of letting them propagate.
 */
using System;
using System.Windows.Forms;
using ECommunication.BookOfSubmissions;
using XmlProps;

namespace ECommunication.UI.BookOfSubmissions
{
    /// <summary>
    /// Kniha podani: filtr (BookOfSubmissionsFilterCtr) nad gridem (BookOfSubmissionsGridNonPagedCtr);
    /// dvojklik, Enter nebo tlacitko Detail otevre detail zaznamu.
    /// </summary>
    internal class BookOfSubmissionsViewer : UserControl
    {
        /// <summary>
        /// Internal so other code in the assembly can reach the filter, grid and Detail button
        /// directly.
        /// </summary>
        internal readonly BookOfSubmissionsFilterCtr filterCtr = new BookOfSubmissionsFilterCtr();
        internal readonly BookOfSubmissionsGridNonPagedCtr grid = new BookOfSubmissionsGridNonPagedCtr();
        internal readonly Button btnDetail = new Button();
        private readonly Button btnClose = new Button();

        public event EventHandler CloseButtonClick;
        public event SubmissionRequestHeaderChangedEventHandler SubmissionRequestHeaderChanged;

        public BookOfSubmissionsViewer()
        {
            filterCtr.Dock = DockStyle.Top;
            filterCtr.SubmissionTypeEnabled = true;
            // Null as the ID means no particular record is requested on a filter reload.
            filterCtr.LoadDataClick += (s, e) => RunAction(() => { grid.Filter = filterCtr.BookOfSubmissionsFilter; grid.LoadData(null); });
            grid.Dock = DockStyle.Fill;
            grid.Confirmed += (s, e) => RunAction(ShowDetail);
            // RightToLeft flow puts Close, added first, at the far right with Detail to its left.
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            btnClose.Text = Properties.Resources.CLOSE;
            btnClose.Click += (s, e) => { if (CloseButtonClick != null) CloseButtonClick(this, EventArgs.Empty); };
            btnDetail.Text = "Detail";
            btnDetail.Click += (s, e) => RunAction(ShowDetail);
            pnlButtons.Controls.Add(btnClose);
            pnlButtons.Controls.Add(btnDetail);
            // The Fill grid is added before the Top and Bottom controls, so it gets only the space
            // they leave.
            Controls.Add(grid);
            Controls.Add(filterCtr);
            Controls.Add(pnlButtons);
        }

        /// <summary>
        /// ID of the record requested on the first deferred load.
        /// </summary>
        public string InitUniqueID { get; set; }

        public bool CaptionVisible { get; set; }

        /// <summary>
        /// Passed unchanged to the detail dialog.
        /// </summary>
        public PortalSettings Settings { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            // Design mode is skipped so the designer does not load data.
            base.OnLoad(e);
            // Filtr nacita sve polozky az po nacteni (BeginInvoke); data se nactou po nem.
            if (!UIHelper.IsDesignMode(this))
                BeginInvoke(new MethodInvoker(() => RunAction(() => { grid.Filter = filterCtr.BookOfSubmissionsFilter; grid.LoadData(InitUniqueID); })));
        }

        /// <summary>
        /// Exceptions are shown to the user and swallowed, so the cursor reset after the catch runs
        /// on both paths.
        /// </summary>
        private void RunAction(Action action)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                action();
            }
            catch (Exception ex)
            {
                VALVIVEX.Tools.UI.Common.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Detail aktualniho zaznamu (nacteneho z persistoru cely); po zavreni se radek obnovi.
        /// </summary>
        private void ShowDetail()
        {
            IBookOfSubmissionsRecordInfo info = grid.GetCurrentRecord();
            // Without a current row the detail does nothing.
            if (info == null)
                return;
            // The grid holds only record info; the full record is loaded by UniqueID for the
            // dialog.
            IBookOfSubmissionsRecord record = ApplicationSettings.Instance.BookOfSubmissionsPersistor.Load(info.UniqueID, null);
            // The portal type is derived from the loaded record's insurer code.
            BookOfSubmissionsDetailFrm.ShowDialog(this, record, ApplicationSettings.GetDefaultPortalTypeForHic(record.HICCode), null, Settings);
            // Runs after the modal dialog closes, so edits made in the detail show in the row.
            grid.RefreshRecord(info);
        }

        public IBookOfSubmissionsRecordInfo GetCurrentRecord()
        {
            return grid.GetCurrentRecord();
        }

        public ColumnInfoCol GetColumnInfo()
        {
            return grid.GetColumnInfo();
        }

        public void ApplyColumnInfo(ColumnInfoCol columnInfo)
        {
            grid.ApplyColumnInfo(columnInfo);
        }
    }
}
