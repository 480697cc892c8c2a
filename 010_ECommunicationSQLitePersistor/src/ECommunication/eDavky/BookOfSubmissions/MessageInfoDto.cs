using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
	/// <summary>
	/// Přehled jedné zprávy k podání.
	/// </summary>
	[DataContract]
	public class MessageInfoDto
	{
		[DataMember]
		public bool IsRead { get; set; }
		[DataMember]
		public string MessageID { get; set; }
		[DataMember]
		public string SubmissionID { get; set; }
	}
}
