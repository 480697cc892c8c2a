/*
 * Edits a BatchExportSettings object through the batchExporterSettingsCmp1 binding component. The
 * main folder box and three check boxes are bound to its properties, while the read-only subfolder
 * box is refreshed by hand. Replacing the settings object moves the PropertyChanged subscription
 * to the new object, and any change of MainExportFolder recomputes the subfolder text.
 */
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.UI.Common;
using ECommunication.BatchExport;
using ECommunication.IOTools;
using ECommunication.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ECommunication.UI.BatchExport
{
	internal class BatchExporterSettingsCtr : UserControl
	{
		private IContainer components;

		private Label LabFolderToExport;

		private TextBox txtMainFolder;

		private CheckBox checkBox2;

		private CheckBox checkBox1;

		private Button btBrowseFolder;

		private BatchExportSettingsCmp batchExporterSettingsCmp1;

		private Label label1;

		private TextBox txtSubfolderName;

		private CheckBox chbExportCoverLetter;

		private Panel pnlMainFolder;

		private Panel pnlSubfolder;

		private Panel pnlCheckboxes;

		/// <summary>
		/// DefaultValue(true) stops the designer from writing this property while the panel is
		/// visible.
		/// </summary>
		[DefaultValue(true)]
		public bool SubfolderVisible
		{
			get
			{
				return pnlSubfolder.Visible;
			}
			set
			{
				pnlSubfolder.Visible = value;
			}
		}

		/// <summary>
		/// Hidden from designer serialization, so the designer writes no value for the settings
		/// object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal BatchExportSettings BatchExporterSettings
		{
			get
			{
				return batchExporterSettingsCmp1.InternalObject;
			}
			set
			{
				// Detaching from the old object first stops it from refreshing this control after
				// it has been replaced.
				if (BatchExporterSettings != null)
				{
					BatchExporterSettings.PropertyChanged -= new PropertyChangedEventHandler(BatchExporterSettings_PropertyChanged);
				}

				batchExporterSettingsCmp1.InternalObject = value;
				SetSubfolderName();
				// The subfolder text is refreshed before subscribing, because the new object may
				// already hold a different main folder.
				BatchExporterSettings.PropertyChanged += new PropertyChangedEventHandler(BatchExporterSettings_PropertyChanged);
			}
		}

		public BatchExporterSettingsCtr()
		{
			InitializeComponent();
			// Subscribes to the object the binding component already holds, so main-folder changes
			// are tracked before any caller assigns settings.
			BatchExporterSettings.PropertyChanged += new PropertyChangedEventHandler(BatchExporterSettings_PropertyChanged);
		}

		private void BatchExporterSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "MainExportFolder")
			{
				SetSubfolderName();
			}
		}

		private void SetSubfolderName()
		{
			// When the helper reports that the main folder is on a diskette drive, the box is
			// cleared; otherwise it shows SubfolderName.
			if (!IOTools.IOTools.GetDriveIsDiskette(BatchExporterSettings.MainExportFolder))
			{
				txtSubfolderName.Text = BatchExporterSettings.SubfolderName;
				return;
			}

			txtSubfolderName.Text = string.Empty;
		}

		private void btBrowseFolder_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			try
			{
				using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
				{
					folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
					folderBrowserDialog.Description = Resources.FOLDER_FOR_BATCH_EXPORT_DIALOG_DESCRIPTION;

					if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
					{
						txtMainFolder.Text = folderBrowserDialog.SelectedPath;
						// The settings object is written directly as well as the bound text box,
						// because that text binding pushes edits back only on validation. The
						// resulting PropertyChanged refreshes the subfolder box.
						batchExporterSettingsCmp1.InternalObject.MainExportFolder = folderBrowserDialog.SelectedPath;
					}
				}
			}
			catch (Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Moves focus to the next tab stop after LabFolderToExport. That is txtMainFolder, since
		/// in the same panel the label has TabIndex 0 and the box has 1.
		/// </summary>
		public void SelectMainFolderEditBox()
		{
			this.SelectNextControl(LabFolderToExport, true, true, true, true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			btBrowseFolder = new Button();
			chbExportCoverLetter = new CheckBox();
			batchExporterSettingsCmp1 = new BatchExportSettingsCmp();
			checkBox2 = new CheckBox();
			checkBox1 = new CheckBox();
			label1 = new Label();
			LabFolderToExport = new Label();
			txtSubfolderName = new TextBox();
			txtMainFolder = new TextBox();
			pnlMainFolder = new Panel();
			pnlSubfolder = new Panel();
			pnlCheckboxes = new Panel();
			pnlMainFolder.SuspendLayout();
			pnlSubfolder.SuspendLayout();
			pnlCheckboxes.SuspendLayout();
			SuspendLayout();
			btBrowseFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btBrowseFolder.Location = new Point(268, 22);
			btBrowseFolder.Name = "btBrowseFolder";
			btBrowseFolder.Size = new Size(36, 20);
			btBrowseFolder.TabIndex = 2;
			btBrowseFolder.Text = "...";
			btBrowseFolder.UseVisualStyleBackColor = true;
			btBrowseFolder.Click += new EventHandler(btBrowseFolder_Click);
			chbExportCoverLetter.AutoSize = true;
			chbExportCoverLetter.DataBindings.Add(new Binding("Checked", batchExporterSettingsCmp1, "ExportCoverLetter", true, DataSourceUpdateMode.OnPropertyChanged));
			chbExportCoverLetter.Location = new Point(15, 58);
			chbExportCoverLetter.Name = "chbExportCoverLetter";
			chbExportCoverLetter.Size = new Size(204, 17);
			chbExportCoverLetter.TabIndex = 2;
			chbExportCoverLetter.Text = "&Exportovat i soubor PRUVODKA.TXT";
			chbExportCoverLetter.UseVisualStyleBackColor = true;
			checkBox2.AutoSize = true;
			checkBox2.DataBindings.Add(new Binding("Checked", batchExporterSettingsCmp1, "ClearNotEmptyExportFolder", true, DataSourceUpdateMode.OnPropertyChanged));
			checkBox2.Location = new Point(15, 34);
			checkBox2.Name = "checkBox2";
			checkBox2.Size = new Size(226, 17);
			checkBox2.TabIndex = 1;
			checkBox2.Text = "Před kopírováním s&mazat obsah adresáře";
			checkBox2.UseVisualStyleBackColor = true;
			checkBox1.AutoSize = true;
			checkBox1.DataBindings.Add(new Binding("Checked", batchExporterSettingsCmp1, "CreateNewExportFolderIfNotExists", true, DataSourceUpdateMode.OnPropertyChanged));
			checkBox1.Location = new Point(15, 10);
			checkBox1.Name = "checkBox1";
			checkBox1.Size = new Size(244, 17);
			checkBox1.TabIndex = 0;
			checkBox1.Text = "&Automaticky vytvořit adresář pokud neexistuje";
			checkBox1.UseVisualStyleBackColor = true;
			label1.AutoSize = true;
			label1.Location = new Point(12, 2);
			label1.Name = "label1";
			label1.Size = new Size(263, 13);
			label1.TabIndex = 0;
			label1.Text = "Podadresář v hlavním adresáři podle ZP a &typu dávky";
			LabFolderToExport.AutoSize = true;
			LabFolderToExport.Location = new Point(12, 7);
			LabFolderToExport.Name = "LabFolderToExport";
			LabFolderToExport.Size = new Size(161, 13);
			LabFolderToExport.TabIndex = 0;
			LabFolderToExport.Text = "&Hlavní adresář pro export dávek";
			txtSubfolderName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtSubfolderName.BackColor = SystemColors.Info;
			txtSubfolderName.Location = new Point(15, 18);
			txtSubfolderName.Name = "txtSubfolderName";
			txtSubfolderName.ReadOnly = true;
			txtSubfolderName.Size = new Size(248, 20);
			txtSubfolderName.TabIndex = 1;
			txtSubfolderName.TabStop = false;
			txtMainFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtMainFolder.DataBindings.Add(new Binding("Text", batchExporterSettingsCmp1, "MainExportFolder", true));
			txtMainFolder.Location = new Point(15, 23);
			txtMainFolder.Name = "txtMainFolder";
			txtMainFolder.Size = new Size(248, 20);
			txtMainFolder.TabIndex = 1;
			pnlMainFolder.Controls.Add(txtMainFolder);
			pnlMainFolder.Controls.Add(btBrowseFolder);
			pnlMainFolder.Controls.Add(LabFolderToExport);
			pnlMainFolder.Dock = DockStyle.Top;
			pnlMainFolder.Location = new Point(0, 0);
			pnlMainFolder.Margin = new Padding(2);
			pnlMainFolder.Name = "pnlMainFolder";
			pnlMainFolder.Size = new Size(320, 51);
			pnlMainFolder.TabIndex = 0;
			pnlSubfolder.Controls.Add(label1);
			pnlSubfolder.Controls.Add(txtSubfolderName);
			pnlSubfolder.Dock = DockStyle.Top;
			pnlSubfolder.Location = new Point(0, 51);
			pnlSubfolder.Margin = new Padding(2);
			pnlSubfolder.Name = "pnlSubfolder";
			pnlSubfolder.Size = new Size(320, 47);
			pnlSubfolder.TabIndex = 1;
			pnlCheckboxes.Controls.Add(checkBox1);
			pnlCheckboxes.Controls.Add(checkBox2);
			pnlCheckboxes.Controls.Add(chbExportCoverLetter);
			pnlCheckboxes.Dock = DockStyle.Top;
			pnlCheckboxes.Location = new Point(0, 98);
			pnlCheckboxes.Margin = new Padding(2);
			pnlCheckboxes.Name = "pnlCheckboxes";
			pnlCheckboxes.Size = new Size(320, 82);
			pnlCheckboxes.TabIndex = 2;
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			AutoScroll = true;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			BackColor = Color.FromArgb(237, 244, 255);
			Controls.Add(pnlCheckboxes);
			Controls.Add(pnlSubfolder);
			Controls.Add(pnlMainFolder);
			MinimumSize = new Size(320, 0);
			Name = "BatchExporterSettingsCtr";
			Size = new Size(320, 180);
			pnlMainFolder.ResumeLayout(false);
			pnlMainFolder.PerformLayout();
			pnlSubfolder.ResumeLayout(false);
			pnlSubfolder.PerformLayout();
			pnlCheckboxes.ResumeLayout(false);
			pnlCheckboxes.PerformLayout();
			ResumeLayout(false);
		}
	}
}
