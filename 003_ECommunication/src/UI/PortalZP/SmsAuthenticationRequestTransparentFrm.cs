/*
 * Borderless window placed over given bounds that sends the SMS code request on a background
 * thread while it is shown. The thread stores the response or the exception and closes the window
 * through BeginInvoke; ShowDialog then returns the response or rethrows the exception on the
 * caller's thread.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ECommunication.PortalZP;

namespace ECommunication.UI.PortalZP
{
	/// <summary>
	/// Male okno nad tlacitkem zadosti o SMS kod: posle portalu pojistovny zadost o kod
	/// (Sms-request s prihlasenim z nastaveni) a zavre se s jeho odpovedi.
	/// </summary>
	internal class SmsAuthenticationRequestTransparentFrm : Form
	{
		private readonly PortalZpRequest _request;
		private readonly string _url;
		private Exception _exception;

		private SmsAuthenticationRequestTransparentFrm(PortalZpRequest request, string url)
		{
			_request = request;
			_url = url;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Controls.Add(new Label { Dock = DockStyle.Fill, Text = ECommunication.Properties.Resources.COMMUNICATING_WITH_SERVER, TextAlign = ContentAlignment.MiddleCenter });
		}

		public PortalZpResponse Response { get; private set; }

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Started only after the window is shown, so the BeginInvoke that closes it has a
			// window handle to post to.
			new Thread(() =>
			{
				try
				{
					Response = new CommunicationSession().SendRequestAndGetResponse(_url, _request);
				}
				catch (Exception ex)
				{
					_exception = ex;
				}
				BeginInvoke((MethodInvoker)Close);
			}) { IsBackground = true }.Start();
		}

		/// <summary>
		/// Vraci odpoved portalu; chybu spojeni vyhodi.
		/// </summary>
		public static PortalZpResponse ShowDialog(IWin32Window owner, Rectangle bounds, string hicCode, PortalZpSettings settings)
		{
			string login, password;
			// Login and password come from the settings, and the URL from the portal settings for
			// this code.
			settings.GetCredentials(out login, out password);
			PortalZpRequest request = new PortalZpRequest(PortalZpRequestPurpose.AUTORIZACE, hicCode);
			request.SetSmsRequestParams(login, password);
			using (SmsAuthenticationRequestTransparentFrm frm = new SmsAuthenticationRequestTransparentFrm(request, settings.GetOrCreateSpecificPortalSettings(hicCode).PortalURL))
			{
				frm.Bounds = bounds;
				frm.ShowDialog(owner);
				if (frm._exception != null)
					throw frm._exception;
				return frm.Response;
			}
		}
	}
}
