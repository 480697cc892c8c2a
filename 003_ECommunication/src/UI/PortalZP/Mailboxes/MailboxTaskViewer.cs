/*
 * Read-only view of one MailboxTask: assigning Task fills a top label with its summary lines and a
 * scrollable box with the request data; null clears both.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ECommunication.UI.PortalZP.Mailboxes
{
	/// <summary>
	/// Podrobnosti ukolu schranek: pojistovna, portal, certifikat, pozadavky a data k odeslani.
	/// </summary>
	internal class MailboxTaskViewer : UserControl
	{
		private readonly Label lblTask = new Label { Dock = DockStyle.Top, AutoSize = true };
		private readonly TextBox txtData = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };
		private MailboxTask _task;

		public MailboxTaskViewer()
		{
			Controls.Add(txtData);
			Controls.Add(lblTask);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MailboxTask Task
		{
			get { return _task; }
			set
			{
				_task = value;
				// HicText, PortalUrl, TaskString and SigningCertificateString each take one line;
				// ErrorString is appended as a fifth only when IsInError is set.
				lblTask.Text = value == null ? string.Empty
					: value.HicText + "\r\n" + value.PortalUrl + "\r\n" + value.TaskString + "\r\n" + value.SigningCertificateString + (value.IsInError ? "\r\n" + value.ErrorString : string.Empty);
				txtData.Text = value == null ? string.Empty : value.PortalRequestDataString;
			}
		}
	}
}
