using System.Windows.Forms;
using ECommunication.BatchExport;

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
            btnOK.Text = Properties.Resources.OK;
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

        public BatchExportSettings BatchExporterSettings
        {
            get { return settingsCtr.BatchExporterSettings; }
            set { settingsCtr.BatchExporterSettings = value; }
        }
    }
}
