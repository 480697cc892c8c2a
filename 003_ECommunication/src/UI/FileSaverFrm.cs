/*
 * The form shows the file names of a FileToSaveCol and lets the user pick a target folder,
 * starting at the user's Personal folder. On Save it hands the whole collection and the folder
 * path to SaveAll. Setting DataSource refills the list, which only displays names; a selection in
 * it does not limit what gets saved. A successful save closes the dialog with OK; an exception is
 * shown and the dialog stays open.
 */
using System;
using System.Windows.Forms;
using ECommunication.FileToSave;

namespace ECommunication.UI
{
	/// <summary>
	/// Uložení souborů (FileToSaveCol) do vybrané složky: seznam názvů, výběr složky, Uložit.
	/// </summary>
	internal class FileSaverFrm : Form
	{
		private readonly ListBox lstFiles = new ListBox { Name = "lstFiles", Dock = DockStyle.Fill };
		private readonly TextBox txtPath = new TextBox { Name = "txtPath", Dock = DockStyle.Top };
		private readonly Button btBrowse = new Button { Name = "btBrowse", Dock = DockStyle.Top, Text = "Vybrat složku..." };
		private readonly Button btSave = new Button { Name = "btSave", Dock = DockStyle.Bottom, Text = "&Uložit" };
		private FileToSaveCol _dataSource;

		public FileSaverFrm()
		{
			Text = "Uložit soubory";
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			txtPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			btBrowse.Click += (s, e) =>
			{
				// The folder dialog opens at the path currently typed, and cancelling it leaves
				// the path unchanged.
				using (var dlg = new FolderBrowserDialog { SelectedPath = txtPath.Text })
					if (dlg.ShowDialog(this) == DialogResult.OK)
						txtPath.Text = dlg.SelectedPath;
			};
			btSave.Click += btSave_Click;
			// The Fill list is added first, so it is docked last and takes whatever space the Top
			// and Bottom controls leave.
			Controls.Add(lstFiles);
			Controls.Add(btBrowse);
			Controls.Add(txtPath);
			Controls.Add(btSave);
		}

		/// <summary>
		/// Soubory k uložení.
		/// </summary>
		public FileToSaveCol DataSource
		{
			get { return _dataSource; }
			set
			{
				_dataSource = value;
				lstFiles.Items.Clear();
				if (value != null)
					foreach (FileToSaveObj f in value)
						lstFiles.Items.Add(f.FileName);
			}
		}

		private void btSave_Click(object sender, EventArgs e)
		{
			try
			{
				// Without a DataSource nothing is written, but the dialog still closes with OK.
				if (_dataSource != null)
					_dataSource.SaveAll(this, txtPath.Text);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				VALVIVEX.Tools.UI.Common.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
		}
	}
}
