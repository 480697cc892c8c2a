/*
 * Shows a read-only header for one submission record as caption/value label pairs. Assigning the
 * record reloads the mailbox messages for its submission number and then rebuilds the table.
 * Messages is loaded only when the record has a submission number and a mailbox-message persistor
 * is configured; otherwise it stays null. The message IDs are shown joined in one field.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ECommunication.BookOfSubmissions;
using ECommunication.Helpers;
using ECommunication.Mailboxes;

namespace ECommunication.UI.BookOfSubmissions
{
    /// <summary>
    /// Hlavicka detailu podani: udaje zaznamu a zpravy ze schranek k cislu podani.
    /// </summary>
    internal class BookOfSubmissionsDetailHeaderCtr : UserControl
    {
        /// <summary>
        /// Four columns, so each table row holds two caption/value pairs.
        /// </summary>
        private readonly TableLayoutPanel tlpFields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, AutoScroll = true };
        private IBookOfSubmissionsRecord _record;

        public BookOfSubmissionsDetailHeaderCtr()
        {
            Controls.Add(tlpFields);
        }

        public int? ParentMessageID { get; set; }

        public PortalSettings Settings { get; set; }

        /// <summary>
        /// Zpravy ze schranek k cislu podani (null, kdyz podani nema cislo nebo chybi persistor zprav).
        /// </summary>
        public List<IMailboxMessageRecord> Messages { get; private set; }

        /// <summary>
        /// Order matters: Messages is cleared, reloaded, then RefreshData reads it.
        /// </summary>
        public IBookOfSubmissionsRecord BookOfSubmissionsRecord
        {
            get { return _record; }
            set
            {
                _record = value;
                Messages = null;
                // Any failed condition leaves Messages null and the Zprávy field empty.
                if (value != null && !string.IsNullOrEmpty(value.SubmissionID) && ApplicationSettings.Instance.MailboxMessagePersistor != null)
                {
                    IMailboxMessageRecord[] messages = BookOfSubmissionsHelper.LoadMailboxMessages(value.SubmissionID);
                    // A null result from the helper also leaves Messages null.
                    if (messages != null)
                        Messages = new List<IMailboxMessageRecord>(messages);
                }
                RefreshData();
            }
        }

        private void RefreshData()
        {
            // Layout is suspended while all labels are cleared and re-added, and resumed once at
            // the end.
            tlpFields.SuspendLayout();
            tlpFields.Controls.Clear();
            // A null record leaves the table empty.
            if (_record != null)
            {
                AddField("Datum vytvoření:", UIHelper.FormatDate(_record.Created));
                AddField("Typ podání:", LocalizationHelper.FormatSubmissionType(_record.RequestType));
                AddField("Zdr. pojišťovna:", _record.HICCode);
                AddField("Číslo podání:", _record.SubmissionID);
                AddField("Autor:", _record.HCPPersonName);
                AddField("Datum podání:", UIHelper.FormatDate(_record.SentDate));
                AddField("IČZ:", _record.HCPCode);
                AddField("Číslo faktury:", _record.InvoiceNumber);
                AddField("Stav podání:", LocalizationHelper.FormatSubmissionState(_record.State));
                AddField("Celková částka:", UIHelper.FormatSum(_record.TotalSum));
                // For messages with IDs A and B the field reads "A, B"; with none it is an empty
                // string.
                List<string> ids = new List<string>();
                if (Messages != null)
                    foreach (IMailboxMessageRecord message in Messages)
                        ids.Add(message.MessageID);
                AddField("Zprávy:", string.Join(", ", ids));
                AddField("Poznámka:", _record.UserDescription);
            }
            tlpFields.ResumeLayout();
        }

        private void AddField(string caption, string value)
        {
            tlpFields.Controls.Add(new Label { Text = caption, AutoSize = true });
            // Count is read after the caption label is added, so the first value label is "lbl1",
            // the second "lbl3"; Clear resets these names on every refresh.
            tlpFields.Controls.Add(new Label { Text = value, AutoSize = true, Name = "lbl" + tlpFields.Controls.Count });
        }
    }
}
