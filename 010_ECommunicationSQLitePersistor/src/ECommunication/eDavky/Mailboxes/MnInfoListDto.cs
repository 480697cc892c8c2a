using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
	/// <summary>
	/// Stránka přehledů zpráv schránek.
	/// </summary>
	[DataContract]
	public class MnInfoListDto
	{
		[DataMember]
		public MailboxMessageInfoRecordDto[] Items { get; set; }
		[DataMember]
		public MailboxMessageInfoRecordDto[] AdditionalItems { get; set; }
	}
}
