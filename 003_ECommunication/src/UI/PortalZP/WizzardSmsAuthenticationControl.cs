/*
 * Wizard page that shows the submission, obtains an SMS authentication ticket and lets the user
 * send. Header properties are forwarded to pnlHeader, Request goes to the viewer, and the settings
 * and insurance company code go to smsAuthenticationCtr. Pressing Send, or Enter in the SMS
 * control, checks that at least one batch kind is chosen, copies the choices into the request,
 * takes the ticket and raises OnNext. Any failure is shown as an error and the page stays open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VALVIVEX.Tools.UI.Common;
using ECommunication.PortalZP;
using ECommunication.UI.PVZP;

namespace ECommunication.UI.PortalZP
{
	/// <summary>
	/// Stranka pruvodce PortalZP s prihlasenim SMS kodem: obsah podani, zadost o kod
	/// (<see cref="SmsAuthenticationCtr"/>) a odeslani s kodem.
	/// </summary>
	internal class WizzardSmsAuthenticationControl : WizzardBaseContentControl
	{
		private readonly ContentHeaderControl pnlHeader = new ContentHeaderControl { Dock = DockStyle.Top, Height = 48 };
		private readonly HumanReadableRequestViewer requestViewer = new HumanReadableRequestViewer { Dock = DockStyle.Fill, AutoScroll = true };
		private readonly SmsAuthenticationCtr smsAuthenticationCtr = new SmsAuthenticationCtr { Dock = DockStyle.Bottom };
		private readonly Button btnSend;
		private PortalZpSettings _settings;

		public WizzardSmsAuthenticationControl()
		{
			requestViewer.ShowRawDataButtonText = HumanReadableRequestViewer.ShowRawDataButtonTextEnum.RawData;
			btnSend = WizzardButtons.New("Odeslat", btnSend_Click);
			// The Fill viewer is added first so that it takes the space left after the Bottom SMS
			// control and the Top header are docked.
			Controls.Add(requestViewer);
			Controls.Add(smsAuthenticationCtr);
			Controls.Add(pnlHeader);
			Controls.Add(WizzardButtons.Create(btnSend,
				WizzardButtons.New("Nastavení", (s, e) => OnSettings(EventArgs.Empty)),
				WizzardButtons.New("Přerušit", (s, e) => OnInterrupt(EventArgs.Empty))));
			// Enter in the code field acts as a click on Send, so it runs the same checks.
			smsAuthenticationCtr.EnterPress += (s, e) => btnSend.PerformClick();
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalZpRequest Request
		{
			get { return requestViewer.Request; }
			set { requestViewer.Request = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string User
		{
			get { return pnlHeader.User; }
			set { pnlHeader.User = value ?? string.Empty; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthCareProviderCode
		{
			get { return pnlHeader.HealthCareProviderCode; }
			set { pnlHeader.HealthCareProviderCode = value ?? string.Empty; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthInsuranceCompanyCode
		{
			get { return pnlHeader.HealthInsuranceCompanyCode; }
			set
			{
				// The header always gets the value, but the SMS control gets only a non-empty one,
				// so null or empty keeps its previous code.
				pnlHeader.HealthInsuranceCompanyCode = value;
				if (!string.IsNullOrEmpty(value))
					smsAuthenticationCtr.HicCode = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HealthInsuranceCompanyName
		{
			get { return pnlHeader.HealthInsuranceCompanyName; }
			set { pnlHeader.HealthInsuranceCompanyName = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalZpSettings PortalZpSettings
		{
			get { return _settings; }
			set
			{
				_settings = value;
				smsAuthenticationCtr.Settings = value;
			}
		}

		/// <summary>
		/// Prihlaseni s kodem zadanym uzivatelem; null, dokud stranka neodeslala.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SmsAuthenticationTicket AuthenticationTicket { get; private set; }

		/// <summary>
		/// Nastaveni se mohlo zmenit (prihlasovaci jmeno): posledni platny kod se nacte znovu.
		/// </summary>
		public void RefreshSettings()
		{
			if (_settings != null)
				smsAuthenticationCtr.Settings = _settings;
		}

		private void btnSend_Click(object sender, EventArgs e)
		{
			try
			{
				// At least one of the two batch flags must be ticked; otherwise a UserException is
				// raised and shown by the catch below.
				if (!requestViewer.SendKDavkaChecked && !requestViewer.SendFDavkaChecked)
					throw new VALVIVEX.Tools.Exceptions.UserException(ECommunication.Properties.Resources.SUBMISSION_DOES_NOT_CONTAIN_KDAVKA_OR_FDAVKA);
				// The flags are written into the request before the ticket is taken, so they stay
				// set even when getting the ticket fails.
				Request.SendKDavka = requestViewer.SendKDavkaChecked;
				Request.SendFDavka = requestViewer.SendFDavkaChecked;
				// AuthenticationTicket changes only when GetAuthenticationTicket returns, and
				// OnNext follows only after that.
				AuthenticationTicket = smsAuthenticationCtr.GetAuthenticationTicket();
				OnNext(EventArgs.Empty);
			}
			catch (Exception ex)
			{
				BaseFormTemplate<ECommunicationGuiParams>.ShowError(this, ex);
			}
		}
	}
}
