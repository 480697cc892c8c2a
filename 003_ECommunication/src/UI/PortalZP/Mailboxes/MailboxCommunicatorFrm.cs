/*
 * Mailbox window: callers queue requests per hicCode through the Add methods, each creating on
 * first use one MailboxTask with portal addresses and signing certificate from Settings. "Odeslat"
 * makes MailboxCommunicatorCtl sign and send the tasks, taking an SMS ticket first when that
 * authentication is set. The button is disabled while processing, and each end of processing
 * raises IsProcessingFinished. Settings must be assigned before any request is added or sent.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ECommunication.PortalZP;
using ECommunication.PortalZP.Mailboxes;

namespace ECommunication.UI.PortalZP.Mailboxes
{
	/// <summary>
	/// Okno komunikace se schrankami PortalZP: ukoly po pojistovnach (<see cref="MailboxCommunicatorCtl"/>),
	/// "Odeslat" je podepise (nebo prihlasi SMS kodem) a odesle, po dokonceni se okno zavre tlacitkem "Zavřít".
	/// </summary>
	internal class MailboxCommunicatorFrm : FormBase
	{
		public enum ClickAction
		{
			Send,
			Close
		}

		private readonly MailboxCommunicatorCtl communicatorCtl = new MailboxCommunicatorCtl { Dock = DockStyle.Fill };
		private readonly SmsAuthenticationCtr smsAuthenticationCtr = new SmsAuthenticationCtr { Dock = DockStyle.Bottom, Visible = false };
		private readonly Button btnNext = new Button { AutoSize = true };
		private readonly Button btnCancel = new Button { AutoSize = true, Text = "Storno", DialogResult = DialogResult.Cancel };
		private PortalZpSettings _settings;
		private ClickAction _nextClickAction;

		public MailboxCommunicatorFrm()
		{
			Text = "eDávky - schránky";
			ClientSize = new System.Drawing.Size(872, 615);
			// Right to left, so Storno sits rightmost with the Next button to its left.
			FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			pnlButtons.Controls.Add(btnCancel);
			pnlButtons.Controls.Add(btnNext);
			Controls.Add(communicatorCtl);
			Controls.Add(smsAuthenticationCtr);
			Controls.Add(pnlButtons);
			// Set through the property so the button gets its "Odeslat" text and Storno is shown
			// from the start.
			NextClickAction = ClickAction.Send;
			btnNext.Click += btnNext_Click;
			communicatorCtl.MailboxTaskProcessingFinished += (s, e) => OnMailboxTaskProcessingFinished(e);
			communicatorCtl.IsProcessingChanged += communicatorCtl_IsProcessingChanged;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalZpSettings Settings
		{
			get { return _settings; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_settings = value;
				// Values are copied into the control on each assignment, but tasks already created
				// keep the authentication type they got.
				communicatorCtl.AuthenticationType = value.AuthenticationType;
				communicatorCtl.SuppressCngProviderWarning = value.SuppressCngProviderWarning;
				communicatorCtl.RequestTimeout = value.MailboxRequestTimeout;
				// The SMS panel is shown only for SMS authentication, and only then receives the
				// settings.
				smsAuthenticationCtr.Visible = value.AuthenticationType == PortalZPAuthenticationType.SMS;
				if (smsAuthenticationCtr.Visible)
					smsAuthenticationCtr.Settings = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MailboxTaskCollection Tasks
		{
			get { return communicatorCtl.Tasks; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ClickAction NextClickAction
		{
			get { return _nextClickAction; }
			set
			{
				_nextClickAction = value;
				// Close relabels the button "Zavřít" and hides Storno; Send restores both.
				btnNext.Text = value == ClickAction.Send ? "Odeslat" : "Zavřít";
				btnCancel.Visible = value == ClickAction.Send;
			}
		}

		public bool HasAnyResponse
		{
			get { return communicatorCtl.HasAnyResponse; }
		}

		public bool HasAnyError
		{
			get { return communicatorCtl.HasAnyError; }
		}

		public event EventHandler<MailboxTaskEventArgs> MailboxTaskProcessingFinished;

		protected virtual void OnMailboxTaskProcessingFinished(MailboxTaskEventArgs e)
		{
			if (MailboxTaskProcessingFinished != null)
				MailboxTaskProcessingFinished(this, e);
		}

		/// <summary>
		/// Vsechny ukoly dobehly (odpoved nebo chyba).
		/// </summary>
		public event EventHandler IsProcessingFinished;

		protected virtual void OnIsProcessingFinished(EventArgs e)
		{
			if (IsProcessingFinished != null)
				IsProcessingFinished(this, e);
		}

		private void communicatorCtl_IsProcessingChanged(object sender, EventArgs e)
		{
			// Runs on every change of IsProcessing; each transition to not processing raises
			// IsProcessingFinished again, so a second send fires it a second time.
			btnNext.Enabled = !communicatorCtl.IsProcessing;
			if (!communicatorCtl.IsProcessing)
				OnIsProcessingFinished(EventArgs.Empty);
		}

		/// <summary>
		/// Ukol pojistovny (jeden na pojistovnu); novy dostane adresy a podpisovy certifikat z nastaveni.
		/// </summary>
		private MailboxTask GetOrCreateTask(string hicCode)
		{
			// A null from the indexer means no task for that code yet; at most one task per code
			// is kept.
			MailboxTask task = Tasks[hicCode];
			if (task == null)
			{
				PortalZpSpecificSettings specSettings = Settings.GetOrCreateSpecificPortalSettings(hicCode);
				X509Certificate2 certificate = null;
				// The certificate stays null when the settings name none or no match is found in
				// the personal store; the task is still created.
				if (specSettings.SigningCertificateInfo != null)
				{
					VALVIVEX.Tools.Certificates.Certificate found = CertificateHelper.FindCertificateInPersonalStore(specSettings.SigningCertificateInfo);
					if (found != null)
						certificate = found.InnerCertificate;
				}
				task = new MailboxTask(hicCode, specSettings.PortalURL, specSettings.ResponseSignatureCertificateURL, certificate);
				task.AuthenticationType = Settings.AuthenticationType;
				Tasks.Add(task);
			}
			return task;
		}

		public void AddMailboxListRequest(string hicCode)
		{
			GetOrCreateTask(hicCode).AddMailboxListRequest();
		}

		public void AddMessageListRequest(string hicCode, string mailboxId, bool newOnly)
		{
			GetOrCreateTask(hicCode).AddMessageListRequest(mailboxId, newOnly);
		}

		public void AddMessageDownloadRequest(string hicCode, string mailboxId, int messageId)
		{
			// The task takes the message id first and the mailbox id second.
			GetOrCreateTask(hicCode).AddMessageDownloadRequest(messageId, mailboxId);
		}

		public void AddMessageMarkAsReadRequest(string hicCode, int messageId)
		{
			GetOrCreateTask(hicCode).AddMessageMarkAsReadRequest(messageId);
		}

		public PortalMailbox[] GetReturnedMailboxes(string hicCode)
		{
			MailboxTask task = Tasks[hicCode];
			// Null means no task exists for that code.
			return task == null ? null : task.GetReturnedMailboxes();
		}

		public PortalMessageHeader[] GetReturnedMessageHeaders(string hicCode)
		{
			MailboxTask task = Tasks[hicCode];
			return task == null ? null : task.GetReturnedMessageHeaders();
		}

		public bool SignAndStartSending()
		{
			// For SMS the ticket is taken from the panel before sending starts; if that throws,
			// nothing is sent and btnNext_Click shows the error.
			if (Settings.AuthenticationType == PortalZPAuthenticationType.SMS)
				communicatorCtl.AuthenticationTicket = smsAuthenticationCtr.GetAuthenticationTicket();
			return communicatorCtl.SignAndStartSending();
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			try
			{
				if (NextClickAction == ClickAction.Close)
					Close();
				else
					SignAndStartSending();
			}
			catch (Exception ex)
			{
				// Any exception from closing or starting the send is shown and the window stays
				// open.
				ShowError(this, ex);
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The check applies to every way of closing, including Storno through its DialogResult
			// and the "Zavřít" button.
			base.OnClosing(e);
			// behem podepisovani a odesilani se okno nezavira
			if (communicatorCtl.IsProcessing)
				e.Cancel = true;
		}
	}
}
