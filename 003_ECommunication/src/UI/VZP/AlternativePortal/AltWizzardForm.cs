using System;
using System.Windows.Forms;
using VALVIVEX.Tools.Exceptions;
using ECommunication.VZP;

namespace ECommunication.UI.VZP.AlternativePortal
{
	/// <summary>
	/// Pruvodce odeslanim alternativnim portalem VZP (AltWizzardControl). Dokud jeho stranky
	/// (AltWizzardControl, AltWizzardSigningControl, odeslani a odpoved portalu) nejsou v sestaveni,
	/// odeslani timto portalem odmitne jako nepodporovane; nic se neodesle (Response zustane null).
	/// </summary>
	internal class AltWizzardForm : IDisposable
	{
		public SubmissionRequest Request { get; set; }

		public PortalVzpSettings Settings { get; set; }

		public IServerResponse Response { get; private set; }

		public DialogResult ShowDialog(IWin32Window owner)
		{
			throw new UserException(string.Format(Properties.Resources.E_SENDING_BATCHES_TO_HIC_0_IS_NOT_SUPPORTED_YET, Request == null ? null : Request.HicCode));
		}

		public void Dispose()
		{
		}
	}
}
