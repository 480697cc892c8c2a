using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
	/// <summary>
	/// Filtr a řazení seznamu zpráv.
	/// </summary>
	[DataContract]
	public class MnListStatusDto
	{
		[DataMember]
		public MailboxMessageFilterDto Filter { get; set; }
		[DataMember]
		public ListSortDescriptorDto[] Order { get; set; }
	}
}
