using System;

namespace ECommunicationServer.Persistence
{
	/// <summary>
	/// Záznam cache bez dat odpovědi: druh dotazu, klíč (číslo pojištěnce, IČP), datum platnosti, kdo a kdy.
	/// </summary>
	[Serializable]
	public class CacheInfoRecord : ICacheInfoRecord
	{
		public string UniqueID { get; set; }
		public RecordType Type { get; set; }
		public string Key { get; set; }
		public DateTime? ValidityDate { get; set; }
		public DateTime Created { get; set; }
		public string Employee { get; set; }
		public string User { get; set; }
		public string Computer { get; set; }
		public string GwUser { get; set; }
		public object Tag { get; set; }
	}
}
