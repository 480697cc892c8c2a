using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ValidationSupport
{
	/// <summary>
	/// Souhrnny vysledek kontroly: chyby maji prednost pred varovanimi.
	/// </summary>
	[ComVisible(true)]
	public enum ValidationResultEnum
	{
		NO_ERRORS,
		WARNINGS,
		ERRORS,
	}
}
