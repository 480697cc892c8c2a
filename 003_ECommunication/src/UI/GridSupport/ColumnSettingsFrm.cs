/*
 * The form lists the columns of a ColumnInfoCol as check boxes, each labelled with its header name
 * (or its name when the header is empty) and checked by its current Visible flag. OK writes each
 * check state back into the collection by position. Cancel leaves the collection untouched.
 */
using System.Windows.Forms;
using XmlProps;

namespace ECommunication.UI.GridSupport
{
	/// <summary>
	/// Nastaveni sloupcu gridu: zaskrtnute sloupce jsou viditelne. OK prenese viditelnost do ColumnInfoCollection.
	/// </summary>
	internal class ColumnSettingsFrm : FormBase
	{
		private readonly CheckedListBox clbColumns = new CheckedListBox();
		internal readonly Button btnOK = new Button();
		private readonly Button btnCancel = new Button();
		private ColumnInfoCol _columnInfoCollection;

		public ColumnSettingsFrm()
		{
			Text = Properties.Resources.SETTINGS;
			Size = new System.Drawing.Size(300, 360);
			clbColumns.Dock = DockStyle.Fill;
			clbColumns.CheckOnClick = true;
			FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			btnCancel.Text = Properties.Resources.CANCEL;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Text = Properties.Resources.BUTTON_OK;
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Click += (s, e) =>
			{
				// List item i matches collection item i only because the setter adds the items in
				// collection order, and ColumnInfoCollection must be set before OK is clicked.
				for (int i = 0; i < _columnInfoCollection.Count; i++)
					_columnInfoCollection[i].Visible = clbColumns.GetItemChecked(i);
			};
			pnlButtons.Controls.Add(btnCancel);
			pnlButtons.Controls.Add(btnOK);
			Controls.Add(clbColumns);
			Controls.Add(pnlButtons);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		public ColumnInfoCol ColumnInfoCollection
		{
			get { return _columnInfoCollection; }
			set
			{
				_columnInfoCollection = value;
				clbColumns.Items.Clear();
				// The setter enumerates the value, so it expects a non-null collection.
				foreach (ColumnInfoObj info in value)
					clbColumns.Items.Add(string.IsNullOrEmpty(info.HeaderName) ? info.Name : info.HeaderName, info.Visible);
			}
		}
	}
}
