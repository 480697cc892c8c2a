/*
 * Data contract for a mailbox-list filter; IncludeEmptyMailboxes is non-nullable, so an unset
 * value is sent as false.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
	/// <summary>
	/// Filtr složek úložiště zpráv.
	/// </summary>
	[DataContract]
	public class MailboxFilterDto
	{
		[DataMember]
		public string HICCode { get; set; }
		[DataMember]
		public bool IncludeEmptyMailboxes { get; set; }
		[DataMember]
		public string MailboxID { get; set; }
	}
}
