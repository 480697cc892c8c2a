using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ValidationSupport
{
	/// <summary>
	/// Jedna chyba nebo varovani kontroly: vlastnost, kod a text.
	/// </summary>
	[ComVisible(true)]
	public interface IValidationResultInfo
	{
		string PropertyName { get; }

		string Code { get; }

		string Message { get; set; }
	}
}
