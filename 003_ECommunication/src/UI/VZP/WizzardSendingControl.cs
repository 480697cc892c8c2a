/*
 * Wizard page that sends a submission's KDAVKA, FDAVKA and attachments one message at a time on a
 * background worker. Each message is signed with SigningCertificate and sent over a session that
 * uses AuthenticationCertificate. Each part's reply or connection error text goes into one
 * PortalVZPResponse, which becomes Response when the worker finishes, followed by Next. The
 * interrupt button only requests cancellation, which is checked between parts; a cancelled run
 * raises Interrupt and discards the collected replies.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ECommunication.BookOfSubmissions;
using ECommunication.UI.PVZP;
using ECommunication.VZP;
using ECommunication.VZP.B2BWSS2.Soap;
using ECommunication.VZP.Soap;

namespace ECommunication.UI.VZP
{
	/// <summary>
	/// Stranka pruvodce VZP B2B, ktera na pozadi posle KDAVKA, FDAVKA a neodeslane prilohy, kazdou
	/// jako zpravu SOAP podepsanou podpisovym certifikatem (WS-Security) a s pristupovym certifikatem
	/// spojeni; odpovedi casti slozi do PortalVZPResponse a jde dal (Next).
	/// </summary>
	internal class WizzardSendingControl : WizzardBaseContentControl
	{
		private readonly Label lblUrl = new Label { Dock = DockStyle.Top, AutoSize = true };
		private readonly Label lblState = new Label { Dock = DockStyle.Fill };
		private readonly Button btnInterrupt;
		private readonly BackgroundWorker backgroundSender = new BackgroundWorker { WorkerSupportsCancellation = true };

		public WizzardSendingControl()
		{
			// CancelAsync only sets a flag; a message already being sent finishes before DoWork
			// notices it.
			btnInterrupt = WizzardButtons.New("Přerušit", (s, e) => backgroundSender.CancelAsync());
			Controls.Add(lblState);
			Controls.Add(lblUrl);
			Controls.Add(WizzardButtons.Create(btnInterrupt));
			backgroundSender.DoWork += backgroundSender_DoWork;
			backgroundSender.RunWorkerCompleted += backgroundSender_RunWorkerCompleted;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalVZPRequest Request { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public X509Certificate2 SigningCertificate { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public X509Certificate2 AuthenticationCertificate { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SecurityProtocolType SecurityProtocol { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string UserID { get; set; }

		/// <summary>
		/// Adresa B2B sluzeb pojistovny (konci lomitkem, jmeno sluzby se pripoji).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string PortalURL
		{
			// An empty label reads back as null, and setting null stores an empty text, so null
			// and empty are the same value here.
			get { return lblUrl.Text.Length == 0 ? null : lblUrl.Text; }
			set { lblUrl.Text = value ?? string.Empty; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ServiceVersion { get; set; }

		public bool IsAsyncProcessing
		{
			get { return backgroundSender.IsBusy; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalVZPResponse Response { get; private set; }

		public void SendRequest()
		{
			Response = null;
			lblState.Text = "Odesílám podání...";
			backgroundSender.RunWorkerAsync();
		}

		private void backgroundSender_DoWork(object sender, DoWorkEventArgs e)
		{
			// Zero leaves the process-wide protocol setting alone; any other value stays in effect
			// for later connections in the whole process.
			if (SecurityProtocol != 0)
				ServicePointManager.SecurityProtocol = SecurityProtocol;
			CommunicationSession session = new CommunicationSession() { ClientCertificate = AuthenticationCertificate };
			PortalVZPResponse response = new PortalVZPResponse();

			// KDAVKA goes only when it is chosen, not yet sent and not empty; otherwise the
			// response has no KDAVKA part.
			if (Request.SendKDavka && !Request.KDavkaHasAlreadyBeenSent && !string.IsNullOrEmpty(Request.KDavkaContent))
			{
				IPortalVzpSubmissionSoapResponse r;
				string error = Send(session, Request.CreateSoapMessage_prevzetiSouboruDavekZdravPeceB2BPozadavek_KDAVKA(UserID, PortalURL, ServiceVersion), out r);
				response.SetKDavkaResponse("KDAVKA." + Request.HicCode, r, error);
			}
			// Cancelling here drops the KDAVKA reply along with everything else, since e.Result
			// stays unset.
			if (backgroundSender.CancellationPending) { e.Cancel = true; return; }

			if (Request.SendFDavka && Request.FDavka != null)
			{
				// faktura k davkam, posilanym s ni; bez KDAVKA faktura za obdobi
				SoapOutgoingMessage message = string.IsNullOrEmpty(Request.KDavkaContent)
					? Request.CreateSoapMessage_FakturaZaObdobiB2BPozadavekTyp(UserID, PortalURL, ServiceVersion)
					: Request.CreateSoapMessage_FakturaZaDavkyB2BPozadavekTyp(UserID, PortalURL, ServiceVersion);
				IPortalVzpSubmissionSoapResponse r;
				string error = Send(session, message, out r);
				response.SetFDavkaResponse(Request.FDavka.FullFileName, r, error);
			}

			// The loop runs only when at least one attachment is not yet sent, and it then walks
			// the whole list.
			if (Request.Attachments != null && BookOfSubmissionAttachments.ExistsNotSentAttachment(Request.Attachments))
			{
				for (int i = 0; i < Request.Attachments.Count; i++)
				{
					if (backgroundSender.CancellationPending) { e.Cancel = true; return; }
					IBookOfSubmissionAttachment attachment = Request.Attachments[i];
					IPortalVzpSubmissionSoapResponse r;
					string error = Send(session, Request.CreateSoapMessage_prevzetiSouboruDavekZdravPeceB2BPozadavek_Attachment(attachment, UserID, PortalURL, ServiceVersion), out r);
					response.AddAttachmentResponse(attachment.Name, r, error);
					// An attachment is marked sent only when a reply came, it reports success and
					// there was no connection error; marks set before a cancellation stay set.
					if (r != null && r.Success && error == null)
						attachment.HasAlreadyBeenSent = true;
				}
			}

			// The submission ID is the MessageID of the first successful part, KDAVKA before
			// FDAVKA. With both successful, KDAVKA's ID wins; with only FDAVKA successful, its ID
			// is used; with neither, it stays null.
			foreach (var part in new[] { response.GetKDavkaPart(), response.GetFDavkaPart() })
				if (part != null && part.Success && response.SubmissionId == null)
					response.SubmissionId = part.Response.MessageID;
			e.Result = response;
		}

		/// <summary>
		/// Posle zpravu podepsanou podpisovym certifikatem; vrati text chyby spojeni, jinak null a odpoved.
		/// </summary>
		private string Send(CommunicationSession session, SoapOutgoingMessage message, out IPortalVzpSubmissionSoapResponse response)
		{
			response = null;
			// A null message counts as nothing to send: the part gets no error text and a null
			// response.
			if (message == null)
				return null;
			message.SigningCertificate = SigningCertificate;
			byte[] data;
			try
			{
				data = session.Send(message);
			}
			catch (WebException ex)
			{
				return ex.Message;
			}
			// The reply parser follows ServiceVersion: 1 uses odesliZpravu, and any other value
			// uses odeslaniZprav.
			if (ServiceVersion == 1)
				response = new odesliZpravuSoapResponse(data);
			else
				response = new odeslaniZpravSoapResponse(data);
			return null;
		}

		private void backgroundSender_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Cancelled is checked first because the worker result is not available for a
			// cancelled run.
			if (e.Cancelled)
			{
				lblState.Text = "Odesílání přerušeno.";
				OnInterrupt(EventArgs.Empty);
				return;
			}
			if (e.Error != null)
			{
				lblState.Text = e.Error.Message;
				OnError(new System.Threading.ThreadExceptionEventArgs(e.Error));
				return;
			}
			Response = (PortalVZPResponse)e.Result;
			OnNext(EventArgs.Empty);
		}

		public event System.Threading.ThreadExceptionEventHandler Error;

		protected virtual void OnError(System.Threading.ThreadExceptionEventArgs e)
		{
			if (Error != null)
				Error(this, e);
		}
	}
}
