/*
 * Wraps a Database built from the constructor's arguments and passes calls through to it, adding a
 * short-lived in-memory cache for the two "get all" reads: book-of-submissions infos and mailbox
 * message info records. Each cached list is held in a Queue guarded by its own lock and expires 10
 * seconds after it was loaded. BookOfSubmissions_Set, MailboxMessageInfo_Set and
 * MailboxMessage_Set clear the matching cache before writing, so the next full read goes back to
 * the database. It also reads and validates the schema version number stored in the manifest
 * table.
 */
using ECommunication.BookOfSubmissions;
using System;
using System.Collections.Generic;
using ECommunication.Mailboxes;

namespace ECommunicationSQLitePersistor
{
    /// <summary>
    /// Decorator for Database
    /// Implements Proxy pattern
    /// </summary>
    internal class DatabaseManager : IDatabaseManager, IDatabase
    {
        #region Private Constants
        /// <summary>
        /// Manifest key whose value GetCurrentDbVersion parses as the schema version number.
        /// </summary>
        private const string MANIFEST_VERSION_NAME = "schemaVersion";
        #endregion

        #region Private Fields

        /// <summary>
        /// UTC time after which the cached book-of-submissions queue counts as stale; MinValue
        /// until the first load. Revoking leaves this value alone, because a null queue already
        /// forces a reload.
        /// </summary>
        private DateTime bookOfSubmissionsExpiration = DateTime.MinValue;

        /// <summary>
        /// Guards bookOfSubmissionInfos and its expiry as a pair; the database read itself runs
        /// outside this lock, so a slow query does not block other readers.
        /// </summary>
        private object bookOfSubmissionsLock = new object();

        /// <summary>
        /// Result of the last full book-of-submissions read, or null when never loaded or revoked.
        /// While it is fresh, every caller gets this same instance, so dequeuing from it would
        /// change what later callers see.
        /// </summary>
        private Queue<BookOfSubmissionsRecordInfo> bookOfSubmissionInfos;

        /// <summary>
        /// Cached mailbox message info records, with the same null and sharing rules as
        /// bookOfSubmissionInfos; both message write methods clear it.
        /// </summary>
        private Queue<MailboxMessageInfoRecord> mailboxMessageInfoRecords;

        /// <summary>
        /// Underlying database that does the real work; created once in the constructor and not
        /// replaced afterwards.
        /// </summary>
        private IDatabase rawDb;

        /// <summary>
        /// Expiry for mailboxMessageInfoRecords, compared against UTC time like the
        /// book-of-submissions expiry.
        /// </summary>
        private DateTime mailboxMessageInfoRecordsExpiration = DateTime.MinValue;

        private object mailboxMessageInfoRecordsLock = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// Checks provider first, then serverAddress, then database, so with several bad arguments
        /// the provider is reported; an empty string counts as missing for both strings.
        /// </summary>
        public DatabaseManager(string database, string serverAddress, MSQL.ISqlClient provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            if (string.IsNullOrEmpty(serverAddress))
            {
                throw new ArgumentNullException("serverAddress");
            }
            if (string.IsNullOrEmpty(database))
            {
                throw new ArgumentNullException("database");
            }
            rawDb = new Database(database, serverAddress, provider);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Served from the 10-second cache described at load_bookOfSubmissionInfos.
        /// </summary>
        public IEnumerable<BookOfSubmissionsRecordInfo> BookOfSubmissionInfos_GetAll()
        {
            return load_bookOfSubmissionInfos();
        }

        public bool BookOfSubmissionsRecordInfo_TryGetDetail(Guid guid, out BookOfSubmissionsRecordInfo rec)
        {
            return rawDb.BookOfSubmissionsRecordInfo_TryGetDetail(guid, out rec);
        }

        public void BookOfSubmissions_Set(ECommunication.BookOfSubmissions.IBookOfSubmissionsRecord record)
        {
            // Clears the cached list before writing, so the next full read goes to the database
            // instead of returning a list from before this change.
            revoke_bookOfSubmissionInfos();
            rawDb.BookOfSubmissions_Set(record);
        }

        public bool BookOfSubmissions_TryGetDetail(Guid guid, out BookOfSubmissionsRecord record)
        {
            return rawDb.BookOfSubmissions_TryGetDetail(guid, out record);
        }

        /// <summary>
        /// A manifest value that is found but empty throws. The value must then parse as an
        /// integer, so "3" returns 3, while "v3" throws with the bad value quoted in the message.
        /// </summary>
        public int GetCurrentDbVersion()
        {
            int res;
            string ver;
            if (rawDb.Manifest_TryGetValue(MANIFEST_VERSION_NAME, out ver))
            {
                if (string.IsNullOrEmpty(ver))
                    throw new InvalidOperationException("Schema version in the manifest table is empty");
            }

            if (!int.TryParse(ver, out res))
                throw new InvalidOperationException(string.Format("Schema version in the manifest table does not contain valid version number. Its value is '{0}'.", ver));

            return res;
        }

        public IEnumerable<MailboxMessageInfoRecord> MailboxMessageInfoRecord_GetAll()
        {
            return load_mailboxMessageInfoRecords();
        }

        /// <summary>
        /// Lazy: rawDb is queried only when the caller starts enumerating, and each enumeration
        /// queries again without the cache; each full message record is reduced to a MessageInfo.
        /// </summary>
        public IEnumerable<MessageInfo> MailboxMessageInfo_GetMsgsForSubmission(string submissionId)
        {
            foreach (var m in rawDb.MailboxMessage_GetMsgsForSubmission(submissionId))
            {
                var mi = new MessageInfo(m);
                yield return mi;
            }
        }

        public void MailboxMessageInfo_Set(IMailboxMessageInfoRecord record)
        {
            // A change to a message's info changes the cached info list, so that list is dropped
            // first.
            revoke_mailboxMessageInfoRecords();
            rawDb.MailboxMessageInfo_Set(record);
        }

        public IEnumerable<MailboxMessageRecord> MailboxMessage_GetAll()
        {
            return rawDb.MailboxMessage_GetAll();
        }

        public IEnumerable<MailboxMessageRecord> MailboxMessage_GetMsgsForSubmission(string submissionId)
        {
            return rawDb.MailboxMessage_GetMsgsForSubmission(submissionId);
        }

        public void MailboxMessage_Set(IMailboxMessageRecord record, IMailboxRecord mr)
        {
            // Full message writes also drop the info cache, because info records are filled from
            // the same MailboxMessageColumns.
            revoke_mailboxMessageInfoRecords();
            rawDb.MailboxMessage_Set(record, mr);
        }

        public bool MailboxMessage_TryGet(Guid uniqueID, out MailboxMessageRecord record)
        {
            return rawDb.MailboxMessage_TryGet(uniqueID, out record);
        }

        public IEnumerable<MailboxRecord> Mailbox_GetAll()
        {
            return rawDb.Mailbox_GetAll();
        }

        public void Mailbox_Set(IMailboxRecord record)
        {
            rawDb.Mailbox_Set(record);
        }

        public void Manifest_Delete(string property)
        {
            rawDb.Manifest_Delete(property);
        }

        public void Manifest_SetValue(string propetry, string value)
        {
            rawDb.Manifest_SetValue(propetry, value);
        }

        public bool Manifest_TryGetValue(string property, out string value)
        {
            return rawDb.Manifest_TryGetValue(property, out value);
        }

        /// <summary>
        /// Built from the cached info records, so unless a write cleared the cache, results can be
        /// up to 10 seconds old.
        /// </summary>
        public IEnumerable<MessageInfo> MessagesInfos_GetAll()
        {
            foreach (var m in MailboxMessageInfoRecord_GetAll())
            {
                yield return new MessageInfo(m);
            }
        }

        public int BookOfSubmissionAttachment_GetCountForSubmission(Guid guid_bookOfSubmissions)
        {
            return rawDb.BookOfSubmissionAttachment_GetCountForSubmission(guid_bookOfSubmissions);
        }

        public Dictionary<Guid, int> BookOfSubmissionAttachment_CreateBookOfSubmissionCountPivotTable()
        {
            return rawDb.BookOfSubmissionAttachment_CreateBookOfSubmissionCountPivotTable();
        }

        public IEnumerable<BookOfSubmissionAttachmentRecord> BookOfSubmissionAttachment_GetAllForSubmission(Guid guid_bookOfSubmissions)
        {
            return rawDb.BookOfSubmissionAttachment_GetAllForSubmission(guid_bookOfSubmissions);
        }

        public void BookOfSubmissionAttachment_Set(BookOfSubmissionAttachmentRecord record)
        {
            rawDb.BookOfSubmissionAttachment_Set(record);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the cached queue when it exists and its expiry is still after the current UTC
        /// time. Otherwise it reads every row from rawDb outside the lock, then stores the result
        /// and sets a new expiry. Example: a list loaded at time t is served until t+10 s, and the
        /// first call after that reloads. Two threads that both find the cache stale each query the
        /// database, and the later store wins.
        /// </summary>
        private Queue<BookOfSubmissionsRecordInfo> load_bookOfSubmissionInfos()
        {
            Queue<BookOfSubmissionsRecordInfo> res = null;
            lock (bookOfSubmissionsLock)
            {
                if (bookOfSubmissionInfos != null)
                {
                    res = (bookOfSubmissionsExpiration > DateTime.UtcNow) ?
                        bookOfSubmissionInfos :
                        null;
                }
            }
            if (res == null)
            {
                // Copying into a Queue runs the enumerable once, so later enumerations of the
                // cached value do not query the database again.
                res = new Queue<BookOfSubmissionsRecordInfo>(rawDb.BookOfSubmissionInfos_GetAll());
                lock (bookOfSubmissionsLock)
                {
                    bookOfSubmissionInfos = res;
                    // The expiry is set together with the queue under the lock, so a reader never
                    // pairs a new queue with an old expiry.
                    bookOfSubmissionsExpiration = DateTime.UtcNow.AddSeconds(10);
                }
            }
            return res;
        }


        /// <summary>
        /// Same expiring-cache logic as load_bookOfSubmissionInfos, applied to mailbox message info
        /// records.
        /// </summary>
        private Queue<MailboxMessageInfoRecord> load_mailboxMessageInfoRecords()
        {
            Queue<MailboxMessageInfoRecord> res = null;
            lock (mailboxMessageInfoRecordsLock)
            {
                if (mailboxMessageInfoRecords != null)
                {
                    res = (mailboxMessageInfoRecordsExpiration > DateTime.UtcNow) ?
                        mailboxMessageInfoRecords :
                        null;
                }
            }
            if (res == null)
            {
                res = new Queue<MailboxMessageInfoRecord>(rawDb.MailboxMessageInfoRecord_GetAll());
                lock (mailboxMessageInfoRecordsLock)
                {
                    mailboxMessageInfoRecords = res;
                    mailboxMessageInfoRecordsExpiration = DateTime.UtcNow.AddSeconds(10);
                }
            }
            return res;
        }

        /// <summary>
        /// Drops the cached list under its lock; the expiry is kept, because the load methods test
        /// the queue for null before they look at the time.
        /// </summary>
        private void revoke_bookOfSubmissionInfos()
        {
            lock (bookOfSubmissionsLock)
            {
                bookOfSubmissionInfos = null;
            }
        }

        private void revoke_mailboxMessageInfoRecords()
        {
            lock (mailboxMessageInfoRecordsLock)
            {
                mailboxMessageInfoRecords = null;
            }
        }

        #endregion
    }
}
