/*
 * Which of up to three buttons is the default; Button1 is the zero value.
 */
namespace ECommunication.UI
{
	internal enum SuppressibleMessageBoxDefaultButton
	{
		Button1,
		Button2,
		Button3
	}
}
