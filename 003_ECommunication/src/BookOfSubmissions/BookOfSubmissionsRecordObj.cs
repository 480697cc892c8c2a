/*
 * Mutable working copy of a book-of-submissions record: Fill takes over every field of a source
 * record. Afterwards the send date, submission ID, server response and state change only through
 * SetServerResponse. Attachments and Messages are assigned from the source, not rebuilt. The
 * static helper composes the notice about batches the user chose not to send.
 */
using System;
using ECommunication.Properties;

namespace ECommunication.BookOfSubmissions
{
	/// <summary>
	/// Kopie zaznamu knihy podani, se kterou pracuje detail podani (BookOfSubmissionsRecordCmp);
	/// Fill prevezme hodnoty zaznamu z persistoru, Save persistoru ulozi kopii pod stejnym UniqueID.
	/// </summary>
	internal class BookOfSubmissionsRecordObj : IBookOfSubmissionsRecord
	{
		public string UniqueID { get; private set; }
		public DateTime Created { get; private set; }
		public string Creator { get; set; }
		public string SubmissionID { get; private set; }
		public string InvoiceNumber { get; set; }
		public DateTime PeriodFrom { get; set; }
		public DateTime PeriodTo { get; set; }
		public decimal TotalSum { get; set; }
		public string HCPCode { get; set; }
		public string HICCode { get; set; }
		public SubmissionTypeEnum RequestType { get; set; }
		public string HCPPersonName { get; set; }
		public DateTime SentDate { get; private set; }
		public SubmissionStateEnum State { get; set; }
		public string KDavkaContent { get; set; }
		public string FDavkaContent { get; set; }
		public byte[] ServerResponse { get; private set; }
		public string Protocol { get; set; }
		public string Request { get; set; }
		public string UserDescription { get; set; }
		public IBookOfSubmissionAttachments Attachments { get; private set; }
		public IBookOfSubmissionMessages Messages { get; private set; }
		/// <summary>
		/// Zero when Attachments is null.
		/// </summary>
		public int AttachmentsCount { get { return Attachments == null ? 0 : Attachments.Count; } }

		public void SetServerResponse(DateTime sentDate, string submissionID, byte[] serverResponse, SubmissionStateEnum state)
		{
			SentDate = sentDate;
			SubmissionID = submissionID;
			ServerResponse = serverResponse;
			State = state;
		}

		public void Fill(IBookOfSubmissionsRecord record)
		{
			// A null record throws before any field is changed.
			if (record == null)
				throw new ArgumentNullException("record");
			UniqueID = record.UniqueID;
			Created = record.Created;
			Creator = record.Creator;
			InvoiceNumber = record.InvoiceNumber;
			PeriodFrom = record.PeriodFrom;
			PeriodTo = record.PeriodTo;
			TotalSum = record.TotalSum;
			HCPCode = record.HCPCode;
			HICCode = record.HICCode;
			RequestType = record.RequestType;
			HCPPersonName = record.HCPPersonName;
			KDavkaContent = record.KDavkaContent;
			FDavkaContent = record.FDavkaContent;
			Protocol = record.Protocol;
			Request = record.Request;
			UserDescription = record.UserDescription;
			Attachments = record.Attachments;
			Messages = record.Messages;
			// Server-side values go through SetServerResponse, so those four fields are set in one
			// place.
			SetServerResponse(record.SentDate, record.SubmissionID, record.ServerResponse, record.State);
		}

		/// <summary>
		/// Text o davkach, jejichz odeslani uzivatel potlacil (null, kdyz zadna neni nebo chybi pozadavek).
		/// </summary>
		public static string GetAttachmentSendingSuppressedMessage(SubmissionRequest submissionRequest)
		{
			// A missing request yields null, the same as no suppression.
			if (submissionRequest == null)
				return null;
			string message = null;
			// KDAVKA text comes first; when both flags are set, the FDAVKA text follows on a new
			// line, giving two lines.
			if (submissionRequest.KDavkaSendingSuppressedByUser)
				message = Resources.KDAVKA_SENDING_CANCELLED_BY_USER;
			if (submissionRequest.FDavkaSendingSuppressedByUser)
				message = message == null ? Resources.FDAVKA_SENDING_CANCELLED_BY_USER : message + Environment.NewLine + Resources.FDAVKA_SENDING_CANCELLED_BY_USER;
			// Null when neither flag is set.
			return message;
		}
	}
}
