/*
 * The control lists mailbox message infos loaded from the application's message persistor, using
 * the filter from filterCtr. The user can open a message's detail or download new messages from
 * the VZP or PortalZP portals, after which the list and the last-download label are reloaded.
 * _records is the array behind the grid: the grid rows, CurrentRow indexes and the CellFormatting
 * handler all index into it, so LoadRecords replaces it together with DataSource. GetColumnInfo
 * and ApplyColumnInfo save and restore column widths and visibility by column name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ECommunication.Mailboxes;
using ECommunication.UI.VZP.Mailboxes;
using XmlProps;

namespace ECommunication.UI.Mailboxes
{
    /// <summary>
    /// Zpravy ze schranek: filtr (MailboxMessagesFilterCtr) vlevo, seznam zprav z persistoru a cas
    /// posledniho stazeni.
    /// </summary>
    internal class MailboxMessagesViewer : UserControl
    {
        internal readonly MailboxMessagesFilterCtr filterCtr = new MailboxMessagesFilterCtr();
        private readonly DataGridView grid = new DataGridView();
        private readonly Label lblLastDownload = new Label();
        private readonly Button btnClose = new Button();
        private readonly Button btnDownloadVzp = new Button { Name = "btnDownloadVzp", Dock = DockStyle.Bottom };
        private readonly Button btnDetail = new Button { Name = "btnDetail", Dock = DockStyle.Bottom, Text = "Detail zprávy" };
        /// <summary>
        /// The array starts empty, so handlers that index into it work before the first load.
        /// </summary>
        private IMailboxMessageInfoRecord[] _records = new IMailboxMessageInfoRecord[0];

        private readonly Button btnDownloadZp = new Button { Name = "btnDownloadZp", Dock = DockStyle.Bottom, Text = "Stáhnout zprávy z portálů ZP" };

        public event EventHandler CloseButtonClick;

        public MailboxMessagesViewer()
        {
            btnDownloadZp.Click += btnDownloadZp_Click;
            Controls.Add(btnDownloadZp);
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoGenerateColumns = false;
            // Each column uses the same string as its name, header and data property, and that
            // string must be a property of IMailboxMessageInfoRecord.
            foreach (string name in new[] { "UniqueID", "Delivered", "HICCode", "MailboxName", "SubmissionID", "Text" })
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = name, HeaderText = name, DataPropertyName = name });
            // Mono bere hodnotu bunky podle poradi sloupce; cte se proto podle DataPropertyName.
            grid.CellFormatting += (s, e) =>
            {
                // The value is read by the column's DataPropertyName from the record at the same
                // row index; for example, the column "HICCode" in row 2 shows _records[2].HICCode,
                // whatever the column's position.
                if (e.RowIndex >= 0 && e.RowIndex < _records.Length && e.ColumnIndex >= 0)
                    e.Value = System.ComponentModel.TypeDescriptor.GetProperties(typeof(IMailboxMessageInfoRecord))[grid.Columns[e.ColumnIndex].DataPropertyName].GetValue(_records[e.RowIndex]);
            };
            filterCtr.Dock = DockStyle.Left;
            // The filter's load button reloads the list with its current filter.
            filterCtr.LoadDataClick += (s, e) => LoadRecords();
            lblLastDownload.Dock = DockStyle.Top;
            btnClose.Text = Properties.Resources.CLOSE;
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Click += (s, e) => { if (CloseButtonClick != null) CloseButtonClick(this, EventArgs.Empty); };
            Controls.Add(grid);
            Controls.Add(filterCtr);
            Controls.Add(lblLastDownload);
            Controls.Add(btnClose);
            btnDownloadVzp.Text = "Stáhnout zprávy z portálu VZP";
            btnDownloadVzp.Click += btnDownloadVzp_Click;
            Controls.Add(btnDownloadVzp);
            btnDetail.Click += (s, e) => ShowCurrentMessageDetail();
            Controls.Add(btnDetail);
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) ShowCurrentMessageDetail(); };
        }

        public string InitUniqueID { get; set; }

        public bool CaptionVisible { get; set; }

        public int DetailHeight { get; set; }

        public PortalSettings Settings { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Filtr nacita sve polozky az po nacteni (BeginInvoke); zpravy se nactou po nem.
            BeginInvoke(new MethodInvoker(() =>
            {
                LoadRecords();
                RefreshLastMessageDownloadTime();
            }));
        }

        private void LoadRecords()
        {
            IMailboxMessagePersistor persistor = ApplicationSettings.Instance.MailboxMessagePersistor;
            // A missing persistor or a null result both give an empty list rather than null.
            _records = persistor == null ? new IMailboxMessageInfoRecord[0]
                : persistor.LoadMessageInfos(filterCtr.MailboxMessageFilter, null) ?? new IMailboxMessageInfoRecord[0];
            grid.DataSource = _records.ToList();
            // The row whose UniqueID equals InitUniqueID becomes current; with duplicates the last
            // match wins, and with no match the grid keeps its default current cell.
            for (int i = 0; i < _records.Length; i++)
                if (_records[i].UniqueID == InitUniqueID)
                    grid.CurrentCell = grid.Rows[i].Cells[0];
        }

        /// <summary>
        /// Stahne zpravy schranek VZP B2B (pojistovny s vychozim portalem VZP a schrankami) a znovu nacte seznam.
        /// </summary>
        private void btnDownloadVzp_Click(object sender, EventArgs e)
        {
            IMailboxMessagePersistor persistor = ApplicationSettings.Instance.MailboxMessagePersistor;
            // Without a persistor or Settings the click does nothing, and the list is not
            // reloaded.
            if (persistor == null || Settings == null)
                return;
            // One download dialog runs in turn for each insurer in the VZP defaults whose default
            // portal is VZP and whose settings, fetched or created for that code, use mailboxes;
            // the downloaded count is not used.
            foreach (Configuration.PortalVzpSpecificDefaults d in ApplicationSettings.Instance.Defaults.PortalVZP.SpecificSettings)
            {
                if (ApplicationSettings.GetDefaultPortalTypeForHic(d.Code) != PortalType.VZP
                    || !Settings.PortalVzpSettings.GetOrCreateSpecificPortalSettings(d.Code).UseMailboxes)
                    continue;
                int downloaded;
                MailboxDownloaderForm.ShowDialog(FindForm(), Settings.PortalVzpSettings, persistor, d.Code, ApplicationSettings.Instance.UserName, out downloaded);
            }
            LoadRecords();
            RefreshLastMessageDownloadTime();
        }

        /// <summary>
        /// Detail vybrane zpravy; zpravy pojistovny s portalem VZP ukaze MailboxMessageVZPDetailFrm, s PortalZP MailboxMessageDetailFrm.
        /// </summary>
        public void ShowCurrentMessageDetail()
        {
            IMailboxMessageInfoRecord info = GetCurrentRecord();
            IMailboxMessagePersistor persistor = ApplicationSettings.Instance.MailboxMessagePersistor;
            if (info == null || persistor == null)
                return;
            // The full message is loaded by UniqueID including deleted ones, so a deleted message
            // can still be opened; anything other than exactly one match shows nothing.
            IMailboxMessageRecord[] records = persistor.LoadMessages(new MailboxMessageFilterObj { UniqueID = info.UniqueID, IncludeDeleted = true });
            if (records.Length != 1)
                return;
            // Messages of insurers with another portal type, or none, get no detail window.
            PortalType? portalType = ApplicationSettings.GetDefaultPortalTypeForHic(records[0].HICCode);
            if (portalType == PortalType.VZP)
                MailboxMessageVZPDetailFrm.ShowDialog(FindForm(), records[0], Settings);
            else if (portalType == PortalType.PortalZP)
                ECommunication.UI.PortalZP.Mailboxes.MailboxMessageDetailFrm.ShowDialog(FindForm(), records[0], null, Settings);
        }

        public void RefreshLastMessageDownloadTime()
        {
            IMailboxMessagePersistor persistor = ApplicationSettings.Instance.MailboxMessagePersistor;
            if (persistor != null)
                lblLastDownload.Text = persistor.LoadLastMessageDownloadTime(null).ToString();
        }

        public IMailboxMessageInfoRecord GetCurrentRecord()
        {
            // The grid is bound to a list in the same order as _records, so the row index maps
            // directly into the array.
            return grid.CurrentRow == null ? null : _records[grid.CurrentRow.Index];
        }

        /// <summary>
        /// Stahne zpravy schranek PortalZP (pojistovny s adresou portalu a schrankami) a znovu nacte seznam.
        /// </summary>
        private void btnDownloadZp_Click(object sender, EventArgs e)
        {
            try
            {
                // Without Settings a new PortalZpSettings object is used, so the wizard still
                // runs.
                var wizzard = new ECommunication.UI.PortalZP.Mailboxes.MailboxCommunicatorWizzard { Settings = Settings == null ? new ECommunication.PortalZP.PortalZpSettings() : Settings.PortalZpSettings };
                wizzard.DownloadMessages(FindForm(), false);
            }
            catch (Exception ex)
            {
                VALVIVEX.Tools.UI.Common.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
            }
            // The list is reloaded after a failure as well, since the catch block does not return.
            LoadRecords();
            RefreshLastMessageDownloadTime();
        }

        public ColumnInfoCol GetColumnInfo()
        {
            ColumnInfoCol col = new ColumnInfoCol();
            // DisplayIndex is recorded here, but ApplyColumnInfo restores only width and
            // visibility.
            foreach (DataGridViewColumn c in grid.Columns)
                col.Add(new ColumnInfoObj { Name = c.Name, Width = c.Width, Visible = c.Visible, DisplayIndex = c.DisplayIndex });
            return col;
        }

        public void ApplyColumnInfo(ColumnInfoCol columnInfo)
        {
            // Entries whose names match no grid column are skipped.
            foreach (ColumnInfoObj info in columnInfo)
                if (grid.Columns.Contains(info.Name))
                {
                    grid.Columns[info.Name].Width = info.Width;
                    grid.Columns[info.Name].Visible = info.Visible;
                }
        }
    }
}
