using System;
using System.Linq;
using System.Windows.Forms;
using ECommunication.BookOfSubmissions;
using XmlProps;

namespace ECommunication.UI.BookOfSubmissions
{
    /// <summary>
    /// Kniha podani: seznam zaznamu z persistoru, dvojklik otevre detail.
    /// </summary>
    internal class BookOfSubmissionsViewer : UserControl
    {
        private readonly DataGridView grid = new DataGridView();
        private readonly Button btnRefresh = new Button();
        private readonly Button btnClose = new Button();
        private IBookOfSubmissionsRecordInfo[] _records = new IBookOfSubmissionsRecordInfo[0];

        public event EventHandler CloseButtonClick;
        public event SubmissionRequestHeaderChangedEventHandler SubmissionRequestHeaderChanged;

        public BookOfSubmissionsViewer()
        {
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoGenerateColumns = false;
            foreach (string name in new[] { "UniqueID", "Created", "HICCode", "HCPCode", "InvoiceNumber", "State", "SubmissionID" })
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = name, HeaderText = name, DataPropertyName = name });
            btnRefresh.Text = Properties.Resources.REFRESH;
            btnRefresh.Dock = DockStyle.Bottom;
            btnRefresh.Click += (s, e) => LoadRecords();
            btnClose.Text = Properties.Resources.CLOSE;
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Click += (s, e) => { if (CloseButtonClick != null) CloseButtonClick(this, EventArgs.Empty); };
            Controls.Add(grid);
            Controls.Add(btnRefresh);
            Controls.Add(btnClose);
        }

        public string InitUniqueID { get; set; }

        public bool CaptionVisible { get; set; }

        private PortalSettings _settings;

        public PortalSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadRecords();
        }

        private void LoadRecords()
        {
            IBookOfSubmissionsPersistor persistor = ApplicationSettings.Instance.BookOfSubmissionsPersistor;
            _records = persistor == null ? new IBookOfSubmissionsRecordInfo[0]
                : persistor.LoadInfoRecords(new BookOfSubmissionsFilter(), null) ?? new IBookOfSubmissionsRecordInfo[0];
            grid.DataSource = _records.ToList();
            for (int i = 0; i < _records.Length; i++)
                if (_records[i].UniqueID == InitUniqueID)
                    grid.CurrentCell = grid.Rows[i].Cells[0];
        }

        public IBookOfSubmissionsRecordInfo GetCurrentRecord()
        {
            return grid.CurrentRow == null ? null : _records[grid.CurrentRow.Index];
        }

        public ColumnInfoCol GetColumnInfo()
        {
            ColumnInfoCol col = new ColumnInfoCol();
            foreach (DataGridViewColumn c in grid.Columns)
                col.Add(new ColumnInfoObj { Name = c.Name, Width = c.Width, Visible = c.Visible, DisplayIndex = c.DisplayIndex });
            return col;
        }

        public void ApplyColumnInfo(ColumnInfoCol columnInfo)
        {
            foreach (ColumnInfoObj info in columnInfo)
                if (grid.Columns.Contains(info.Name))
                {
                    grid.Columns[info.Name].Width = info.Width;
                    grid.Columns[info.Name].Visible = info.Visible;
                }
        }
    }
}
