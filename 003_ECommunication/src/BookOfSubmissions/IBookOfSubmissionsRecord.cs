/*
 * Editable book of submissions record that extends the read-only IBookOfSubmissionsRecordInfo.
 * Members with base names are re-declared, gaining setters where editing is allowed, and new
 * members carry the batch contents, protocol, request and attachments.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.BookOfSubmissions
{
	/// <summary>
	/// Represents book of submissions record.
	/// </summary>
    [ComVisible(true)]
	[Guid("870A34A5-2B60-4e47-9DF4-04CB3C8A9C1B")]
	public interface IBookOfSubmissionsRecord : IBookOfSubmissionsRecordInfo
	{
		string UniqueID { get; }
		DateTime Created { get; }
		string Creator { get; set; }
		string SubmissionID { get; }
		string InvoiceNumber { get; set; } // ident z e-FDavka
		DateTime PeriodFrom { get; set; }
		DateTime PeriodTo { get; set; }
		/// <summary>
		/// TotalSum is marshalled to COM as the Currency type in both directions, matching the base
		/// getter.
		/// </summary>
		decimal TotalSum { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
		string HCPCode { get; set; }
		string HICCode { get; set; }
		SubmissionTypeEnum RequestType { get; set; }
		string HCPPersonName { get; set; }
		DateTime SentDate { get; }
		SubmissionStateEnum State { get; set; }
		string KDavkaContent{ get; set; }
		string FDavkaContent{ get; set; }
		byte[] ServerResponse { get; }
		string Protocol { get; set; }
		string Request { get; set; }

		/// <summary>
		/// SentDate, SubmissionID and ServerResponse have no setters, so this is the only member
		/// here that takes values for them, together with the new State in one call.
		/// </summary>
		void SetServerResponse(DateTime sentDate, string submissionID, byte[] serverResponse, SubmissionStateEnum state);
		string UserDescription { get; set; }

		IBookOfSubmissionAttachments Attachments { get; }
	}
}
