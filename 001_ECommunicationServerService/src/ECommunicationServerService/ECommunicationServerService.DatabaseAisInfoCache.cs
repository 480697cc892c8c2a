/*
 * Contract for reading and replacing a cached DatabaseAisInfosCatalog.
 */
namespace ECommunicationServerService {

    public interface IDatabaseAisInfoCache {
        DatabaseAisInfosCatalog GetDatabaseAisInfos();

        void SetDatabaseAisInfos(DatabaseAisInfosCatalog x);
    }
}
