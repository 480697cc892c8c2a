/*
 * Button sets that take the same numeric values as MessageBoxButtons, so a cast converts between
 * the two types.
 */
using System.Windows.Forms;

namespace ECommunication.UI
{
	internal enum SuppressibleMessageBoxButtons
	{
		OK = MessageBoxButtons.OK,
		OKCancel = MessageBoxButtons.OKCancel,
		YesNoCancel = MessageBoxButtons.YesNoCancel,
		YesNo = MessageBoxButtons.YesNo
	}
}
