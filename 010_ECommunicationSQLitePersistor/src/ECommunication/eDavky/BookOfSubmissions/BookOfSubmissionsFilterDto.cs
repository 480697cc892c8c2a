/*
 * Data contract carrying a book-of-submissions filter to the eDavky service: text criteria plus
 * one boolean flag per submission state.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
	/// <summary>
	/// Filtr knihy podání (IBookOfSubmissionsFilter2); SubmissionType je číselná hodnota SubmissionTypeFilterEnum.
	/// </summary>
	[DataContract]
	public class BookOfSubmissionsFilterDto
	{
		[DataMember]
		public string Creator { get; set; }
		[DataMember]
		public string HCPCode { get; set; }
		[DataMember]
		public string HCPPersonName { get; set; }
		[DataMember]
		public string HICCode { get; set; }
		[DataMember]
		public bool StateCancelledByUser { get; set; }
		[DataMember]
		public bool StateDeleted { get; set; }
		[DataMember]
		public bool StateManuallyMarkedAsSent { get; set; }
		[DataMember]
		public bool StatePartiallySentOK { get; set; }
		[DataMember]
		public bool StateReadyToSend { get; set; }
		[DataMember]
		public bool StateSavedToDisk { get; set; }
		[DataMember]
		public bool StateSendingFailed { get; set; }
		[DataMember]
		public bool StateSentOK { get; set; }
		[DataMember]
		public bool StateServerReturnedError { get; set; }
		[DataMember]
		public string SubmissionID { get; set; }
		[DataMember]
		public string UniqueID { get; set; }
		[DataMember]
		public string Year { get; set; }
		/// <summary>
		/// An unset property goes out as 0, so the receiving side reads whatever
		/// SubmissionTypeFilterEnum maps to 0.
		/// </summary>
		[DataMember]
		public int SubmissionType { get; set; }
	}
}
