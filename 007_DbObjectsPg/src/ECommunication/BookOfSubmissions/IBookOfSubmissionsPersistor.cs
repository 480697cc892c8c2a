using System.Runtime.InteropServices;

namespace ECommunication.BookOfSubmissions
{
	/// <summary>
	/// Operations used to work with persisted book of submissions records.
	/// </summary>
	[ComVisibleAttribute(true),GuidAttribute("03F1DEB7-A490-4d4a-BB8E-678D4F26ED30")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBookOfSubmissionsPersistor
	{
		/// <summary>
		/// Loads one record by its unique ID. The transaction context is typed as object so COM
		/// callers can pass it through opaquely.
		/// </summary>
		IBookOfSubmissionsRecord Load(string uniqueId, object dbTransactionContext);

		/// <summary>
		/// Loads set with all available filters.
		/// </summary>
		IBookOfSubmissionsRecordInfo[] LoadInfoRecords(IBookOfSubmissionsFilter filter, object dbTransactionContext);

		/// <summary>
		/// These lookup lists take no transaction context, unlike Load, LoadInfoRecords and Save.
		/// </summary>
		string[] LoadYears();

		string[] LoadHCPCodes();

		string[] LoadHICCodes();

		string[] LoadHCPPeople();

		/// <summary>
		/// Persists a record obtained from CreateBookOfSubmissionsRecord or Load, within the given
		/// transaction context.
		/// </summary>
		void Save(IBookOfSubmissionsRecord record, object dbTransactionContext);

		/// <summary>
		/// Creates book of submission record, that is used to save messages.
		/// </summary>
		IBookOfSubmissionsRecord CreateBookOfSubmissionsRecord();
	}
}
