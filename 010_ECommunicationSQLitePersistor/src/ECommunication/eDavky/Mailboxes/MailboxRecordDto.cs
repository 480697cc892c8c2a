/*
 * Serializable description of one mailbox folder, returned in arrays by MailboxesLoadMailboxes; a
 * plain holder of string members with no logic.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
	/// <summary>
	/// Složka (schránka) úložiště zpráv.
	/// </summary>
	[DataContract]
	public class MailboxRecordDto
	{
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public string HICCode { get; set; }
		[DataMember]
		public string MailboxID { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string UniqueID { get; set; }
	}
}
