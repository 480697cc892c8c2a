/*
 * Three-page wizard that sends a submission to the insurer's B2B services. The caller sets
 * Settings and calls SetRequest before showing it, and AfterLoad fills the request page from the
 * insurer's stored settings. The request page's Next validates the certificates and starts the
 * background send on the sending page. The sending page's Next shows the result page, and its
 * Error returns to the request page. The form ends with DialogResult OK only from the result page,
 * and Response then holds the reply.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.UI.Common;
using ECommunication.BookOfSubmissions;
using ECommunication.Mailboxes;
using ECommunication.VZP;

namespace ECommunication.UI.VZP
{
	/// <summary>
	/// Pruvodce odeslanim podani do VZP sluzbami B2B: davky a certifikaty (WizzardRequestViewCtr),
	/// odeslani (WizzardSendingControl), vysledek (WizzardResponseControl).
	/// </summary>
	internal class WizzardForm : WizzardBaseForm2
	{
		/// <summary>
		/// Never null: the setter rejects null, so code can call GetOrCreateSpecificPortalSettings
		/// without a check.
		/// </summary>
		private PortalVzpSettings _settings = new PortalVzpSettings();
		private SubmissionRequest _submissionRequest;

		public WizzardForm()
		{
			InitializeComponent();
			SettingsButtonVisible = false;
			foreach (TabPage tabPage in tcContent.TabPages)
				tabPage.BackColor = BackColor;
		}

		#region Public vlastnosti

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalVzpSettings Settings
		{
			get { return _settings; }
			set
			{
				if (value == null) throw new ArgumentNullException(nameof(value));
				_settings = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IMailboxMessagePersistor Persistor { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string UserCreator { get; set; }

		/// <summary>
		/// Odpoved B2B po odeslani, jinak null (pruvodce zrusen pred odeslanim).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalVZPResponse Response { get; private set; }

		public void SetRequest(SubmissionRequest request)
		{
			if (request == null) throw new ArgumentNullException(nameof(request));
			_submissionRequest = request;
			// Keeps the original request, which is needed later for the insurer code and for
			// marking KDAVKA as sent, as well as the wizard's own request built from it.
			wizardRequestViewControl.Request = PortalVZPRequestCreator.Create(request);
		}

		#endregion

		#region Obsluha udalosti

		protected override void AfterLoad()
		{
			// SetRequest must run before the form loads; without it, loading fails here.
			if (_submissionRequest == null)
				throw new InvalidOperationException("At least Request must be specified");
			PortalVzpSpecificSettings spSettings = Settings.GetOrCreateSpecificPortalSettings(_submissionRequest.HicCode);
			// The user ID field is only shown for sending version 1, matching StartSending, which
			// requires it only then.
			wizardRequestViewControl.UserIdVisible = spSettings.B2BSubmissionSendingVersion == 1;
			wizardRequestViewControl.UserID = spSettings.UserId;
			wizardRequestViewControl.SecurityProtocol = spSettings.SecurityProtocol;
			wizardRequestViewControl.SigningCertificate = spSettings.SigningCertificateInfo;
			wizardRequestViewControl.AuthenticationCertificate = spSettings.AuthenticationCertificateInfo;
			// posila se, co podani ma a co jeste nebylo odeslano; FDAVKA ne, kdyz se pojistovne posila jen KDAVKA
			PortalVZPRequest request = wizardRequestViewControl.Request;
			wizardRequestViewControl.SendKDavkaChecked = !string.IsNullOrEmpty(request.KDavkaContent) && !request.KDavkaHasAlreadyBeenSent;
			wizardRequestViewControl.SendFDavkaChecked = request.FDavka != null && !spSettings.OnlyKDAVKASending;
			tcContent.SelectedTab = tpRequestView;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// pri odesilani nelze zavrit, jen prerusit
			if (!e.Cancel && wizardSendingControl.IsAsyncProcessing)
				e.Cancel = true;
		}

		private void RequestViewControl_Next(object sender, EventArgs e)
		{
			try
			{
				StartSending();
			}
			catch (Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
		}

		/// <summary>
		/// Checks run in order: signing certificate with private key, then authentication
		/// certificate, then user ID for version 1. The first failure throws a UserException that
		/// RequestViewControl_Next shows, leaving the request page open.
		/// </summary>
		private void StartSending()
		{
			PortalVzpSpecificSettings spSettings = Settings.GetOrCreateSpecificPortalSettings(_submissionRequest.HicCode);
			Certificate signCert = wizardRequestViewControl.SigningCertificate as Certificate;
			if (signCert == null)
				throw new UserException(Properties.Resources.SIGNING_CERTIFICATE_IS_REQUIRED);
			if (!signCert.HasPrivateKey)
				throw new UserException(Properties.Resources.SIGNING_CERTIFICATE_WITH_VALID_PRIVATE_KEY_IS_REQUIRED);
			Certificate authCert = wizardRequestViewControl.AuthenticationCertificate as Certificate;
			if (authCert == null)
				throw new UserException(Properties.Resources.AUTHENTICATION_CERTIFICATE_IS_REQUIRED);
			if (spSettings.B2BSubmissionSendingVersion == 1 && string.IsNullOrEmpty(wizardRequestViewControl.UserID))
				throw new UserException(Properties.Resources.VZP_UID_IS_REQUIRED);

			// These writes go into the shared Settings object, so the caller sees the remembered
			// certificates, protocol and user ID; nothing here saves them.
			if (wizardRequestViewControl.RememberData)
			{
				spSettings.SigningCertificateInfo = signCert;
				spSettings.AuthenticationCertificateInfo = authCert;
				spSettings.SecurityProtocol = wizardRequestViewControl.SecurityProtocol;
				spSettings.UserId = wizardRequestViewControl.UserID;
			}

			wizardSendingControl.Request = wizardRequestViewControl.Request;
			wizardSendingControl.SigningCertificate = signCert.InnerCertificate;
			wizardSendingControl.AuthenticationCertificate = authCert.InnerCertificate;
			wizardSendingControl.SecurityProtocol = wizardRequestViewControl.SecurityProtocol;
			wizardSendingControl.UserID = wizardRequestViewControl.UserID;
			wizardSendingControl.PortalURL = spSettings.PortalURL;
			wizardSendingControl.ServiceVersion = spSettings.B2BSubmissionSendingVersion;
			// The page switches before SendRequest so the sending page, with its interrupt button,
			// is visible while the worker runs.
			tcContent.SelectedTab = tpSending;
			wizardSendingControl.SendRequest();
		}

		private void SendingControl_Next(object sender, EventArgs e)
		{
			Response = wizardSendingControl.Response;
			// odeslane casti se uz znovu neposilaji (priznaky prilohy nastavilo odesilani)
			PortalVZPResponse.PortalVZPResponsePart kDavka = Response.GetKDavkaPart();
			// Only a successful KDAVKA part sets the flag; a failed part or a missing KDAVKA
			// leaves the submission request unchanged.
			if (kDavka != null && kDavka.Success)
				_submissionRequest.KDavkaHasAlreadyBeenSent = true;
			wizardResponseControl.Response = Response;
			tcContent.SelectedTab = tpResponse;
		}

		private void SendingControl_Error(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, e.Exception);
			// Any exception from the background send brings the user back to the request page,
			// where the inputs can be changed and the request sent again.
			tcContent.SelectedTab = tpRequestView;
		}

		private void ContentControl_Interrupt(object sender, EventArgs e)
		{
			// Raised by the request page and by the sending page after a cancelled send; the
			// worker is no longer busy by then, so OnClosing lets the form close.
			Close();
		}

		private void ResponseControl_Next(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion

		#region Rozlozeni

		private MultiViewTabControl tcContent;
		private TabPage tpRequestView;
		private TabPage tpSending;
		private TabPage tpResponse;
		private WizzardRequestViewCtr wizardRequestViewControl;
		private WizzardSendingControl wizardSendingControl;
		private WizzardResponseControl wizardResponseControl;

		private void InitializeComponent()
		{
			tcContent = new MultiViewTabControl { Dock = DockStyle.Fill, HideTabs = true, TabStop = false, Name = "tcContent" };
			tpRequestView = new TabPage { Name = "tpRequestView", Text = "View request" };
			tpSending = new TabPage { Name = "tpSending", Text = "Sending" };
			tpResponse = new TabPage { Name = "tpResponse", Text = "Response" };
			wizardRequestViewControl = new WizzardRequestViewCtr { Dock = DockStyle.Fill, Name = "wizardRequestViewControl" };
			wizardSendingControl = new WizzardSendingControl { Dock = DockStyle.Fill, Name = "wizardSendingControl" };
			wizardResponseControl = new WizzardResponseControl { Dock = DockStyle.Fill, Name = "wizardResponseControl" };
			pnlContainer.SuspendLayout();
			tcContent.SuspendLayout();
			SuspendLayout();
			wizardRequestViewControl.Next += RequestViewControl_Next;
			wizardRequestViewControl.Interrupt += ContentControl_Interrupt;
			wizardSendingControl.Next += SendingControl_Next;
			wizardSendingControl.Error += SendingControl_Error;
			wizardSendingControl.Interrupt += ContentControl_Interrupt;
			wizardResponseControl.Next += ResponseControl_Next;
			tpRequestView.Controls.Add(wizardRequestViewControl);
			tpSending.Controls.Add(wizardSendingControl);
			tpResponse.Controls.Add(wizardResponseControl);
			tcContent.Controls.Add(tpRequestView);
			tcContent.Controls.Add(tpSending);
			tcContent.Controls.Add(tpResponse);
			pnlContainer.Controls.Add(tcContent);
			pnlContainer.Size = new System.Drawing.Size(700, 560);
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			ClientSize = new System.Drawing.Size(700, 560);
			MinimumSize = new System.Drawing.Size(700, 500);
			Name = "WizzardForm";
			Text = "eDávky - odeslání podání do VZP (B2B)";
			pnlContainer.ResumeLayout(false);
			tcContent.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
	}
}
