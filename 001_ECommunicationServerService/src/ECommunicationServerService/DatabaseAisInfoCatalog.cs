/*
 * Finds the AIS database id for an AIS type and URL in a catalog kept by the injected cache. When
 * the cache holds none, the catalog is built from the AIS subscriber list read with the server
 * configuration, stored, then queried.
 */
using System;
using System.Linq;
using cgmserverlib;

namespace ECommunicationServerService
{
    /// <summary>
    /// Hledá DBID databáze AIS podle typu a adresy AIS v seznamu AisSubscribers; seznam drží v cache.
    /// </summary>
    public class DatabaseAisInfoCatalog : IAisDbIdLookupService
    {
        private readonly IDatabaseAisInfoCache cache;

        public DatabaseAisInfoCatalog(IDatabaseAisInfoCache cache)
        {
            this.cache = cache;
        }

        public Guid? LookupAisId(string aisType, string aisUrl)
        {
            var catalog = cache.GetDatabaseAisInfos();
            // A null from the cache means no catalog is stored yet. Saving the rebuilt one lets
            // later calls skip resolving the configuration.
            if (catalog == null)
            {
                var config = new valvivex.lib.ValvivexContainer().Resolve<valvivex.lib.IValvivexServerConfig2>();
                catalog = new DatabaseAisInfosCatalog(AisSubscribers.GetAisList(config).Cast<IDatabaseAisInfo>());
                cache.SetDatabaseAisInfos(catalog);
            }
            return catalog.Lookup(aisType, aisUrl);
        }
    }
}
