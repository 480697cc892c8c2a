/*
 * Data contract for one page of book-of-submissions rows from the server, split into Items and
 * AdditionalItems.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
	/// <summary>
	/// Stránka přehledů knihy podání.
	/// </summary>
	[DataContract]
	public class BosInfoListDto
	{
		[DataMember]
		public BookOfSubmissionsRecordInfoDto[] Items { get; set; }
		[DataMember]
		public BookOfSubmissionsRecordInfoDto[] AdditionalItems { get; set; }
	}
}
