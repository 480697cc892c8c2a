/*
 * Shows a caption and, below it, the KDAVKA, FDAVKA and attachments sub-controls, all docked to
 * the top. The sub-controls stay hidden until SetAttachments supplies content for them. The
 * control's Text is the caption. The other properties pass text and the send-check state through
 * to the matching child controls.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.BookOfSubmissions;
using ECommunication.HIFileObjects;
using ECommunication.Properties;

namespace ECommunication.UI
{
	/// <summary>
	/// Obsah vyuctovani v dialogu odesilani: KDAVKA (<see cref="SendingKDavkaCtr"/>), FDAVKA
	/// (<see cref="SendingFDavkaCtr"/>) a prilohy (<see cref="AttachmentsCtr"/>) pod sebou.
	/// </summary>
	internal class SendingDavkaCtr : UserControl
	{
		private Label labCaption;
		private SendingKDavkaCtr kDavkaCtr;
		private SendingFDavkaCtr fDavkaCtr;
		private AttachmentsCtr attachmentsCtr;

		public SendingDavkaCtr()
		{
			labCaption = new Label { Dock = DockStyle.Top, AutoSize = true, Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold) };
			kDavkaCtr = new SendingKDavkaCtr { Dock = DockStyle.Top, Visible = false };
			fDavkaCtr = new SendingFDavkaCtr { Dock = DockStyle.Top, Visible = false };
			attachmentsCtr = new AttachmentsCtr { Dock = DockStyle.Top, Visible = false };
			// The controls are added in reverse of their visual order, because a top-docked
			// control added later is placed above earlier ones. The caption ends up first and the
			// attachments last.
			Controls.Add(attachmentsCtr);
			Controls.Add(fDavkaCtr);
			Controls.Add(kDavkaCtr);
			Controls.Add(labCaption);
		}

		[Category("Behavior"), Browsable(true), DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return labCaption.Text; }
			set { labCaption.Text = value; }
		}

		public string KDavkaText
		{
			get { return kDavkaCtr.Text; }
			set { kDavkaCtr.Text = value; }
		}

		public string FDavkaText
		{
			get { return fDavkaCtr.Text; }
			set { fDavkaCtr.Text = value; }
		}

		public bool SendKDavkaChecked
		{
			get { return kDavkaCtr.SendKDavkaChecked; }
		}

		public bool SendFDavkaChecked
		{
			get { return fDavkaCtr.SendFDavkaChecked; }
		}

		public void SetSendKDavkaChecked(bool send)
		{
			// The value goes both to the child's property and to its Set method. SendKDavkaChecked
			// reads the property back.
			kDavkaCtr.SendKDavkaChecked = send;
			kDavkaCtr.SetSendKDavkaChecked(send);
		}

		public void SetSendFDavkaChecked(bool send)
		{
			// Mirrors SetSendKDavkaChecked for the FDAVKA child.
			fDavkaCtr.SendFDavkaChecked = send;
			fDavkaCtr.SetSendFDavkaChecked(send);
		}

		/// <summary>
		/// Ukaze predane soubory; chybejici (null) se skryje.
		/// </summary>
		public void SetAttachments(string kDavkaContent, FDavka fDavka, IBookOfSubmissionAttachments attachments)
		{
			// An empty string counts as missing, just like null.
			kDavkaCtr.Visible = !string.IsNullOrEmpty(kDavkaContent);
			if (!string.IsNullOrEmpty(kDavkaContent))
				kDavkaCtr.SetKDavkaContent(kDavkaContent);
			fDavkaCtr.Visible = fDavka != null;
			if (fDavka != null)
				fDavkaCtr.SetFDavka(fDavka);
			// The list is shown only if it has at least one item, but it is still handed to the
			// child control when it is empty.
			attachmentsCtr.Visible = attachments != null && attachments.Count > 0;
			if (attachments != null)
				attachmentsCtr.Attachments = attachments;
		}

		/// <summary>
		/// Nadpis FDAVKY, napr. "FDAVKA.111 - elektronická faktura".
		/// </summary>
		public static string CreateFDavkaText(string fDavkaFileName)
		{
			return fDavkaFileName + " - " + Resources.ELECTRONIC_INVOICE;
		}
	}
}
