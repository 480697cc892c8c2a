/*
 * Whether a grid selection lists the chosen items or the items excluded from the whole set.
 */
namespace ECommunication.UI.GridSupport
{
	internal enum DataSelectionType
	{
		SpecifiedItems,
		AllExceptSpecifiedItems
	}
}
