/*
 * Settable error record that PropertyValueValidator fills and ValidationResult holds; COM clients
 * see it only through IValidationResultInfo.
 */
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ValidationSupport
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class ErrorInfo : IValidationResultInfo
	{
		public string PropertyName { get; set; }

		public string Code { get; set; }

		public string Message { get; set; }
	}
}
