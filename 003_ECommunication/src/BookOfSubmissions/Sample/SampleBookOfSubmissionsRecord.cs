using System;
using System.Linq;

namespace ECommunication.BookOfSubmissions.Sample {
	/// <summary> The implemented interface with a sample bookOfSubmission's record. </summary>
	[System.Diagnostics.DebuggerDisplay("{Created}|{SentDate}|{State}|{SubmissionID}")]
	internal class SampleBookOfSubmissionsRecord : IBookOfSubmissionsRecord, IBookOfSubmissionsRecordInfo {
		#region Properties
		private IBookOfSubmissionAttachments _attachments;
		#endregion

		/// <summary>
		/// Stamps the local creation time. The other constructor takes Created from the caller
		/// instead.
		/// </summary>
		internal SampleBookOfSubmissionsRecord() { Created = DateTime.Now; }

		internal SampleBookOfSubmissionsRecord(string uniqueId, string hicCode, string hcpCode, string hcpOrgNum,
			string hcpPersonName, DateTime created, SubmissionStateEnum state, string submissionID) {
			UniqueID = uniqueId;
			HICCode = hicCode;
			HCPCode = hcpCode;
			HcpOrgNum = hcpOrgNum;
			HCPPersonName = hcpPersonName;
			Created = created;
			State = state;
			SubmissionID = submissionID;
		}

		#region IBookOfSubmissionsRecord Members

        /// <summary> Unique indentifier of the BOS data. </summary>
        public string UniqueID { get; set; }

		/// <summary> The created date of the record. </summary>
		public DateTime Created { get; set; }

		/// <summary> Creator. Client/Server name of the machine which event was created. </summary>
		public string Creator { get; set; }

        /// <summary> Submission ID/DocumentArchivingID. </summary>
        public string SubmissionID { get; set; }

        /// <summary> The string which identify a particular invoice (Invoice.Content.InvoiceID). </summary>
        public string InvoiceID { get; set; }

        /// <summary> Invoice number (Invoice.Content.InvoiceNumber). </summary>
        public string InvoiceNumber { get; set; }

        /// <summary> The date from witch the invoice is issued (Invoice.Content.PeriodFrom). </summary>
        public DateTime? PeriodFrom { get; set; }
        /// <summary>
        /// Interface view of the nullable period: null is read as DateTime.FromOADate(0), and the
        /// setter reverses that through NullableDateFromOADate.
        /// </summary>
        DateTime IBookOfSubmissionsRecord.PeriodFrom {
			get { return PeriodFrom ?? DateTime.FromOADate(0); }
			set { PeriodFrom = NullableDateFromOADate(value); }
		}
		DateTime IBookOfSubmissionsRecordInfo.PeriodFrom { get { return PeriodFrom ?? DateTime.FromOADate(0); } }

		/// <summary> The date to witch the invoice is issued  (Invoice.Content.PeriodTo). </summary>
		public DateTime? PeriodTo { get; set; }
        DateTime IBookOfSubmissionsRecord.PeriodTo {
			get { return PeriodTo ?? DateTime.FromOADate(0); }
			set { PeriodTo = NullableDateFromOADate(value); }
		}
		DateTime IBookOfSubmissionsRecordInfo.PeriodTo { get { return PeriodTo ?? DateTime.FromOADate(0); } }

		/// <summary>
		/// Maps both default(DateTime) and OADate 0 to null, so the 0 sentinel the interface
		/// getters return goes back in as "no date". A null PeriodFrom set and read through the
		/// interface stays null.
		/// </summary>
		private DateTime? NullableDateFromOADate(DateTime oaDate) {
			if (oaDate == default(DateTime) || oaDate == DateTime.FromOADate(0))
				return null;
			else
				return oaDate;
		}

		/// <summary> Sum total of the list of service (without tax). </summary>
		public decimal? TotalSum { get; set; }
		/// <summary>
		/// A negative value means "no total". Setting -5 stores null, and the interface getter then
		/// reads -1, not -5. Zero is kept as a real total.
		/// </summary>
		decimal IBookOfSubmissionsRecord.TotalSum {
			get { return TotalSum ?? -1; }
			set { TotalSum = (value < 0) ? null : (decimal?)value; }
		}
		decimal IBookOfSubmissionsRecordInfo.TotalSum { get { return TotalSum ?? -1; } }

		/// <summary> The code of a health facility issuing the invoice(s), found in HCPCodeSource. </summary>
		public string HCPCode { get; set; }

		/// <summary> The search parameter is mapped to the tax number of the health care provider. </summary>
		public string HcpOrgNum { get; set; }

        /// <summary> The code of health insurance company which the invoice belongs to. </summary>
        public string HICCode { get; set; }

        /// <summary> The type of submission. </summary>
        public SubmissionTypeEnum RequestType { get; set; }

		/// <summary> The name of the person of a hcp whose an invoice belongs to. </summary>
		public string HCPPersonName { get; set; }

		/// <summary> Modification date of submission status. </summary>
		public DateTime SentDate { get; set; }

		/// <summary> Status of the submission. </summary>
		public SubmissionStateEnum State { get; set; }

        /// <summary> The content of the KDavka message. </summary>
        public string KDavkaContent { get; set; }

        /// <summary> The content of the FDavka message. </summary>
        public string FDavkaContent { get; set; }

        /// <summary> An array of byte which has been converted from a string. </summary>
        public byte [] ServerResponse { get; set; }

		public string Protocol { get; set; }

		public string Request { get; set; }
		
        /// <summary> Inserted pdf attachments. </summary>
		public IBookOfSubmissionAttachments Attachments {
			// Created lazily on first read, so this getter never returns null.
			get {
				if (_attachments == null)
					_attachments = new BookOfSubmissionAttachments();
				return _attachments;
			}
			private set {
				_attachments = value;
			}
		}

		/// <summary>
		/// Checks the field rather than the property so that counting does not create an empty
		/// collection.
		/// </summary>
		public int AttachmentsCount {
			get {
				if (_attachments == null)
					return 0;
				else
					return Attachments.Count;
			}
		}

        /// <summary>
        /// Records the outcome of one send in a single call. The values are stored as given, with
        /// no checks.
        /// </summary>
        public void SetServerResponse(DateTime sentDate, string submissionID, byte[] serverResponse, SubmissionStateEnum state) {
            SentDate = sentDate;
            SubmissionID = submissionID;
            ServerResponse = serverResponse;
            State = state;
        }   

		/// <summary> A list of all message packets. </summary>
		public IBookOfSubmissionMessages Messages { get; set; }

		public string UserDescription { get; set; }
		#endregion
	}
}
