/*
 * Data contract for one row of the book of submissions as returned by the eDavky server, with the
 * insurer messages nested as BookOfSubmissionMessagesDto.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
	/// <summary>
	/// Přehled záznamu knihy podání; RequestType a State jsou číselné hodnoty výčtů.
	/// </summary>
	[DataContract]
	public class BookOfSubmissionsRecordInfoDto
	{
		/// <summary>
		/// The DateTime members are non-nullable, so a value the server leaves out arrives as
		/// DateTime.MinValue.
		/// </summary>
		[DataMember]
		public DateTime Created { get; set; }
		[DataMember]
		public string Creator { get; set; }
		[DataMember]
		public string HCPCode { get; set; }
		[DataMember]
		public string HCPPersonName { get; set; }
		[DataMember]
		public string HICCode { get; set; }
		[DataMember]
		public string InvoiceNumber { get; set; }
		[DataMember]
		public BookOfSubmissionMessagesDto Messages { get; set; }
		[DataMember]
		public DateTime PeriodFrom { get; set; }
		[DataMember]
		public DateTime PeriodTo { get; set; }
		[DataMember]
		public int RequestType { get; set; }
		[DataMember]
		public DateTime SentDate { get; set; }
		[DataMember]
		public int State { get; set; }
		[DataMember]
		public string SubmissionID { get; set; }
		[DataMember]
		public decimal TotalSum { get; set; }
		[DataMember]
		public string UniqueID { get; set; }
		[DataMember]
		public string UserDescription { get; set; }
	}
}
