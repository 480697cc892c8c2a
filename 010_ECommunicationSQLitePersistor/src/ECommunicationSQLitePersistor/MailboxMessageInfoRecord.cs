/*
 * Holds the list-view data of one mailbox message and maps it between a database row and the
 * IMailboxMessageInfoRecord interface. A record is created new with defaults, copied from a full
 * MailboxMessageRecord, or filled from a 13-value row whose column positions come from the map
 * CreateMap builds. Fill turns null database values into fixed defaults. Through the interface, a
 * missing delivery time is exposed as the OLE Automation zero date.
 */
using System;
using ECommunication.Mailboxes;

namespace ECommunicationSQLitePersistor
{
    internal class MailboxMessageInfoRecord : IMailboxMessageInfoRecord
    {
        #region Constructors

        /// <summary>
        /// New message defaults: a fresh GUID, new and unread, created at local time now, no
        /// attachments, not deleted.
        /// </summary>
        public MailboxMessageInfoRecord()
        { //Vytvoreni nove zpravy
            GUID = Guid.NewGuid();
            IsNew = true;
            IsRead = false;
            Created = DateTime.Now;
            HasAttachments = false;
            IsDeleted = false;
        }

        /// <summary>
        /// Copies every field of the full record except RawBytes, so this object holds only the
        /// columns the info view needs.
        /// </summary>
        public MailboxMessageInfoRecord(MailboxMessageRecord rec)
        {
            GUID = rec.GUID;
            Created = rec.Created;
            Creator = rec.Creator;
            MessageID = rec.MessageID;
            GUID_Mailbox = rec.GUID_Mailbox;
            MailboxID = rec.MailboxID;
            MailboxName = rec.MailboxName;
            HICCode = rec.HICCode;
            SubmissionID = rec.SubmissionID;
            Delivered = rec.Delivered;
            Text = rec.Text;
            Notice = rec.Notice;
            HasAttachments = rec.HasAttachments;
            IsNew = rec.IsNew;
            IsRead = rec.IsRead;
            IsDeleted = rec.IsDeleted;
        }

        #endregion

        #region Public Properties


        /// <summary>
        /// Primary key; the interface's UniqueID shows it in "N" format, 32 hex digits without
        /// hyphens.
        /// </summary>
        internal Guid GUID { get; private set; }

        string IMailboxMessageInfoRecord.UniqueID
        {
            get { return GUID.ToString("N"); }
        }

        public DateTime Created { get; private set; }

        public string Creator { get; private set; }

        public string MessageID { get; private set; }

        /// <summary>
        /// Key of the owning mailbox; SetMailbox parses it from the mailbox's UniqueID string.
        /// </summary>
        internal Guid GUID_Mailbox { get; private set; }

        public string MailboxID { get; private set; }

        public string MailboxName { get; private set; }

        public string HICCode { get; private set; }

        public string SubmissionID { get; private set; }

        /// <summary>
        /// Null means no delivery time is stored; only the explicit interface property below
        /// replaces null with a placeholder date.
        /// </summary>
        public DateTime? Delivered { get; private set; }

        DateTime IMailboxMessageInfoRecord.Delivered
        {
            get
            {
                // Interface callers never see null: a missing delivery time becomes
                // DateTime.FromOADate(0), which is how "not delivered" appears on this interface.
                return Delivered.HasValue ? Delivered.GetValueOrDefault() : DateTime.FromOADate(0);
            }
        }

        public string Text { get; private set; }

        public string Notice { get; private set; }

        public bool HasAttachments { get; private set; }

        /// <summary>
        /// Unlike the other fields, these three flags have public setters, so a caller can change
        /// them on a loaded record.
        /// </summary>
        public bool IsNew { get; set; }

        public bool IsRead { get; set; }

        public bool IsDeleted { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies the mailbox's key and descriptive fields. mailbox.UniqueID must be a GUID string,
        /// such as the "N" form MailboxRecord produces, or the Guid constructor throws
        /// FormatException.
        /// </summary>
        public void SetMailbox(IMailboxRecord mailbox)
        {
            GUID_Mailbox = new Guid(mailbox.UniqueID);
            MailboxID = mailbox.MailboxID;
            MailboxName = mailbox.Name;
            HICCode = mailbox.HICCode;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Fills the record from one database row. The array must hold exactly 13 values, and map
        /// turns each column into its index in that array, so the row must be read with the same
        /// column layout as the map.
        /// </summary>
        internal virtual void Fill(IColumnsMap<Schema.MailboxMessageColumns> map, params object[] record)
        {
            if (record == null)
            {
                throw new ArgumentNullException("record");
            }

            if (record.Length != 13)
            {
                throw new ArgumentException("Inconsistent array length", "record");
            }

            // GUID and GUID_Mailbox are unboxed directly, so a null or DBNull in either column
            // throws instead of giving an empty Guid.
            GUID = (Guid)record[map[Schema.MailboxMessageColumns.GUID]];
            // A missing creation time falls back to local time now, matching the default
            // constructor.
            Created = GetNullable<DateTime>(record[map[Schema.MailboxMessageColumns.Created]]) ?? DateTime.Now;
            Creator = GetString(record[map[Schema.MailboxMessageColumns.Creator]]);
            MessageID = GetString(record[map[Schema.MailboxMessageColumns.MessageID]]);
            GUID_Mailbox = (Guid)record[map[Schema.MailboxMessageColumns.GUID_Mailbox]];
            SubmissionID = GetString(record[map[Schema.MailboxMessageColumns.SubmissionID]]);
            Delivered = GetNullable<DateTime>(record[map[Schema.MailboxMessageColumns.Delivered]]);
            Text = GetString(record[map[Schema.MailboxMessageColumns.Text]]);
            Notice = GetString(record[map[Schema.MailboxMessageColumns.Notice]]);
            // Integer flags: HasAttachments, IsRead and IsDeleted are true only for exactly 1, so
            // a stored 2 reads as false. IsNew is true for any non-zero value and also when the
            // column is null.
            HasAttachments = (GetNullable<int>(record[map[Schema.MailboxMessageColumns.HasAttachments]]) ?? 0) == 1;
            IsNew = (GetNullable<int>(record[map[Schema.MailboxMessageColumns.IsNew]]) ?? 1) != 0;
            IsRead = (GetNullable<int>(record[map[Schema.MailboxMessageColumns.IsRead]]) ?? 0) == 1;
            IsDeleted = (GetNullable<int>(record[map[Schema.MailboxMessageColumns.IsDeleted]]) ?? 0) == 1;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Both null and DBNull become a null string; any other value is turned into its ToString
        /// text.
        /// </summary>
        private static string GetString(object obj)
        {
            return obj == null || obj is DBNull ? null : obj.ToString();
        }

        /// <summary>
        /// Unboxes with (T)obj, so the boxed value must be exactly T; for example, a boxed long
        /// read as int throws InvalidCastException.
        /// </summary>
        private static T? GetNullable<T>(object obj)
            where T : struct
        {
            return (obj == null || obj is DBNull ? (T?)null : new T?((T)obj));
        }
        #endregion

        /// <summary>
        /// The 13 names listed here, in this order, are the columns Fill reads. Rawbytes is not
        /// among them, which keeps the row at the 13 values Fill checks for.
        /// </summary>
        public static ColumnsMap<Schema.MailboxMessageColumns> CreateMap()
        {
            return new ColumnsMap<Schema.MailboxMessageColumns>(new string[]
            {
                    Schema.MailboxMessageColumns.GUID.ToString(),
                    Schema.MailboxMessageColumns.Created.ToString(),
                    Schema.MailboxMessageColumns.GUID_Mailbox.ToString(),
                    Schema.MailboxMessageColumns.MessageID.ToString(),
                    Schema.MailboxMessageColumns.Delivered.ToString(),
                    Schema.MailboxMessageColumns.HasAttachments.ToString(),
                    Schema.MailboxMessageColumns.IsNew.ToString(),
                    Schema.MailboxMessageColumns.IsRead.ToString(),
                    Schema.MailboxMessageColumns.IsDeleted.ToString(),
                    Schema.MailboxMessageColumns.SubmissionID.ToString(),
                    Schema.MailboxMessageColumns.Creator.ToString(),
                    Schema.MailboxMessageColumns.Text.ToString(),
                    Schema.MailboxMessageColumns.Notice.ToString()
            });
        }
    }
}
