/*
 * Serializable full mailbox message, returned in arrays by MailboxesLoadMessages. Its members
 * match MailboxMessageInfoRecordDto and add the content bytes.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
	/// <summary>
	/// Zpráva schránky včetně obsahu.
	/// </summary>
	[DataContract]
	public class MailboxMessageRecordDto
	{
		[DataMember]
		public DateTime Created { get; set; }
		[DataMember]
		public string Creator { get; set; }
		[DataMember]
		public DateTime Delivered { get; set; }
		[DataMember]
		public bool HasAttachments { get; set; }
		[DataMember]
		public string HICCode { get; set; }
		[DataMember]
		public bool IsDeleted { get; set; }
		[DataMember]
		public bool IsNew { get; set; }
		[DataMember]
		public bool IsRead { get; set; }
		[DataMember]
		public string MailboxID { get; set; }
		[DataMember]
		public string MailboxName { get; set; }
		[DataMember]
		public string MessageID { get; set; }
		[DataMember]
		public string Notice { get; set; }
		[DataMember]
		public string SubmissionID { get; set; }
		[DataMember]
		public string Text { get; set; }
		[DataMember]
		public string UniqueID { get; set; }
		/// <summary>
		/// The only member beyond the summary record. It holds the message as bytes, so every
		/// record in a reply carries its whole content and makes the reply larger than a summary
		/// list of the same messages.
		/// </summary>
		[DataMember]
		public byte[] RawBytes { get; set; }
	}
}
