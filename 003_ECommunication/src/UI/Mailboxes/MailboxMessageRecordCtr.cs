/*
 * Shows one of two portal-specific message viewers for a mailbox message record, choosing by the
 * portal type that the application settings map to the record's HIC code. Settings are pushed to
 * both viewers, so whichever one is picked already has them. Each call to SetMailboxMessageRecord
 * first hides both viewers and clears the stored record, then shows at most one.
 */
using System.ComponentModel;
using System.Windows.Forms;

using ECommunication.Mailboxes;
using ECommunication.UI.PortalZP.Mailboxes;
using ECommunication.UI.VZP.Mailboxes;

namespace ECommunication.UI.Mailboxes
{
    internal partial class MailboxMessageRecordCtr : UserControl
    {
        public MailboxMessageRecordCtr()
        {
            InitializeComponent();
        }

        #region INTERNAL PROPERTIES

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal MailboxMessageRecordObj MailboxMessageRecord { get; private set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal PortalSettings Settings
        {
            // The getter reads only the ZP viewer; the setter keeps both viewers equal, so either
            // one can answer.
            get { return portalZPMessageViewer.Settings; }
            set
            {
                portalZPMessageViewer.Settings = value;
                portalVZPMessageViewer.Settings = value;
            }
        }

        #endregion
        #region INTERNAL METHODS

        internal void SetMailboxMessageRecord(MailboxMessageRecordObj mailboxMessageRecord, string parentSubmissionID)
        {
            SetToDefault();
            
            // A null record or an empty HICCode gives a null portal type, which matches no case,
            // so both viewers stay hidden. Any other portal type leaves them hidden too.
            switch(mailboxMessageRecord == null || string.IsNullOrEmpty(mailboxMessageRecord.HICCode) ? (PortalType?)null : ApplicationSettings.GetDefaultPortalTypeForHic(mailboxMessageRecord.HICCode))
            {
                case PortalType.PortalZP:
                    portalZPMessageViewer.MailboxMessageRecord = mailboxMessageRecord;
                    portalZPMessageViewer.ParentSubmissionID = parentSubmissionID;
                    portalZPMessageViewer.Dock = DockStyle.Fill;
                    // Copies the chosen viewer's AutoScrollMinSize so this container scrolls by
                    // that viewer's content size.
                    AutoScrollMinSize = portalZPMessageViewer.AutoScrollMinSize;
                    portalZPMessageViewer.Visible = true;
                    break;
                case PortalType.VZP:
                    portalVZPMessageViewer.MailboxMessageRecord = mailboxMessageRecord;
                    portalVZPMessageViewer.ParentSubmissionID = parentSubmissionID;
                    portalVZPMessageViewer.Dock = DockStyle.Fill;
                    AutoScrollMinSize = portalVZPMessageViewer.AutoScrollMinSize;
                    portalVZPMessageViewer.Visible = true;
                    break;
            }
            
            // The record is stored even when no viewer is shown.
            MailboxMessageRecord = mailboxMessageRecord;
        }

        #endregion
        #region PRIVATE METHODS

        private void SetToDefault()
        {
            portalVZPMessageViewer.Visible = false;
            portalZPMessageViewer.Visible = false;
            MailboxMessageRecord = null;
        }

        #endregion
    }
}
