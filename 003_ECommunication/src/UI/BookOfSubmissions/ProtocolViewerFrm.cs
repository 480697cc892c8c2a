/*
 * Shows a submission's processing protocol as a four-column list. The caller assigns the protocol
 * XML to Protocol, which parses it and rebuilds the rows in record order.
 */
using System.Windows.Forms;
using ECommunication.Helpers;
using ECommunication.Protocol;

namespace ECommunication.UI.BookOfSubmissions
{
    /// <summary>
    /// Protokol zpracovani podani: zaznamy protokolu (cas, stav, uzivatel, text).
    /// </summary>
    internal class ProtocolViewerFrm : FormBase
    {
        /// <summary>
        /// The column order set in the constructor (time, state, user, text) must match the order
        /// of the four strings each row is built from.
        /// </summary>
        internal readonly ListView lvRecords = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly Button btnClose = new Button { Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };

        public ProtocolViewerFrm()
        {
            Text = Properties.Resources.PROTOCOL;
            Size = new System.Drawing.Size(720, 360);
            lvRecords.Columns.Add("Čas", 130);
            lvRecords.Columns.Add("Stav", 140);
            lvRecords.Columns.Add("Uživatel", 90);
            lvRecords.Columns.Add("Text", 340);
            btnClose.Text = Properties.Resources.CLOSE;
            Controls.Add(lvRecords);
            Controls.Add(btnClose);
            CancelButton = btnClose;
        }

        /// <summary>
        /// XML protokolu (SubmissionProtocol.ToXml).
        /// </summary>
        public string Protocol
        {
            set
            {
                // A fresh SubmissionProtocol is filled from the XML on every assignment, so
                // nothing from an earlier assignment carries over.
                SubmissionProtocol protocol = new SubmissionProtocol();
                protocol.FromXml(value);
                // The rows are cleared first, so assigning again replaces the list instead of
                // appending to it.
                lvRecords.Items.Clear();
                foreach (SubmissionProtocolRecord record in protocol.Records)
                    lvRecords.Items.Add(new ListViewItem(new[] { UIHelper.FormatDateTime(record.Time, null), LocalizationHelper.FormatSubmissionState(record.State), record.User, record.Text }));
            }
        }
    }
}
