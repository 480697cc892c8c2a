/*
 * Lets the user choose what happens to a prepared submission. Send, Send later and Cancel close
 * the dialog through their DialogResult values (OK, Retry, Cancel). Save to disk runs a batch
 * export instead, and only on success sets SubmissionWasSavedToDisk and closes with Cancel, so the
 * caller must read that flag to tell saving apart from cancelling.
 */
using System;
using System.Windows.Forms;
using ECommunication.BatchExport;

namespace ECommunication.UI
{
    /// <summary>
    /// Rozcesti pred odeslanim podani: odeslat (OK), ulozit na disk (Cancel s priznakem),
    /// odlozit (Retry), nebo zrusit (Cancel).
    /// </summary>
    internal class CrossroadsFrm : FormBase
    {
        private readonly Label lblInfo = new Label();
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
        internal readonly Button btnSend = new Button();
        internal readonly Button btnSave = new Button();
        internal readonly Button btnDelay = new Button();
        internal readonly Button btnCancel = new Button();

        public CrossroadsFrm()
        {
            Text = Properties.Resources.CROSSROADS_CAPTION;
            Size = new System.Drawing.Size(520, 220);
            lblInfo.Dock = DockStyle.Fill;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 36;
            btnSend.Text = Properties.Resources.SEND;
            btnSend.DialogResult = DialogResult.OK;
            btnSave.Text = Properties.Resources.SAVE_TO_DISK;
            // Save has no DialogResult, so clicking it leaves the dialog open until the handler
            // sets one.
            btnSave.Click += btnSave_Click;
            btnDelay.Text = Properties.Resources.SEND_LATER;
            btnDelay.DialogResult = DialogResult.Retry;
            btnCancel.Text = Properties.Resources.CANCEL;
            btnCancel.DialogResult = DialogResult.Cancel;
            pnlButtons.Controls.AddRange(new Control[] { btnSend, btnSave, btnDelay, btnCancel });
            Controls.Add(lblInfo);
            Controls.Add(pnlButtons);
            CancelButton = btnCancel;
        }

        public SubmissionRequest SubmissionRequest { get; set; }

        public PortalSettings Settings { get; set; }

        /// <summary>
        /// Davky byly ulozeny na disk; okno se pak zavre s Cancel.
        /// </summary>
        public bool SubmissionWasSavedToDisk { get; private set; }

        protected override void AfterLoad()
        {
            // Without a request, the label stays empty.
            if (SubmissionRequest != null)
                lblInfo.Text = string.Format(Properties.Resources.CROSSROADS_INFO_0_1_2,
                    SubmissionRequest.HicCode, SubmissionRequest.HcpCode, SubmissionRequest.InvoiceNumber);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SubmissionRequest request = SubmissionRequest;
                FDavkaType fDavkaType = request.GetFDavkaType();
                // FDAVKA_FVD and FDAVKA_FZ requests are exported together with an internally built
                // FDAVKA. Every other type is exported from HicCode, HcpCode and HcpOrgNum.
                BatchExporter exporter = fDavkaType == FDavkaType.FDAVKA_FVD || fDavkaType == FDavkaType.FDAVKA_FZ
                    ? new BatchExporter(request.Kdavka, request.CreateFDavkaInternal(), request.Attachments)
                    : new BatchExporter(request.Kdavka, request.HicCode, request.HcpCode, request.HcpOrgNum, request.Attachments);
                SpecificSettings specific = Settings == null ? null : Settings.CommonSettings.SpecificSettings.Find(request.HicCode);
                // The export settings are chosen in three steps. The specific settings found by
                // HicCode are used when they exist and are not empty; otherwise the common ones
                // are used; and a default BatchExportSettings is used when Settings is null.
                IBatchExportSettings exportSettings = specific != null && !specific.BatchExportSettings.IsEmpty
                    ? specific.BatchExportSettings
                    : (Settings != null ? Settings.CommonSettings.BatchExportSettings : new BatchExportSettings());
                exporter.SetBatchExportSettings(exportSettings, null);
                // A false result leaves the dialog open and the flag unset.
                if (exporter.Export(this))
                {
                    SubmissionWasSavedToDisk = true;
                    DialogResult = DialogResult.Cancel;
                }
            }
            catch (Exception ex)
            {
                // Any failure goes to ShowError, and the dialog stays open for another choice.
                ShowError(ex);
            }
        }
    }
}
