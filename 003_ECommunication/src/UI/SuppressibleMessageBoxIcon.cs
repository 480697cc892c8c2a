using System.Windows.Forms;

namespace ECommunication.UI
{
	/// <summary>
	/// Icon choice that shares its values with MessageBoxIcon, so casts convert; None is zero.
	/// </summary>
	internal enum SuppressibleMessageBoxIcon
	{
		None,
		Error = MessageBoxIcon.Error,
		Warning = MessageBoxIcon.Warning,
		Information = MessageBoxIcon.Information
	}
}
