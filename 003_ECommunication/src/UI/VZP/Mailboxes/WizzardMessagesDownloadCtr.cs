/*
 * Hosts a MailboxDownloaderCtr as a wizard page and turns its Started and Finished events into
 * button states. The download button starts the download and is disabled once it starts; after
 * Finished it becomes the Finish button that moves the wizard on. The interrupt button aborts a
 * running download or, when none is running, interrupts the whole wizard. The public properties
 * forward to the embedded downloader, so values set on this page are the ones it downloads with.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using ECommunication.Mailboxes;
using ECommunication.UI.PVZP;
using ECommunication.VZP;

namespace ECommunication.UI.VZP.Mailboxes
{
	/// <summary>
	/// Stranka pruvodce se stazenim zprav ze schranky VZP: certifikaty (MailboxDownloaderCtr),
	/// "Stáhnout" spusti stahovani, po jeho konci "Dokončit" pokracuje (Next); "Přerušit" zastavi
	/// bezici stahovani, jinak pruvodce prerusi (Interrupt).
	/// </summary>
	internal class WizzardMessagesDownloadCtr : WizzardBaseContentControl
	{
		private readonly MailboxDownloaderCtr mailboxDownloaderCtr = new MailboxDownloaderCtr { Dock = DockStyle.Fill };
		private readonly Button btnDownload;
		private readonly Button btnInterrupt;
		/// <summary>
		/// Set by Finished and never cleared here, so from then on every click on the download
		/// button advances the wizard instead of downloading again.
		/// </summary>
		private bool _finished;

		public WizzardMessagesDownloadCtr()
		{
			btnDownload = WizzardButtons.New("&Stáhnout", btnDownload_Click);
			btnInterrupt = WizzardButtons.New("&Přerušit", btnInterrupt_Click);
			btnDownload.Name = "btnDownload";
			btnInterrupt.Name = "btnInterrupt";
			// Disabling on Started keeps a second download from starting while one runs; in this
			// control only Finished enables the button again.
			mailboxDownloaderCtr.Started += (s, e) => btnDownload.Enabled = false;
			mailboxDownloaderCtr.Finished += mailboxDownloaderCtr_Finished;
			Controls.Add(mailboxDownloaderCtr);
			Controls.Add(WizzardButtons.Create(btnDownload, btnInterrupt));
		}

		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalVzpSettings PortalVzpSettings
		{
			get { return mailboxDownloaderCtr.Settings; }
			set { mailboxDownloaderCtr.Settings = value; }
		}

		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IMailboxMessagePersistor Persistor
		{
			get { return mailboxDownloaderCtr.Persistor; }
			set { mailboxDownloaderCtr.Persistor = value; }
		}

		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HicCode
		{
			get { return mailboxDownloaderCtr.HicCode; }
			set { mailboxDownloaderCtr.HicCode = value; }
		}

		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string UserCreator
		{
			get { return mailboxDownloaderCtr.UserCreator; }
			set { mailboxDownloaderCtr.UserCreator = value; }
		}

		public int DownloadedMessagesCount { get { return mailboxDownloaderCtr.DownloadedMessagesCount; } }

		public bool IsAsyncProcessing { get { return mailboxDownloaderCtr.IsAsyncProcessing; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public valvivex.lib.Certificates.ICertificateInfo AuthenticationCertificate
		{
			get { return mailboxDownloaderCtr.AuthenticationCertificate; }
			set { mailboxDownloaderCtr.AuthenticationCertificate = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public valvivex.lib.Certificates.ICertificateInfo SigningCertificate
		{
			get { return mailboxDownloaderCtr.SigningCertificate; }
			set { mailboxDownloaderCtr.SigningCertificate = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string UserID
		{
			get { return mailboxDownloaderCtr.UserID; }
			set { mailboxDownloaderCtr.UserID = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SecurityProtocolType SecurityProtocol
		{
			get { return mailboxDownloaderCtr.SecurityProtocol; }
			set { mailboxDownloaderCtr.SecurityProtocol = value; }
		}

		/// <summary>
		/// DefaultValue only tells the designer which value not to serialize; the actual value
		/// comes from the downloader.
		/// </summary>
		[DefaultValue(true)]
		public bool RememberCertificate
		{
			get { return mailboxDownloaderCtr.RememberCertificate; }
			set { mailboxDownloaderCtr.RememberCertificate = value; }
		}

		[DefaultValue(true)]
		public bool RememberCertificateVisible
		{
			get { return mailboxDownloaderCtr.RememberCertificateVisible; }
			set { mailboxDownloaderCtr.RememberCertificateVisible = value; }
		}

		public string Title
		{
			get { return mailboxDownloaderCtr.Title; }
			set { mailboxDownloaderCtr.Title = value; }
		}

		private void btnDownload_Click(object sender, EventArgs e)
		{
			if (_finished)
			{
				OnNext(EventArgs.Empty);
				return;
			}
			try
			{
				mailboxDownloaderCtr.StartDownload();
			}
			catch (Exception ex)
			{
				// A failure to start is reported on this page, and the wizard stays on it.
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
		}

		private void btnInterrupt_Click(object sender, EventArgs e)
		{
			// While a download runs, a click only aborts it; a further click when idle leaves the
			// wizard.
			if (mailboxDownloaderCtr.IsAsyncProcessing)
				mailboxDownloaderCtr.Abort();
			else
				OnInterrupt(EventArgs.Empty);
		}

		private void mailboxDownloaderCtr_Finished(object sender, EventArgs e)
		{
			_finished = true;
			// The button is enabled again whatever the outcome, since Finished does not check
			// whether the download succeeded.
			btnDownload.Text = "&Dokončit";
			btnDownload.Enabled = true;
		}
	}
}
