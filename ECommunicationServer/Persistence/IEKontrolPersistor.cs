/*
 * Declares storage for cached eKontrola responses and the server settings XML. The same filter
 * loads cache records either without or with their response data.
 */
namespace ECommunicationServer.Persistence
{
	/// <summary>
	/// Úložiště odpovědí eKontroly (cache) a nastavení serveru.
	/// </summary>
	public interface IEKontrolPersistor
	{
		object DatabaseConnectionObject { get; set; }
		void Initialize(string connectionString);
		CacheInfoRecord[] LoadCacheInfoRecords(CacheFilter filter);
		CacheRecord[] LoadCacheRecords(CacheFilter filter);
		void SaveCacheRecord(CacheRecord record);
		string LoadServerSettingsXml();
		void SaveServerSettingsXml(string xml);
	}
}
