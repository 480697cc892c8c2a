using System;
using System.Windows.Forms;

namespace VALVIVEX.Tools.UI.CriticalError
{
	/// <summary>
	/// Výchozí ohlášení kritické chyby, když hostitel žádné nedodal: jako <see cref="ExcResolver"/>.
	/// </summary>
	public class DefaultCriticalExceptionResolver : ICriticalExceptionResolver
	{
		public void Resolve(IWin32Window owner, Exception exception)
		{
			ExcResolver.Resolve(owner, exception);
		}
	}
}
