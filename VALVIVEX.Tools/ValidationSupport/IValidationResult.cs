using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ValidationSupport
{
	/// <summary>
	/// Vysledek kontroly: seznam chyb a varovani.
	/// </summary>
	[ComVisible(true)]
	public interface IValidationResult
	{
		int ErrorCount { get; }

		int WarningCount { get; }

		IValidationResultInfo GetError(int index);

		IValidationResultInfo GetWarning(int index);

		string ToXml();
	}
}
