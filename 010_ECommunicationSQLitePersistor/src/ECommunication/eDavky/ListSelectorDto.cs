using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
	/// <summary>
	/// Výběr stránky seznamu pro službu eDavky (ListSelector); referenční hodnoty putují jako známé typy.
	/// </summary>
	[KnownType(typeof(SubmissionStateEnumDto))]
	[KnownType(typeof(SubmissionTypeEnumDto))]
	[KnownType(typeof(BookOfSubmissions.BookOfSubmissionMessagesDto))]
	[DataContract]
	public class ListSelectorDto
	{
		[DataMember]
		public RecordsetDirection Direction { get; set; }
		[DataMember]
		public int ExtendToLength { get; set; }
		[DataMember]
		public object[] ReferenceItemValues { get; set; }
		[DataMember]
		public int RequestedLength { get; set; }
	}
}
