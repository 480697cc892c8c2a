/*
 * Dialog where the user marks a submission as sent by hand. The caller sets RequestId2Enabled
 * before showing it, then reads SentDate and SubmissionId after an OK result. Enter confirms and
 * Escape cancels through AcceptButton and CancelButton.
 */
using System;
using System.Windows.Forms;

namespace ECommunication.UI.BookOfSubmissions
{
    /// <summary>
    /// Rucni oznaceni podani jako odeslaneho: datum odeslani a cislo podani (u VZP s FDAVKA i druhe cislo pozadavku).
    /// </summary>
    internal class SetToSentFrm : FormBase
    {
        internal readonly DateTimePicker dtpSentDate = new DateTimePicker { Format = DateTimePickerFormat.Short };
        internal readonly TextBox txtSubmissionId = new TextBox { Width = 200 };
        internal readonly TextBox txtRequestId2 = new TextBox { Width = 200 };
        internal readonly Button btnOK = new Button { DialogResult = DialogResult.OK };
        private readonly Button btnCancel = new Button { DialogResult = DialogResult.Cancel };

        public SetToSentFrm()
        {
            Text = Properties.Resources.SET_SUBMISSION_STATE_TO_SENT_BY_USER;
            Size = new System.Drawing.Size(360, 200);
            // With two columns the panel fills row by row, so each label lands to the left of the
            // control added right after it.
            TableLayoutPanel tlp = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            tlp.Controls.Add(new Label { Text = "Datum podání:", AutoSize = true });
            tlp.Controls.Add(dtpSentDate);
            tlp.Controls.Add(new Label { Text = "Číslo podání:", AutoSize = true });
            tlp.Controls.Add(txtSubmissionId);
            tlp.Controls.Add(new Label { Text = "Číslo požadavku FDAVKA:", AutoSize = true });
            tlp.Controls.Add(txtRequestId2);
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            btnCancel.Text = Properties.Resources.CANCEL;
            btnOK.Text = Properties.Resources.BUTTON_OK;
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            Controls.Add(tlp);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Enables or disables only the third text box; the other inputs stay editable either way.
        /// </summary>
        public bool RequestId2Enabled
        {
            get { return txtRequestId2.Enabled; }
            set { txtRequestId2.Enabled = value; }
        }

        public DateTime SentDate
        {
            // Returns the picker value as it is, without cutting off the time of day; the Short
            // format only hides the time.
            get { return dtpSentDate.Value; }
        }

        public string SubmissionId
        {
            // Returns the raw text box content, neither trimmed nor checked for being empty.
            get { return txtSubmissionId.Text; }
        }
    }
}
