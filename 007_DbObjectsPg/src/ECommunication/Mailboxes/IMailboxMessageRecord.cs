using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
	/// <summary>
	/// Summary description for IMailboxMessageRecord.
	/// </summary>
	[ComVisible(true), Guid("678E1A7B-FD3E-49CC-9453-2ED94E9E019B")]
	public interface IMailboxMessageRecord
	{
		/// <summary>
		/// Generated unique identifier that identifies this record.
		/// </summary>
		string UniqueID {get;}

		/// <summary>
		/// The date and time when this record was created.
		/// </summary>
		DateTime Created {get;}

		/// <summary>
		/// The creator of this record. Set this property to your name.
		/// </summary>
		string Creator {get;set;}

		/// <summary>
		/// All messages in the mailboxes have the unique id value composed of three parts: 
		/// prefix, unique identifier, suffix
		/// </summary>
		string MessageID {get;set;}

		/// <summary>
		/// All mailboxes have the unique identifier(MailboxID), which serves to identify the recipient of the messages sent.
		/// </summary>
		string MailboxID {get;set;}

		/// <summary>
		/// Mailbox name.
		/// </summary>
		string MailboxName {get;}
		
		/// <summary>
		/// All mailboxes have the specific identifier (HICCode). Each healthcare insurer is assigned one of the these identifiers, which help their routing. 
		/// </summary>
		string HICCode {get;set;}

		/// <summary>
		/// FDavka - Registration cards sent: LastSubmissionID+1
		/// FDavka - Specified billing for health care sent: __NEB+LastSubmissionID
		/// KDavka - Specified billing for health care sent: FileName+LastSubmissionID+1
		/// Notification or Decision No. ZP: SubmissionID+_IdRequestServ (if _CisloVyrozumeniaZP is found, then ZD+LastSubmissionID)
		/// </summary>
		string SubmissionID {get;set;}

		/// <summary>
		/// Date and time of deliverance.
		/// </summary>
		System.DateTime Delivered {get;set;}

		/// <summary>
		/// Text
		/// </summary>
		string Text {get;set;}

		/// <summary>
		/// Notice
		/// </summary>
		string Notice {get;set;}

		/// <summary>
		/// True if the message contains attached file.
		/// </summary>
		bool HasAttachments {get;set;}

		/// <summary>
		/// True if the message was not read yet.
		/// </summary>
		bool IsNew {get;set;}

		/// <summary>
		/// True if the message was fetched yet.
		/// </summary>
		bool IsRead {get;set;}

		/// <summary>
		/// True if the message was marked as deleted. We should not delete messages from the server.
		/// </summary>
		bool IsDeleted {get;set;}

		/// <summary>
		/// Stores files saved as serialized mail.
		/// </summary>
		byte[] RawBytes {get;set;}

		/// <summary>
		/// MailboxName has no setter on this interface, so SetMailbox is how a message is
		/// associated with a mailbox record.
		/// </summary>
		void SetMailbox(IMailboxRecord mailbox);
	}
}
