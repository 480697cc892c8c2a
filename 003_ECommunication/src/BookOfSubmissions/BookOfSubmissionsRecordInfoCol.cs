using valvivex.eNeschopenka.UI.Components;

namespace ECommunication.BookOfSubmissions
{
	/// <summary>
	/// Razena kolekce zaznamu knihy podani, na kterou se vaze nestrankovany grid knihy podani.
	/// </summary>
	internal class BookOfSubmissionsRecordInfoCol : SortedCollection<IBookOfSubmissionsRecordInfo>
	{
	}
}
