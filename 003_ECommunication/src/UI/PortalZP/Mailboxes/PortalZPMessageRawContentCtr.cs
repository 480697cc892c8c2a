/*
 * Shows the text, note and attachments of one portal message parsed from raw bytes. SetRawContent
 * builds a PortalMessage, fills the two labels and rebuilds the attachment links, then shows only
 * the sections that have content. Each link keeps its PortalMessageAttachment in Tag. A click, or
 * Enter or Space, opens that attachment with its associated program. The save button collects
 * every link's attachment into a FileToSaveCol for FileSaverFrm. Errors in both actions are shown
 * to the user instead of being rethrown.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.UI.Common;
using ECommunication.FileToSave;
using ECommunication.PortalZP.Mailboxes;

namespace ECommunication.UI.PortalZP.Mailboxes
{
	internal partial class PortalZPMessageRawContentCtr : UserControl
	{
		/// <summary>
		/// Number of links added by the last SetRawContent call; it decides whether the attachments
		/// panel is shown.
		/// </summary>
		private int AttachmentsCount;

		public PortalZPMessageRawContentCtr()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Null content clears both texts and sets the count to zero, so all three panels end up
		/// hidden.
		/// </summary>
		public void SetRawContent(string hicCode, string mailboxID, byte[] content)
		{
			if (content != null)
			{
				PortalMessage respMessage = new PortalMessage(hicCode, mailboxID, content);
				txtText.Text = respMessage.Text;
				txtNote.Text = respMessage.Description;
				AttachmentsCount = AddAttachments(respMessage.Attachments);
			}
			else
			{
				txtText.Text = null;
				txtNote.Text = null;
				AttachmentsCount = 0;
			}
			// Visibility is read back from the labels after filling them, so an empty text or note
			// hides its section.
			pnlDescription.Visible = !String.IsNullOrEmpty(txtNote.Text);
			pnlMessageText.Visible = !String.IsNullOrEmpty(txtText.Text);
			pnlAttachments.Visible = AttachmentsCount > 0;
		}

		private int AddAttachments(Collection<PortalMessageAttachment> attachments)
		{
			int result = 0;
			// Old links are removed first so that repeated calls do not stack links from earlier
			// messages.
			p.Controls.Clear();
			if (attachments != null)
			{
				for (int i = 0; i < attachments.Count; i++)
				{
					// The loop index becomes the link's name suffix and tab index; for example,
					// the third attachment is labAttachment2 with TabIndex 2.
					AddHyperLinkForAttachment(attachments[i], i);
				}
				result = attachments.Count;
			}
			return result;
		}

		private void AddHyperLinkForAttachment(PortalMessageAttachment respAttachment, int index)
		{
			LinkLabel lab = new LinkLabel();

			// The click and save handlers use Tag to find the attachment behind a link.
			lab.Tag = respAttachment;
			lab.AutoSize = true;
			lab.Cursor = Cursors.Hand;
			lab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			lab.ForeColor = System.Drawing.Color.Blue;
			lab.Name = "labAttachment" + index.ToString();
			lab.TabIndex = index;
			lab.TabStop = false;
			lab.Text = respAttachment.Name;
			lab.Click += new EventHandler(Attachment_Click);
			// Gives keyboard users the same open action as a mouse click.
			lab.PreviewKeyDown += new PreviewKeyDownEventHandler(lab_PreviewKeyDown);
			p.Controls.Add(lab);
		}

		void lab_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyData == Keys.Enter || e.KeyData == Keys.Space)
			{
				Attachment_Click(sender, e);
			}
		}

		private void Attachment_Click(object sender, EventArgs e)
		{
			// The cursor is reset after the try/catch, so it returns to default whether opening
			// succeeds or fails.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				LinkLabel lab = sender as LinkLabel;
				if (lab != null)
				{
					PortalMessageAttachment respAttachment = lab.Tag as PortalMessageAttachment;
					if (respAttachment != null)
					{
						ShellHelper.OpenDocumentWithAssociatedProgram(respAttachment.Name, null, respAttachment.Content);
					}
				}
			}
			catch (Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
			Cursor.Current = Cursors.Default;
		}

		private void btSaveAttachments_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				FileToSaveCol objSave = new FileToSaveCol();

				if (p.Controls.Count > 0)
				{
					foreach (Control c in p.Controls)
					{
						LinkLabel lab = c as LinkLabel;
						if (lab != null)
						{
							PortalMessageAttachment respAttachment = lab.Tag as PortalMessageAttachment;
							if (respAttachment != null)
							{
								// Each name goes through objSave.GetUniqueFileName on the
								// collection built so far before the file is added.
								objSave.Add(new FileToSaveObj
								{
									FileName = objSave.GetUniqueFileName(respAttachment.Name),
									FileContent = respAttachment.Content,
								});
							}
						}
					}
				}

				// The dialog opens only if at least one attachment was collected; with no links,
				// clicking shows nothing.
				if (objSave.Count > 0)
				{
					// The using block disposes the dialog once ShowDialog returns.
					using (FileSaverFrm frm = new FileSaverFrm())
					{
						frm.DataSource = objSave;
						frm.ShowDialog(this);
					}
				}
			}
			catch (Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
			Cursor.Current = Cursors.Default;
		}
	}
}
