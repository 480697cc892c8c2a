/*
 * Maps an AIS type plus address to a database id, with keys compared case-insensitively. The
 * constructor normalizes each address before storing it, while Lookup joins its arguments as
 * given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cgmserverlib;

namespace ECommunicationServerService
{
    /// <summary>
    /// Databáze AIS serveru: typ a adresa AIS (normalizovaná) → DBID.
    /// </summary>
    public class DatabaseAisInfosCatalog
    {
        private readonly Dictionary<string, Guid> dbids;

        public DatabaseAisInfosCatalog(IEnumerable<IDatabaseAisInfo> infos)
        {
            dbids = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
            foreach (var info in infos)
            {
                // Indexer assignment lets a later info with the same type and normalized address
                // overwrite an earlier one instead of throwing.
                dbids[Key(info.AisType, valvivex.servercore.AisUrlNormalizer.NormalizeAisUrl(info.AisType, info.AisUrl))] = info.Dbid;
            }
        }

        public Guid? Lookup(string aisType, string aisUrl)
        {
            Guid dbid;
            // The address is not normalized here, so it matches only if the caller passes it
            // already normalized; a miss returns null.
            return dbids.TryGetValue(Key(aisType, aisUrl), out dbid) ? dbid : (Guid?)null;
        }

        private static string Key(string aisType, string aisUrl)
        {
            // For example, type "A" and address "h:1" give the key "A|h:1".
            return aisType + "|" + aisUrl;
        }

        public override string ToString()
        {
            return string.Join(",", dbids.Select(e => e.Key + "=" + e.Value));
        }
    }
}
