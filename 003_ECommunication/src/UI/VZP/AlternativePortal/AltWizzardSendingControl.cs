/*
 * Runs the send step of the alternative-portal wizard. SendRequest hands Request, Url and the
 * signature certificate address to a BackgroundSender and returns at once; from then on the
 * sender's events drive the page. Progress messages update the state label, Back is disabled while
 * a send runs, and HTTPS certificate trust failures are put to the user. ThreadFinished reports a
 * cancellation or an error, and moves to the next page only when a response came back. Response
 * and ResponseSignatureCertificate read straight through to the sender, so they reflect the last
 * send.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using ECommunication.UI.PVZP;
using ECommunication.VZP.AlternativePortal;

namespace ECommunication.UI.VZP.AlternativePortal
{
	/// <summary>
	/// Stranka pruvodce alternativniho portalu VZP, ktera podepsany pozadavek posle na pozadi (BackgroundSender)
	/// na URL portalu a stahne certifikat podpisu odpovedi. S odpovedi jde dal (Next); chyba zustane na strance.
	/// </summary>
	internal class AltWizzardSendingControl : WizzardBaseContentControl
	{
		private readonly Label lblUrl = new Label { Dock = DockStyle.Top, AutoSize = true };
		private readonly Label lblState = new Label { Dock = DockStyle.Fill };
		private readonly Button btnBack;
		private readonly BackgroundSender backgroundSender = new BackgroundSender();

		public AltWizzardSendingControl()
		{
			btnBack = WizzardButtons.New("Zpět", (s, e) => OnBack(EventArgs.Empty));
			Controls.Add(lblState);
			Controls.Add(lblUrl);
			Controls.Add(WizzardButtons.Create(btnBack, WizzardButtons.New("Odeslat znovu", (s, e) => SendRequest())));
			// Empty progress messages are skipped, so the label keeps the last meaningful state.
			backgroundSender.ProgressMessage += (s, e) => { if (!string.IsNullOrEmpty(e.Message)) lblState.Text = e.Message; };
			// Back is enabled again only when the sender reports it is no longer processing, so
			// the user cannot step back mid-send.
			backgroundSender.IsAsyncProcessingChanged += (s, e) => btnBack.Enabled = !backgroundSender.IsAsyncProcessing;
			backgroundSender.HttpsCertificateTrustFailure += backgroundSender_HttpsCertificateTrustFailure;
			backgroundSender.ThreadFinished += backgroundSender_ThreadFinished;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Request Request { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string User { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthCareProviderCode { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthInsuranceCompanyCode { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthInsuranceCompanyName { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Url
		{
			// An empty label maps to null and null maps back to an empty label, so an unset URL
			// reads as null.
			get { return lblUrl.Text.Length == 0 ? null : lblUrl.Text; }
			set { lblUrl.Text = value ?? string.Empty; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ResponseSignatureCertificateURL { get; set; }

		public bool IsAsyncProcessing
		{
			get { return backgroundSender.IsAsyncProcessing; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Response Response
		{
			get { return backgroundSender.Response; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public X509Certificate2 ResponseSignatureCertificate
		{
			get { return backgroundSender.ResponseSignatureCertificate; }
		}

		/// <summary>
		/// Spusti odeslani a vrati se hned; odpoved prijde pres Next.
		/// </summary>
		public void SendRequest()
		{
			try
			{
				// Only errors thrown while starting the send are caught here; the background
				// thread's exception is read in ThreadFinished.
				backgroundSender.BeginSendRequest(Request, Url, ResponseSignatureCertificateURL);
			}
			catch (Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
		}

		private void backgroundSender_HttpsCertificateTrustFailure(object sender, HttpsCertificateTrustFailureEventArgs e)
		{
			bool ignoreError;
			// The user decides in the resolver dialog, and that choice goes back to the sender
			// through IgnoreError.
			HttpsCertificateResolverForm.ResolveProblem(this, e.Exception, e.Certificate, e.Url, out ignoreError);
			e.IgnoreError = ignoreError;
		}

		private void backgroundSender_ThreadFinished(object sender, EventArgs e)
		{
			if (backgroundSender.CancelledByUserRequest)
				lblState.Text = Properties.Resources.CANCELLED_ON_USER_REQUEST;
			else if (backgroundSender.ThreadException != null)
			{
				// Neither branch returns, so whenever Response is set, even after a cancel or an
				// error, the wizard advances.
				lblState.Text = backgroundSender.ThreadException.Message;
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, backgroundSender.ThreadException);
			}
			// Bez odpovedi zustava na strance, kde lze odeslat znovu nebo se vratit.
			if (Response != null)
				OnNext(EventArgs.Empty);
		}
	}
}
