/*
 * Scrollbar navigation targets: first and last, single steps, and page steps.
 */
namespace ECommunication.UI.GridSupport
{
	internal enum ScrollbarButton
	{
		First,
		Previous,
		PageUp,
		PageDown,
		Next,
		Last
	}
}
