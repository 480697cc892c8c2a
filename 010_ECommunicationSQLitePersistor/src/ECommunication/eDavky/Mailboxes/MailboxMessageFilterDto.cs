/*
 * Data contract carrying the criteria for a mailbox message query sent to the service. It has no
 * logic, so any member the caller leaves out arrives with its type's default, such as a null
 * string or a zero filter value.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
	/// <summary>
	/// Filtr zpráv; Attachments, New a Read jsou číselné hodnoty výčtů filtru.
	/// </summary>
	[DataContract]
	public class MailboxMessageFilterDto
	{
		[DataMember]
		public int Attachments { get; set; }
		[DataMember]
		public bool IncludeDeleted { get; set; }
		/// <summary>
		/// Per-mailbox restriction. A member missing from the serialized message stays null, not an
		/// empty array.
		/// </summary>
		[DataMember]
		public MailboxFilterDto[] MailboxFilters { get; set; }
		[DataMember]
		public string MessageID { get; set; }
		[DataMember]
		public int New { get; set; }
		[DataMember]
		public int Read { get; set; }
		[DataMember]
		public string SubmissionID { get; set; }
		[DataMember]
		public string UniqueID { get; set; }
		[DataMember]
		public string Year { get; set; }
	}
}
