using System.Text;
using System.Windows.Forms;
using ECommunication.BookOfSubmissions;
using ECommunication.HIFileObjects;

namespace ECommunication.UI.BookOfSubmissions
{
	/// <summary>
	/// Obsah podani v detailu knihy podani: KDAVKA (<see cref="KDavkaCtr"/>), FDAVKA
	/// (<see cref="FDavkaCtr"/>), prilohy (<see cref="AttachmentsCtr"/>) a zprava o potlacenem odeslani.
	/// </summary>
	internal class DavkaCtr : UserControl
	{
		private readonly Label labSuppressedMessage = new Label { Dock = DockStyle.Top, AutoSize = true, Visible = false };
		private readonly KDavkaCtr kDavkaCtr = new KDavkaCtr { Dock = DockStyle.Top, Visible = false };
		private readonly FDavkaCtr fDavkaCtr = new FDavkaCtr { Dock = DockStyle.Top, Visible = false };
		private readonly AttachmentsCtr attachmentsCtr = new AttachmentsCtr { Dock = DockStyle.Top, Visible = false };

		public DavkaCtr()
		{
			AutoScroll = true;
			Controls.Add(attachmentsCtr);
			Controls.Add(fDavkaCtr);
			Controls.Add(kDavkaCtr);
			Controls.Add(labSuppressedMessage);
		}

		/// <summary>
		/// Ukaze obsah davek a prilohy; chybejici (prazdne) se skryji. Kapitace se doplni do zahlavi
		/// faktury FDAVKY (veta Z), jako pri jejim vytvoreni.
		/// </summary>
		public void SetKDavkaAndFDavkaAndAttachments(string kDavkaContent, string kDavkaName, string fDavkaContent, string fDavkaName, decimal? finKapitace, string attachmentSendingSuppressedMessage, IBookOfSubmissionAttachments attachments)
		{
			kDavkaCtr.Visible = !string.IsNullOrEmpty(kDavkaContent);
			if (!string.IsNullOrEmpty(kDavkaContent))
			{
				kDavkaCtr.Text = kDavkaName;
				kDavkaCtr.SetKDavkaContent(kDavkaContent);
			}
			fDavkaCtr.Visible = !string.IsNullOrEmpty(fDavkaContent);
			if (!string.IsNullOrEmpty(fDavkaContent))
			{
				FDavka fDavka = new FDavka();
				fDavka.Parse(fDavkaContent);
				if (finKapitace != null)
					foreach (Bill bill in fDavka.Rows)
						foreach (BillRequest request in bill.Rows)
							if (request is BillRequest_Z)
								((BillRequest_Z)request).FinKapitace = finKapitace;
				fDavkaCtr.Text = SendingDavkaCtr.CreateFDavkaText(fDavkaName);
				fDavkaCtr.SetFDavka(fDavka);
			}
			attachmentsCtr.Visible = attachments != null && attachments.Count > 0;
			if (attachments != null && attachments.Count > 0)
				attachmentsCtr.Attachments = attachments;
			labSuppressedMessage.Text = attachmentSendingSuppressedMessage;
			labSuppressedMessage.Visible = !string.IsNullOrEmpty(attachmentSendingSuppressedMessage);
		}

		public void SetAttachmentErrorMessage(string attachmentName, string errMessage)
		{
			attachmentsCtr.SetAttachmentErrorMessage(attachmentName, errMessage);
		}

		/// <summary>
		/// HTML obsahu pro tisk detailu: KDAVKA, FDAVKA, prilohy a zprava o potlacenem odeslani.
		/// </summary>
		public string GetHtmlBodyForPrint()
		{
			StringBuilder sb = new StringBuilder();
			if (!string.IsNullOrEmpty(kDavkaCtr.KDavkaContent))
				sb.AppendLine(kDavkaCtr.GetHTMLBody());
			if (fDavkaCtr.FDavka != null)
				sb.AppendLine(fDavkaCtr.GetHTMLBody());
			if (attachmentsCtr.Attachments.Count > 0)
				sb.AppendLine(attachmentsCtr.GetHTMLBody());
			if (!string.IsNullOrEmpty(labSuppressedMessage.Text))
				sb.AppendLine("<p>" + VALVIVEX.Tools.HttpUtility.HtmlEncode(labSuppressedMessage.Text) + "</p>");
			return sb.ToString();
		}
	}
}
