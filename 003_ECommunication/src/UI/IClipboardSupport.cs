/*
 * Lets a UI element supply its contents as text for the clipboard.
 */
namespace ECommunication.UI
{
	internal interface IClipboardSupport
	{
		string GetClipboardData();
	}
}
