/*
 * Turns a semicolon-separated connection string into an MSQL client, one DatabaseManager over it,
 * and the two persistors that share that manager. Initialize does all the work and can be called
 * again, which replaces both persistors with new ones over a new manager. Missing settings are
 * passed on as null, except Database, which falls back to DEFAULT_DATABASE, and AisDbid, which
 * becomes Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ECommunication.BookOfSubmissions;
using ECommunication.Mailboxes;

namespace ECommunicationSQLitePersistor
{
    /// <summary>
    /// Persistor knihy podání a schránek nad databází MSQL klienta (msqlcnet).
    /// Připojovací řetězec "ServerName=...;ServerPort=...;AisDbid=...;Database=..."; bez Database se použije "edavky".
    /// </summary>
    public class Persistor : ECommunication.IPersistor
    {
        /// <summary>
        /// Trace switch named persistor whose default value 1 turns it on unless configuration says
        /// otherwise; it gates the entry and exit lines of Initialize.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch("persistor", "Protokoluje rozhranni " + typeof(Persistor).ToString(), "1");

        public const string DEFAULT_DATABASE = "edavky";

        public Persistor(string connectionString)
        {
            Initialize(connectionString);
        }

        public IBookOfSubmissionsPersistor BookOfSubmissionsPersistor { get; private set; }

        public IMailboxMessagePersistor MailboxMessagePersistor { get; private set; }

        public void Initialize(string connectionString)
        {
            // The raw connection string goes into the trace line exactly as given.
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Initialize|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), connectionString));
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // A null string is treated as empty and yields no pairs, and empty entries such as ;;
            // are dropped. Keys match without regard to case.
            foreach (string pair in (connectionString ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Splits only at the first =, so Database=a=b stores a=b. A pair without = gets an
                // empty value, and a later duplicate key overwrites an earlier one.
                string[] kv = pair.Split(new[] { '=' }, 2);
                values[kv[0].Trim()] = kv.Length > 1 ? kv[1].Trim() : "";
            }
            string serverName, serverPort, aisDbid, database;
            values.TryGetValue("ServerName", out serverName);
            values.TryGetValue("ServerPort", out serverPort);
            values.TryGetValue("AisDbid", out aisDbid);
            // An empty value also falls back, so Database= gives edavky.
            if (!values.TryGetValue("Database", out database) || string.IsNullOrEmpty(database))
                database = DEFAULT_DATABASE;

            string msqlUrl;
            // A non-empty AisDbid must parse as a GUID, or the Guid constructor throws
            // FormatException. CreateDb also hands back the URL it built, which goes to the
            // manager and to the exit trace.
            MSQL.ISqlClient provider = DbTools.CreateDb(null, serverName, serverPort, string.IsNullOrEmpty(aisDbid) ? Guid.Empty : new Guid(aisDbid), out msqlUrl);
            // One manager is shared by both persistors, so they work against the same database.
            var databaseManager = new DatabaseManager(database, msqlUrl, provider);
            BookOfSubmissionsPersistor = new BookOfSubmissionsPersistor(databaseManager);
            MailboxMessagePersistor = new MailboxMessagePersistor(databaseManager);
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Initialize|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), msqlUrl));
        }
    }
}
