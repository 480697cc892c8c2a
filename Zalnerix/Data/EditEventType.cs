/*
 * Which editing step an EditEventArgs reports: begin, end or cancel.
 */
namespace Zalnerix.Data
{
	public enum EditEventType
	{
		Begin,
		End,
		Cancel
	}
}
