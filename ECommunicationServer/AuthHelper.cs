using System;
using System.Windows.Forms;

namespace ECommunicationServer
{
	/// <summary>
	/// Volání serveru z dialogu: přímé spojení se službami B2B se prokazuje certifikátem klienta, o přihlašovací údaje se tedy nežádá.
	/// </summary>
	public static class AuthHelper
	{
		public static void PromptForCredentialsOnAuthFailure(IWin32Window owner, ClientContext ctx, Action action)
		{
			if (ctx == null)
			{
				throw new ArgumentNullException("ctx");
			}
			action();
		}
	}
}
