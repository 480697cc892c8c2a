using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VALVIVEX.Tools
{
	/// <summary>
	/// Hostitelem dodany zpusob ohlaseni kriticke (neuzivatelske) chyby.
	/// </summary>
	[ComVisible(true)]
	public interface ICriticalExceptionResolver
	{
		void Resolve(IWin32Window owner, Exception exception);
	}
}
