/*
 * Detail view of one stored mailbox message: assigning MailboxMessageRecord writes a four-line
 * header and passes the code, mailbox id and raw bytes to PortalZPMessageRawContentCtr, which
 * shows the content. Settings and ParentSubmissionID are only stored here.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.Mailboxes;

namespace ECommunication.UI.PortalZP.Mailboxes
{
	/// <summary>
	/// Detail zprávy ze schránky PortalZP: hlavička (pojišťovna, schránka, doručeno, podání) a obsah zprávy
	/// (text, poznámka, přílohy) z PortalZPMessageRawContentCtr.
	/// </summary>
	internal class PortalZPMailboxMessageRecordCtr : UserControl
	{
		private readonly Label lblHeader = new Label { Name = "lblHeader", Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(8, 4, 8, 4) };
		private readonly PortalZPMessageRawContentCtr rawContentCtr = new PortalZPMessageRawContentCtr { Name = "rawContentCtr", Dock = DockStyle.Top };
		private MailboxMessageRecordObj _mailboxMessageRecord;

		public PortalZPMailboxMessageRecordCtr()
		{
			// Both are docked top; the header, added last, is laid out first and so sits above the
			// content.
			Controls.Add(rawContentCtr);
			Controls.Add(lblHeader);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal PortalSettings Settings { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal string ParentSubmissionID { get; set; }

		/// <summary>
		/// Zobrazená zpráva; přiřazení naplní hlavičku a obsah z RawBytes.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal MailboxMessageRecordObj MailboxMessageRecord
		{
			get { return _mailboxMessageRecord; }
			set
			{
				_mailboxMessageRecord = value;
				if (value == null)
				{
					// Null clears the header and passes nulls to the content control.
					lblHeader.Text = null;
					rawContentCtr.SetRawContent(null, null, null);
					return;
				}
				lblHeader.Text = String.Format("Pojišťovna: {0}\r\nSchránka: {1}\r\nDoručeno: {2}\r\nPodání: {3}",
					value.HICCode, value.MailboxName ?? value.MailboxID, value.Delivered, value.SubmissionID);
				rawContentCtr.SetRawContent(value.HICCode, value.MailboxID, value.RawBytes);
				// Heights are read after the content is set; a width of 0 adds no horizontal
				// scrolling, and e.g. a 60-pixel header over 400 pixels of content allows
				// scrolling down to 460.
				AutoScrollMinSize = new System.Drawing.Size(0, lblHeader.Height + rawContentCtr.Height);
			}
		}
	}
}
