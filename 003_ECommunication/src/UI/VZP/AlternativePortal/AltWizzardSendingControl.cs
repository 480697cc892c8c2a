using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ECommunication.UI.PVZP;
using ECommunication.VZP.AlternativePortal;

namespace ECommunication.UI.VZP.AlternativePortal
{
	/// <summary>
	/// Stranka odeslani pruvodce alternativnim portalem VZP: posle podepsany pozadavek na adresu portalu
	/// (<see cref="BackgroundSender"/>) a s odpovedi prejde dal; bez odpovedi zustane zde ("Odeslat" znovu, "Zpět").
	/// </summary>
	internal class AltWizzardSendingControl : WizzardBaseContentControl
	{
		private readonly Label lblRecipient = new Label { Dock = DockStyle.Top, AutoSize = true };
		private readonly Label lblProgress = new Label { Dock = DockStyle.Fill };
		private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Bottom };
		private readonly Button btnSend;
		private readonly Button btnBack;
		private readonly BackgroundSender backgroundSender = new BackgroundSender();
		private string _url;

		public AltWizzardSendingControl()
		{
			btnSend = WizzardButtons.New("Odeslat", (s, e) => SendRequest());
			btnBack = WizzardButtons.New("< Zpět", (s, e) => OnBack(EventArgs.Empty));
			Controls.Add(lblProgress);
			Controls.Add(progressBar);
			Controls.Add(lblRecipient);
			Controls.Add(WizzardButtons.Create(btnSend, btnBack));
			backgroundSender.IsAsyncProcessingChanged += (s, e) => btnSend.Enabled = btnBack.Enabled = !backgroundSender.IsAsyncProcessing;
			backgroundSender.ProgressMessage += (s, e) =>
			{
				if (!string.IsNullOrEmpty(e.Message))
					lblProgress.Text = e.Message;
			};
			backgroundSender.HttpsCertificateTrustFailure += (s, e) =>
			{
				bool ignoreError;
				HttpsCertificateResolverForm.ResolveProblem(this, e.Exception, e.Certificate, e.Url, out ignoreError);
				e.IgnoreError = ignoreError;
			};
			backgroundSender.ThreadFinished += backgroundSender_ThreadFinished;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Request Request { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Url
		{
			get { return _url; }
			set
			{
				_url = value;
				lblRecipient.Text = HealthInsuranceCompanyName + "\r\n" + value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ResponseSignatureCertificateURL { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string User { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthCareProviderCode { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthInsuranceCompanyCode { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthInsuranceCompanyName { get; set; }

		public bool IsAsyncProcessing
		{
			get { return backgroundSender.IsAsyncProcessing; }
		}

		/// <summary>
		/// Odpoved portalu; null, dokud odeslani neskoncilo odpovedi.
		/// </summary>
		public Response Response
		{
			get { return backgroundSender.Response; }
		}

		public X509Certificate2 ResponseSignatureCertificate
		{
			get { return backgroundSender.ResponseSignatureCertificate; }
		}

		/// <summary>
		/// Zahaji odeslani; vysledek prijde udalosti odesilace.
		/// </summary>
		public void SendRequest()
		{
			backgroundSender.BeginSendRequest(Request, Url, ResponseSignatureCertificateURL);
		}

		private void backgroundSender_ThreadFinished(object sender, EventArgs e)
		{
			if (backgroundSender.CancelledByUserRequest)
				lblProgress.Text = Properties.Resources.CANCELLED_ON_USER_REQUEST;
			else if (backgroundSender.ThreadException != null)
			{
				lblProgress.Text = backgroundSender.ThreadException.Message;
				VALVIVEX.Tools.UI.Common.BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, backgroundSender.ThreadException);
			}
			if (Response != null)
				OnNext(EventArgs.Empty);
		}
	}
}
