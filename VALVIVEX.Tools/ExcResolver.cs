using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace VALVIVEX.Tools
{
	/// <summary>
	/// Ohlášení výjimky z COM rozhraní: zapíše ji do trasování; v interaktivní relaci ji zobrazí nad oknem vlastníka.
	/// </summary>
	public static class ExcResolver
	{
		public static void Resolve(IWin32Window owner, Exception exception)
		{
			Trace.TraceError("{0}", exception);
			if (Environment.UserInteractive && owner != null)
			{
				MessageBox.Show(owner, exception == null ? "" : exception.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
