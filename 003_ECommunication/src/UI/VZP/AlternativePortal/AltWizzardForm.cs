using System;
using System.ComponentModel;
using System.Windows.Forms;
using ECommunication.VZP;

namespace ECommunication.UI.VZP.AlternativePortal
{
	/// <summary>
	/// Pruvodce odeslanim alternativnim portalem VZP: okno s AltWizzardControl (podpis, odeslani, odpoved portalu).
	/// Response je odpoved posledniho pokusu, null, kdyz se nic neodeslalo.
	/// </summary>
	internal class AltWizzardForm : Form
	{
		private readonly AltWizzardControl wizzardControl = new AltWizzardControl { Dock = DockStyle.Fill };

		public AltWizzardForm()
		{
			Text = Properties.Resources.ALTERNATIVE_PORTAL_VZP;
			ClientSize = wizzardControl.Size;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(wizzardControl);
			wizzardControl.CloseRequested += (s, e) => Close();
			wizzardControl.SettingsRequested += (s, e) => ConfigurationFrm.ShowDialog(this, Settings, Request.HicCode, false);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SubmissionRequest Request { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PortalVzpSettings Settings { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IServerResponse Response
		{
			get { return wizzardControl.Response; }
		}

		/// <summary>
		/// Pozadavek portalu se tvori z podani pred otevrenim okna; druh podani, ktery portal nebere, okno neotevre.
		/// </summary>
		public new DialogResult ShowDialog(IWin32Window owner)
		{
			wizzardControl.Settings = Settings;
			wizzardControl.HealthInsuranceCompanyCode = Request.HicCode;
			wizzardControl.HealthInsuranceCompanyName = Request.HicName;
			wizzardControl.HealthCareProviderCode = Request.HcpCode;
			wizzardControl.User = ApplicationSettings.Instance.UserName;
			ECommunication.VZP.AlternativePortal.Request request = ECommunication.VZP.AlternativePortal.RequestCreator.CreateRequest(Request);
			wizzardControl.Request = request;
			// posilaji se davky, ktere podani obsahuje; uzivatel je muze na strance podpisu odskrtnout
			wizzardControl.SendKDavkaChecked = request.ContainsKDavka();
			wizzardControl.SendFDavkaChecked = request.ContainsFDavka();
			return base.ShowDialog(owner);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Behem podepisovani a odesilani se okno nezavira.
			if (!wizzardControl.CanClose)
				e.Cancel = true;
		}
	}
}
