using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
	/// <summary>
	/// Filtr a řazení seznamu knihy podání.
	/// </summary>
	[DataContract]
	public class BosListStatusDto
	{
		[DataMember]
		public BookOfSubmissionsFilterDto Filter { get; set; }
		[DataMember]
		public ListSortDescriptorDto[] Order { get; set; }
	}
}
