/*
 * Criteria for picking cache records, where a property left null does not filter. Clone's shallow
 * copy is fully independent here, since every member is a string or a nullable value.
 */
using System;

namespace ECommunicationServer.Persistence
{
	/// <summary>
	/// Filtr záznamů cache; nevyplněná položka se nefiltruje.
	/// </summary>
	[Serializable]
	public class CacheFilter
	{
		public string UniqueID { get; set; }
		public RecordType? Type { get; set; }
		public string Key { get; set; }
		public DateTime? ValidityDate { get; set; }
		public DateTime? MinCreated { get; set; }
		public string Employee { get; set; }
		public string User { get; set; }
		public string Computer { get; set; }

		public CacheFilter Clone()
		{
			return (CacheFilter)MemberwiseClone();
		}
	}
}
