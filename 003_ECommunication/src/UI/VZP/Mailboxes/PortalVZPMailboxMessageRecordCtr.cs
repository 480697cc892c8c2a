/*
 * Wraps a MailboxMessageViewer for use as a detail control. Settings and the record pass straight
 * through to the viewer, while ParentSubmissionID is held only in this control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.Mailboxes;

namespace ECommunication.UI.VZP.Mailboxes
{
	/// <summary>
	/// Detail zprávy ze schránky VZP pro MailboxMessageRecordCtr: zprávu ukáže MailboxMessageViewer.
	/// </summary>
	internal class PortalVZPMailboxMessageRecordCtr : UserControl
	{
		private readonly MailboxMessageViewer mailboxMessageViewer = new MailboxMessageViewer { Name = "mailboxMessageViewer", Dock = DockStyle.Fill, AutoScroll = true };

		public PortalVZPMailboxMessageRecordCtr()
		{
			Controls.Add(mailboxMessageViewer);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal PortalSettings Settings
		{
			get { return mailboxMessageViewer.Settings; }
			set { mailboxMessageViewer.Settings = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal string ParentSubmissionID { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal MailboxMessageRecordObj MailboxMessageRecord
		{
			// The as cast yields null when the viewer holds a record of a type other than
			// MailboxMessageRecordObj.
			get { return mailboxMessageViewer.MailboxMessageRecord as MailboxMessageRecordObj; }
			set { mailboxMessageViewer.MailboxMessageRecord = value; }
		}
	}
}
