using System;
using System.Drawing;
using System.Windows.Forms;
using ECommunication.VZP;
using ECommunication.VZP.AlternativePortal;

namespace ECommunication.UI.VZP.AlternativePortal
{
	/// <summary>
	/// Pruvodce odeslanim alternativnim portalem VZP: okno s jeho strankami (AltWizzardControl: podpis,
	/// odeslani, odpoved portalu). Response zustane null, kdyz uzivatel pruvodce prerusi.
	/// </summary>
	internal class AltWizzardForm : IDisposable
	{
		public SubmissionRequest Request { get; set; }

		public PortalVzpSettings Settings { get; set; }

		public IServerResponse Response { get; private set; }

		public DialogResult ShowDialog(IWin32Window owner)
		{
			if (Request == null)
				throw new InvalidOperationException("Request must be specified");
			using (FormBase frm = new FormBase { Text = "eDávky - odeslání podání", ClientSize = new Size(862, 546), StartPosition = FormStartPosition.CenterParent })
			{
				AltWizzardControl control = new AltWizzardControl { Dock = DockStyle.Fill };
				control.HealthInsuranceCompanyCode = Request.HicCode;
				control.HealthInsuranceCompanyName = Request.HicName;
				control.HealthCareProviderCode = Request.HcpCode;
				control.User = ApplicationSettings.Instance.UserName;
				if (Settings != null)
					control.Settings = Settings;
				control.Request = RequestCreator.CreateRequest(Request);
				// davky, ktere podani ma, se posilaji (uzivatel muze odeslani kterekoli zrusit)
				control.SendKDavkaChecked = !string.IsNullOrEmpty(Request.Kdavka);
				control.SendFDavkaChecked = !string.IsNullOrEmpty(Request.FDavkaContent);
				control.CloseRequested += (s, e) => frm.Close();
				// behem podepisovani a odesilani se okno nezavira
				frm.FormClosing += (s, e) => e.Cancel = e.Cancel || !control.CanClose;
				frm.Controls.Add(control);
				DialogResult result = frm.ShowDialog(owner);
				Response = control.Response;
				return result;
			}
		}

		public void Dispose()
		{
		}
	}
}
