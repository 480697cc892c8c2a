using System;

namespace ECommunicationServer.Persistence
{
	/// <summary>
	/// Popis jedné odpovědi uložené v cache (bez dat).
	/// </summary>
	public interface ICacheInfoRecord
	{
		string UniqueID { get; }
		RecordType Type { get; }
		string Key { get; }
		DateTime? ValidityDate { get; }
		DateTime Created { get; }
		string Employee { get; }
		string User { get; }
		string Computer { get; }
		string GwUser { get; }
	}
}
