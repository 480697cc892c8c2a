using ECommunication.BookOfSubmissions;

namespace Sollaza.EDavkyPersistence.BookOfSubmissions
{
	/// <summary>
	/// The implementation of <see cref="IMessageInfo"/>.
	/// </summary>
	class MessageInfo : IMessageInfo
	{
		/// <summary>
		/// A plain holder of one mailbox message's state linked to a submission.
		/// </summary>
		public string MessageID { get; set; }
		public bool IsRead { get; set; }
		public string SubmissionID { get; set; }
	}
}
