/*
 * Dialog that edits export settings through an embedded settings control and checks the export
 * folder when it closes with OK. If the folder is missing, it is created only when the settings
 * allow that. Otherwise the close is cancelled with an error. An existing folder has its files
 * deleted when the settings ask for clearing. Any exception keeps the dialog open so the user can
 * change the settings.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ECommunication.BatchExport;
using ECommunication.BatchExport.Exceptions;

namespace ECommunication.UI.BatchExport
{
    /// <summary>
    /// Dotaz na nastaveni exportu pred ulozenim davek na disk.
    /// </summary>
    internal class BatchExporterSettingsFrm : FormBase
    {
        private readonly BatchExporterSettingsCtr settingsCtr = new BatchExporterSettingsCtr();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public BatchExporterSettingsFrm()
        {
            Text = Properties.Resources.BATCH_EXPORT;
            Size = new System.Drawing.Size(520, 300);
            settingsCtr.Dock = DockStyle.Fill;
            btnOK.Text = Properties.Resources.BUTTON_OK;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Dock = DockStyle.Bottom;
            btnCancel.Text = Properties.Resources.CANCEL;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Dock = DockStyle.Bottom;
            Controls.Add(settingsCtr);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Passes straight through to the embedded control; set it before showing the dialog.
        /// </summary>
        public BatchExportSettings BatchExporterSettings
        {
            get { return settingsCtr.BatchExporterSettings; }
            set { settingsCtr.BatchExporterSettings = value; }
        }

        /// <summary>
        /// OK: chybejici slozku exportu zalozi (smi-li),
        /// neprazdnou vycisti (ma-li).
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancel, or a close already vetoed by the base class or a handler, skips all folder
            // work.
            if (DialogResult != DialogResult.OK || e.Cancel)
                return;
            try
            {
                BatchExportSettings settings = BatchExporterSettings;
                string folder = settings.GetFullExportFolder();
                if (!Directory.Exists(folder))
                {
                    // Thrown here so the catch below cancels the close and shows the message.
                    if (!settings.CreateNewExportFolderIfNotExists)
                        throw new BatchExportException(string.Format(Properties.Resources.DIRECTORY_NOT_FOUND_EXCEPTION_0, folder));
                    Directory.CreateDirectory(folder);
                }
                else if (settings.ClearNotEmptyExportFolder)
                {
                    // Directory.GetFiles without a search option lists only top-level files, so
                    // subfolders and their contents stay.
                    foreach (string file in Directory.GetFiles(folder))
                        File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                // Keeps the form open; DialogResult OK is not returned to the caller.
                e.Cancel = true;
                ShowError(ex);
            }
        }
    }
}
