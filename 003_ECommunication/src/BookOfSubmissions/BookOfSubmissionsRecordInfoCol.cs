using System.ComponentModel;
using valvivex.eNeschopenka.UI.Components;

namespace ECommunication.BookOfSubmissions
{
	/// <summary>
	/// Razena kolekce zaznamu knihy podani, na kterou se vaze nestrankovany grid knihy podani.
	/// Vlastnosti polozek jsou vlastnosti rozhrani IBookOfSubmissionsRecordInfo (Mono by je jinak vzalo
	/// z tridy prvniho zaznamu, a ta muze UniqueID implementovat explicitne).
	/// </summary>
	internal class BookOfSubmissionsRecordInfoCol : SortedCollection<IBookOfSubmissionsRecordInfo>, ITypedList
	{
		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			return TypeDescriptor.GetProperties(typeof(IBookOfSubmissionsRecordInfo));
		}

		public string GetListName(PropertyDescriptor[] listAccessors)
		{
			return typeof(IBookOfSubmissionsRecordInfo).Name;
		}
	}
}
