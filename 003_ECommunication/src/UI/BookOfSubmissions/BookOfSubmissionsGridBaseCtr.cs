/*
 * Abstract base for submission grids: builds a read-only, full-row-select grid with one text
 * column per record property. It formats cells for display and raises Confirmed and RowActivated.
 * It also handles column settings, clipboard copy and HTML printing. Subclasses supply data
 * loading, sorting, the current record, row refresh and selection by ID. Callers set Filter before
 * calling LoadData. The persistor always comes from the global ApplicationSettings instance.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using ECommunication.BookOfSubmissions;
using ECommunication.Helpers;
using XmlProps;

namespace ECommunication.UI.BookOfSubmissions
{
	/// <summary>
	/// Spolecny zaklad gridu knihy podani (nestrankovany i strankovane): grid se sloupci zaznamu,
	/// filtr, persistor, udalosti Confirmed/RowActivated, sloupce, kopie a tisk seznamu.
	/// </summary>
	internal abstract class BookOfSubmissionsGridBaseCtr : UserControl
	{
		/// <summary>
		/// Grid supplies the Confirmed and RowActivated events, column-info handling and
		/// GetSelectedRecords used below.
		/// </summary>
		protected Grid dataGridView1;
		protected DataGridViewTextBoxColumn createdDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn sentDateDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn hicCodeDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn stateDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn messagesDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn submissionIDDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn invoiceNumberDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn totalSumDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn periodFromDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn periodToDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn requestTypeDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn hcpCodeDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn hcpPersonNameDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn userDescriptionDataGridViewTextBoxColumn;
		protected DataGridViewTextBoxColumn attachmentCountGridViewTextBoxColumn;

		protected BookOfSubmissionsGridBaseCtr()
		{
			dataGridView1 = new Grid();
			dataGridView1.Dock = DockStyle.Fill;
			dataGridView1.ReadOnly = true;
			dataGridView1.AllowUserToAddRows = false;
			dataGridView1.AllowUserToDeleteRows = false;
			dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dataGridView1.Name = "dataGridView1";
			// Columns are added in this order; DataPropertyName names the record property read for
			// each cell.
			createdDataGridViewTextBoxColumn = AddColumn("created", "Created", "Vytvořeno");
			sentDateDataGridViewTextBoxColumn = AddColumn("sentDate", "SentDate", "Odesláno");
			hicCodeDataGridViewTextBoxColumn = AddColumn("hicCode", "HICCode", "ZP");
			stateDataGridViewTextBoxColumn = AddColumn("state", "State", "Stav");
			messagesDataGridViewTextBoxColumn = AddColumn("messages", "Messages", "Zprávy");
			submissionIDDataGridViewTextBoxColumn = AddColumn("submissionID", "SubmissionID", "Číslo podání");
			invoiceNumberDataGridViewTextBoxColumn = AddColumn("invoiceNumber", "InvoiceNumber", "Číslo faktury");
			totalSumDataGridViewTextBoxColumn = AddColumn("totalSum", "TotalSum", "Částka");
			periodFromDataGridViewTextBoxColumn = AddColumn("periodFrom", "PeriodFrom", "Období od");
			periodToDataGridViewTextBoxColumn = AddColumn("periodTo", "PeriodTo", "Období do");
			requestTypeDataGridViewTextBoxColumn = AddColumn("requestType", "RequestType", "Typ podání");
			hcpCodeDataGridViewTextBoxColumn = AddColumn("hcpCode", "HCPCode", "IČZ");
			hcpPersonNameDataGridViewTextBoxColumn = AddColumn("hcpPersonName", "HCPPersonName", "Autor");
			userDescriptionDataGridViewTextBoxColumn = AddColumn("userDescription", "UserDescription", "Poznámka");
			attachmentCountGridViewTextBoxColumn = AddColumn("attachmentCount", "AttachmentsCount", "Přílohy");
			dataGridView1.CellFormatting += dataGridView1_CellFormatting;
			dataGridView1.Confirmed += (s, e) => OnConfirmed(e);
			// The grid's own arguments are dropped; subscribers always get EventArgs.Empty.
			dataGridView1.RowActivated += (s, e) => OnRowActivated(EventArgs.Empty);
			Controls.Add(dataGridView1);
		}

		/// <summary>
		/// Adds the column to the grid and returns it, so the constructor can keep it in its field.
		/// </summary>
		private DataGridViewTextBoxColumn AddColumn(string name, string dataPropertyName, string headerText)
		{
			DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn { Name = name, DataPropertyName = dataPropertyName, HeaderText = headerText };
			dataGridView1.Columns.Add(column);
			return column;
		}

		/// <summary>
		/// Stav, typ, zpravy, data a castka se zobrazuji textem pro uzivatele.
		/// </summary>
		private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Keeps the grid-supplied value unless a record property is found below.
			object value = e.Value;
			// Hodnota se cte z vazaneho zaznamu podle DataPropertyName (Mono bere vlastnost podle
			// poradi sloupce, ne podle jmena).
			object item = e.RowIndex >= 0 && e.RowIndex < dataGridView1.RowCount ? dataGridView1.Rows[e.RowIndex].DataBoundItem : null;
			// Header rows and cells have a negative index and get no property name.
			string propertyName = e.ColumnIndex >= 0 ? dataGridView1.Columns[e.ColumnIndex].DataPropertyName : null;
			if (item != null && !string.IsNullOrEmpty(propertyName))
			{
				// Only properties visible on the IBookOfSubmissionsRecordInfo type resolve; an
				// unknown name keeps the grid-supplied value.
				PropertyDescriptor property = TypeDescriptor.GetProperties(typeof(IBookOfSubmissionsRecordInfo))[propertyName];
				if (property != null)
					e.Value = value = property.GetValue(item);
			}
			// The first matching type wins. A DateTime? with a value boxes as DateTime and is
			// formatted, while null falls through. Other types return without FormattingApplied,
			// so the grid formats them itself.
			if (value is SubmissionStateEnum)
				e.Value = LocalizationHelper.FormatSubmissionState((SubmissionStateEnum)value);
			else if (value is SubmissionTypeEnum)
				e.Value = LocalizationHelper.FormatSubmissionType((SubmissionTypeEnum)value);
			else if (value is IBookOfSubmissionMessages)
				e.Value = UIHelper.FormatMessagesCell((IBookOfSubmissionMessages)value);
			else if (value is DateTime)
				e.Value = UIHelper.FormatDate((DateTime)value);
			else if (value is decimal)
				e.Value = UIHelper.FormatSum((decimal)value);
			else
				return;
			// Tells the grid the replaced value is final display text.
			e.FormattingApplied = true;
		}

		/// <summary>
		/// Hidden from the designer, so it is never serialized into designer code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal IBookOfSubmissionsPersistor Persistor
		{
			get { return ApplicationSettings.Instance.BookOfSubmissionsPersistor; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal BookOfSubmissionsFilter Filter { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal abstract string Sort { get; set; }

		internal bool HasRows
		{
			// Counts all rows currently in the grid, not only the selected ones.
			get { return dataGridView1.RowCount > 0; }
		}

		public event EventHandler Confirmed;

		protected virtual void OnConfirmed(EventArgs e)
		{
			if (Confirmed != null)
				Confirmed(this, e);
		}

		public event EventHandler RowActivated;

		protected virtual void OnRowActivated(EventArgs e)
		{
			if (RowActivated != null)
				RowActivated(this, e);
		}

		internal ColumnInfoCol GetColumnInfo()
		{
			return dataGridView1.GetColumnInfo();
		}

		internal void ApplyColumnInfo(ColumnInfoCol columnInfo)
		{
			dataGridView1.ApplyColumnInfo(columnInfo);
		}

		internal void ShowColumnSettings(IWin32Window dlgOwner)
		{
			dataGridView1.ShowColumnSettings(dlgOwner);
		}

		internal abstract IBookOfSubmissionsRecordInfo GetCurrentRecord();

		/// <summary>
		/// By default returns the grid's selected rows cast to record info; subclasses may
		/// override.
		/// </summary>
		internal virtual IBookOfSubmissionsRecordInfo[] GetSelectedRecords()
		{
			return dataGridView1.GetSelectedRecords<IBookOfSubmissionsRecordInfo>();
		}

		/// <summary>
		/// Vybrane radky do schranky jako text oddeleny tabulatory (viditelne sloupce).
		/// </summary>
		internal virtual void Copy()
		{
			// GetClipboardContent returns null when nothing is selected; the check avoids passing
			// null to the clipboard.
			DataObject data = dataGridView1.GetClipboardContent();
			if (data != null)
				Clipboard.SetDataObject(data);
		}

		/// <summary>
		/// Seznam (viditelne sloupce, vsechny radky) jako HTML tabulka pro tisk, s nadpisem caption.
		/// </summary>
		internal virtual string GetHtmlForPrint(string caption)
		{
			// The caption, headers and cell texts are all HTML-encoded before they are appended.
			StringBuilder sb = new StringBuilder();
			sb.Append("<html><head><title></title></head><body><h2>").Append(System.Net.WebUtility.HtmlEncode(caption)).Append("</h2><table border=\"1\" style=\"border-collapse:collapse;\"><tr>");
			// Header cells use the same Visible test as the body cells, so the columns line up.
			foreach (DataGridViewColumn column in dataGridView1.Columns)
				if (column.Visible)
					sb.Append("<th>").Append(System.Net.WebUtility.HtmlEncode(column.HeaderText)).Append("</th>");
			sb.Append("</tr>");
			// Prints every row, not just the selected ones.
			foreach (DataGridViewRow row in dataGridView1.Rows)
			{
				sb.Append("<tr>");
				// FormattedValue includes the CellFormatting output above, so printed text matches
				// the screen.
				foreach (DataGridViewCell cell in row.Cells)
					if (cell.OwningColumn.Visible)
						sb.Append("<td>").Append(System.Net.WebUtility.HtmlEncode(Convert.ToString(cell.FormattedValue))).Append("</td>");
				sb.Append("</tr>");
			}
			sb.Append("</table></body></html>");
			return sb.ToString();
		}

		/// <summary>
		/// BookOfSubmissionsViewer passes null on a filter reload and InitUniqueID on first load.
		/// </summary>
		internal abstract void LoadData(string initUniqueID);

		internal abstract void LoadDataSource();

		/// <summary>
		/// Called after the detail dialog closes so the row shows saved changes.
		/// </summary>
		internal abstract void RefreshRecord(IBookOfSubmissionsRecordInfo record);

		internal abstract bool SetActiveRecordByID(string initUniqueID);
	}
}
