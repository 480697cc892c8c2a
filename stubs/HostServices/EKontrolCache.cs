// Stand-in for the AIS's own eKontrol cache (ECommunicationServer.Persistence.IEKontrolPersistor), which the practice
// program names in EKontrolStarter.CreateLocalPersistorByName("<type>, <assembly>", "<connection string>") and keeps in
// its database. Here the answers are kept in memory for the life of the process (the connection string is not used),
// filtered as 007's persistor filters them.
using System;
using System.Collections.Generic;
using System.Linq;
using ECommunicationServer.Persistence;

namespace HostServices
{
    public class EKontrolCache : IEKontrolPersistor
    {
        public readonly List<CacheRecord> Records = new List<CacheRecord>();
        public object DatabaseConnectionObject { get; set; }
        public void Initialize(string connectionString) { }

        public CacheRecord[] LoadCacheRecords(CacheFilter f) => Records.Where(r => Is(f.UniqueID, r.UniqueID) && (f.Type == null || r.Type == f.Type) && Is(f.Key, r.Key)
            && (f.ValidityDate == null || r.ValidityDate == f.ValidityDate) && (f.MinCreated == null || r.Created >= f.MinCreated)
            && Is(f.Employee, r.Employee) && Is(f.User, r.User) && Is(f.Computer, r.Computer)).ToArray();

        private static bool Is(string wanted, string value) => string.IsNullOrEmpty(wanted) || wanted == value;

        public CacheInfoRecord[] LoadCacheInfoRecords(CacheFilter f) => LoadCacheRecords(f);
        public void SaveCacheRecord(CacheRecord record) { record.UniqueID = Guid.NewGuid().ToString(); Records.Add(record); }
        public string LoadServerSettingsXml() => null;
        public void SaveServerSettingsXml(string xml) { }
    }
}
