/*
 * Represents a full mailbox message, raw bytes included, and converts it between a database row
 * and IMailboxMessageRecord. It is created new with defaults, or filled from a 14-value row laid
 * out by the map CreateMap builds from every MailboxMessageColumns name. Most fields have public
 * setters; the key, creation time, mailbox key and mailbox name change only through Fill or
 * SetMailbox. Internally the delivery time is nullable, and through the interface a missing one
 * appears as the OLE Automation zero date.
 */
using System;
using System.Collections.Generic;
using ECommunication.Mailboxes;

namespace ECommunicationSQLitePersistor
{
    /// <summary>
    /// Implementace <see cref="IMailboxMessageRecord"/> pro SQLite
    /// </summary>
    internal class MailboxMessageRecord : IMailboxMessageRecord
    {
        #region Constructors



        /// <summary>
        /// New message defaults: a fresh GUID, new and unread, created at local time now, no
        /// attachments, not deleted.
        /// </summary>
        public MailboxMessageRecord()
        { //Vytvoreni nove zpravy
            GUID = Guid.NewGuid();
            IsNew = true;
            IsRead = false;
            Created = DateTime.Now;
            HasAttachments = false;
            IsDeleted = false;
        }

        #endregion

        #region Public Properties


        internal Guid GUID { get; private set; }

        /// <summary>
        /// The GUID in "N" format, 32 hex digits without hyphens.
        /// </summary>
        public string UniqueID
        {
            get { return GUID.ToString("N"); }
        }

        public DateTime Created { get; private set; }

        public string Creator { get; set; }

        public string MessageID { get; set; }

        internal Guid GUID_Mailbox { get; private set; }

        public string MailboxID { get; set; }

        public string MailboxName { get; private set; }

        public string HICCode { get; set; }

        public string SubmissionID { get; set; }

        public DateTime? Delivered { get; set; }

        /// <summary>
        /// Round trip: a null Delivered reads as DateTime.FromOADate(0), and writing that value or
        /// default(DateTime) back stores null, so "not delivered" survives a get followed by a set.
        /// </summary>
        DateTime IMailboxMessageRecord.Delivered
        {
            get
            {
                return Delivered.HasValue ? Delivered.GetValueOrDefault() : DateTime.FromOADate(0);
            }

            set
            {
                Delivered = NullableDateFromOADate(value);
            }
        }

        public string Text { get; set; }

        public string Notice { get; set; }

        public bool HasAttachments { get; set; }

        public bool IsNew { get; set; }

        public bool IsRead { get; set; }

        public bool IsDeleted { get; set; }

        public byte[] RawBytes { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// mailbox.UniqueID must parse as a GUID, or the Guid constructor throws FormatException
        /// before any field is changed.
        /// </summary>
        public void SetMailbox(IMailboxRecord mailbox)
        {
            GUID_Mailbox = new Guid(mailbox.UniqueID);
            MailboxID = mailbox.MailboxID;
            HICCode = mailbox.HICCode;
            MailboxName = mailbox.Name;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Expects exactly 14 values, laid out as in the map from CreateMap; map gives each
        /// column's index in the array.
        /// </summary>
        internal virtual void Fill(IColumnsMap<Schema.MailboxMessageColumns> map, params object[] record)
        {
            if (record == null)
            {
                throw new ArgumentNullException("record");
            }

            if (record.Length != 14)
            {
                throw new ArgumentException("Inconsistent array length", "record");
            }

            // GUID columns are unboxed directly, so a null key throws instead of producing an
            // empty Guid.
            GUID = (Guid)record[map[Schema.MailboxMessageColumns.GUID]];
            Created = GetNullable<DateTime>(record[map[Schema.MailboxMessageColumns.Created]]) ?? DateTime.Now;
            GUID_Mailbox = (Guid)record[map[Schema.MailboxMessageColumns.GUID_Mailbox]];
            MessageID = GetString(record[map[Schema.MailboxMessageColumns.MessageID]]);
            Delivered = GetNullable<DateTime>(record[map[Schema.MailboxMessageColumns.Delivered]]);
            // IsNew is true when the column is null or holds any non-zero value; the other three
            // flags are true only for exactly 1.
            HasAttachments = (GetNullable<int>(record[map[Schema.MailboxMessageColumns.HasAttachments]]) ?? 0) == 1;
            IsNew = (GetNullable<int>(record[map[Schema.MailboxMessageColumns.IsNew]]) ?? 1) != 0;
            IsRead = (GetNullable<int>(record[map[Schema.MailboxMessageColumns.IsRead]]) ?? 0) == 1;
            IsDeleted = (GetNullable<int>(record[map[Schema.MailboxMessageColumns.IsDeleted]]) ?? 0) == 1;
            SubmissionID = GetString(record[map[Schema.MailboxMessageColumns.SubmissionID]]);
            Creator = GetString(record[map[Schema.MailboxMessageColumns.Creator]]);
            Text = GetString(record[map[Schema.MailboxMessageColumns.Text]]);
            Notice = GetString(record[map[Schema.MailboxMessageColumns.Notice]]);
            // Only DBNull is turned into null here; any other non-null value must be a byte array
            // or the cast throws.
            RawBytes = record[map[Schema.MailboxMessageColumns.Rawbytes]] == DBNull.Value ?
                                        (byte[])null : (byte[])record[map[Schema.MailboxMessageColumns.Rawbytes]];
        }

        #endregion

        #region Private Methods

        private static string GetString(object obj)
        {
            return obj == null || obj is DBNull ? null : obj.ToString();
        }

        private static T? GetNullable<T>(object obj)
            where T : struct
        {
            return (obj == null || obj is DBNull ? (T?)null : new T?((T)obj));
        }

        /// <summary>
        /// Both default(DateTime) and the OLE Automation zero date mean "no delivery time"; every
        /// other value is kept as given.
        /// </summary>
        private DateTime? NullableDateFromOADate(DateTime oaDate)
        {
            if (oaDate == default(DateTime) || oaDate == DateTime.FromOADate(0))
            {
                return null;
            }
            return oaDate;
        }

        #endregion

        /// <summary>
        /// Uses every MailboxMessageColumns name in declaration order, so the map has one entry per
        /// enum member, and that count must equal the 14 values Fill checks for.
        /// </summary>
        public static ColumnsMap<Schema.MailboxMessageColumns> CreateMap()
        {
            return new ColumnsMap<Schema.MailboxMessageColumns>(Enum.GetNames(typeof(Schema.MailboxMessageColumns)));
        }
    }
}
