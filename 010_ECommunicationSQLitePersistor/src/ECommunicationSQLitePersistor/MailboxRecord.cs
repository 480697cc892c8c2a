/*
 * Holds one mailbox's key, MailboxID, name, description and HICCode, and loads them from a 5-value
 * database row positioned by the map CreateMap builds from the MailboxColumns names. A new record
 * gets a fresh GUID. Its UniqueID is that GUID in "N" form, which the message records parse back
 * in SetMailbox.
 */
using System;
using ECommunication.Mailboxes;

namespace ECommunicationSQLitePersistor
{
    internal class MailboxRecord : IMailboxRecord
    {
        #region Constructors

        public MailboxRecord()
        {
            GUID = Guid.NewGuid();
        }

        #endregion

        #region Public Properties

        internal Guid GUID { get; private set; }

        #endregion

        #region IMailboxRecord Members

        public string UniqueID
        {
            get { return GUID.ToString("N"); }
        }

        public string MailboxID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string HICCode { get; set; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Rejects any row that does not have exactly 5 values. GUID is unboxed directly, so a null
        /// key throws, while null text columns become null strings.
        /// </summary>
        internal virtual void Fill(IColumnsMap<Schema.MailboxColumns> map, params object[] record)
        {
            if (record == null)
            {
                throw new ArgumentNullException("record");
            }

            if (record.Length != 5)
            {
                throw new ArgumentException("Inconsistent array length", "record");
            }
            GUID = (Guid)record[map[Schema.MailboxColumns.GUID]];
            MailboxID = GetString(record[map[Schema.MailboxColumns.MailboxID]]);
            HICCode = GetString(record[map[Schema.MailboxColumns.HICCode]]);
            Name = GetString(record[map[Schema.MailboxColumns.Name]]);
            Description = GetString(record[map[Schema.MailboxColumns.Description]]);
        }
        #endregion

        #region Private Methods

        private static string GetString(object obj)
        {
            return obj == null || obj is DBNull ? null : obj.ToString();
        }
        #endregion

        /// <summary>
        /// Map entries follow the declaration order of the MailboxColumns names.
        /// </summary>
        public static ColumnsMap<Schema.MailboxColumns> CreateMap()
        {
            return new ColumnsMap<Schema.MailboxColumns>(Enum.GetNames(typeof(Schema.MailboxColumns)));
        }
    }
}
