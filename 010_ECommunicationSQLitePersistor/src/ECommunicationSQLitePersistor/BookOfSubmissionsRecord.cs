/*
 * Holds one full book-of-submissions record, either created fresh in memory or filled from a
 * 20-value database row through a column map. Nullable public properties keep missing dates and
 * sums as null. The explicit interface members turn those nulls into fixed values (OLE Automation
 * date zero for dates, -1 for the total sum) and turn the same values back into null on set.
 * SetServerResponse writes SentDate, SubmissionID, ServerResponse and State together. The record
 * also serves as its own info view: those interface members forward to the record's interface
 * getters, so both views show the same values.
 */
using System;
using ECommunication.BookOfSubmissions;

namespace ECommunicationSQLitePersistor
{
    /// <summary>
    /// Represents a book of submission record.
    /// </summary>
    internal class BookOfSubmissionsRecord : IBookOfSubmissionsRecord
    {
        #region Constructor

        /// <summary>
        /// A new record gets a fresh GUID, the local creation time, the default request type and state
        /// ReadyToSend. Fill overwrites all of these except the attachments when loading from storage.
        /// </summary>
        internal BookOfSubmissionsRecord()
        {
            // The GUID is the record's only identity. UniqueID exposes it in "N" format, which is
            // 32 hex digits without hyphens or braces.
            this.GUID = Guid.NewGuid();
            // This is local time from DateTime.Now, not UTC. Fill replaces it with the stored
            // value.
            this.Created = DateTime.Now;
            // The default of an enum is the member whose value is zero.
            this.RequestType = default(ECommunication.SubmissionTypeEnum);
            this.State = ECommunication.BookOfSubmissions.SubmissionStateEnum.ReadyToSend;

            // Fill never assigns Attachments, so this collection stays the same instance when the
            // record is filled from storage.
            this.Attachments = new BookOfSubmissionAttachments();
        }

        #endregion

        #region Internals

        /// <summary>
        /// Gets or sets internal unique ID.
        /// </summary>
        internal Guid GUID { get; private set; }

        #endregion

        #region IBookOfSubmissionsRecord implementation

        /// <see cref="IBookOfSubmissionsRecord.UniqueID"/>
        string IBookOfSubmissionsRecord.UniqueID
        {
            // The "N" format has no separators, so this string differs from Guid.ToString() with
            // no arguments.
            get { return this.GUID.ToString("N"); }
        }

        /// <see cref="IBookOfSubmissionsRecord.Created"/>
        public DateTime Created
        {
            // Only the constructor and Fill can set Created.
            get;
            private set;
        }

        /// <see cref="IBookOfSubmissionsRecord.Creator"/>
        public string Creator
        {
            get;
            set;
        }

        /// <see cref="IBookOfSubmissionsRecord.SubmissionID"/>
        public string SubmissionID
        {
            // Only SetServerResponse and Fill set this.
            get;
            private set;
        }

        /// <see cref="IBookOfSubmissionsRecord.InvoiceNumber"/>
        public string InvoiceNumber
        {
            get;
            set;
        }
        /// <see cref="IBookOfSubmissionsRecord.PeriodFrom"/>
        public DateTime? PeriodFrom
        {
            get;
            set;
        }

        /// <summary>
        /// A null PeriodFrom is read as FromOADate(0), which is midnight on 30 December 1899. The
        /// setter maps that value and DateTime.MinValue back to null, so the value survives a round
        /// trip through the interface.
        /// </summary>
        DateTime IBookOfSubmissionsRecord.PeriodFrom
        {
            get { return (this.PeriodFrom) ?? DateTime.FromOADate(0); }
            set { this.PeriodFrom = this.NullableDateFromOADate(value); }
        }


        /// <see cref="IBookOfSubmissionsRecord.PeriodTo"/>
        public DateTime? PeriodTo
        {
            get;
            set;
        }

        DateTime IBookOfSubmissionsRecord.PeriodTo
        {
            get { return (this.PeriodTo) ?? DateTime.FromOADate(0); }
            set { this.PeriodTo = this.NullableDateFromOADate(value); }
        }

        /// <summary>
        /// DateTime.MinValue becomes null, and so does 1899-12-30 00:00. Any other date, for
        /// example 1899-12-30 08:00, is returned unchanged, time of day included.
        /// </summary>
        private DateTime? NullableDateFromOADate(DateTime oaDate)
        {
            if (oaDate == default(DateTime) || oaDate == DateTime.FromOADate(0))
                return null;
            return oaDate;
        }

        /// <see cref="IBookOfSubmissionsRecord.TotalSum"/>
        public decimal? TotalSum
        {
            get;
            set;
        }

        /// <summary>
        /// A missing sum is read as -1. The setter stores every negative value as null, so -5 is
        /// stored as null and read back as -1, while 0 is kept as 0.
        /// </summary>
        decimal IBookOfSubmissionsRecord.TotalSum
        {
            get { return this.TotalSum ?? -1; }
            set { this.TotalSum = (value >= 0) ? value : (decimal?)null; }
        }

        /// <see cref="IBookOfSubmissionsRecord.HCPCode"/>
        public string HCPCode
        {
            get;
            set;
        }

        /// <see cref="IBookOfSubmissionsRecord.HICCode"/>
        public string HICCode
        {
            get;
            set;
        }

        /// <see cref="IBookOfSubmissionsRecord.RequestType"/>
        public ECommunication.SubmissionTypeEnum RequestType
        {
            get;
            set;
        }

        /// <see cref="IBookOfSubmissionsRecord.HCPPersonName"/>
        public string HCPPersonName
        {
            get;
            set;
        }

        /// <see cref="IBookOfSubmissionsRecord.SentDate"/>
        public DateTime? SentDate
        {
            get;
            private set;
        }

        /// <summary>
        /// This member is read-only through the interface. The date changes only through
        /// SetServerResponse or Fill.
        /// </summary>
        DateTime IBookOfSubmissionsRecord.SentDate
        {
            get { return (this.SentDate) ?? DateTime.FromOADate(0); }
        }

        /// <see cref="IBookOfSubmissionsRecord.State"/>
        public SubmissionStateEnum State
        {
            get;
            set;
        }

        /// <see cref="IBookOfSubmissionsRecord.KDavkaContent"/>
        public string KDavkaContent { get; set; }

        /// <see cref="IBookOfSubmissionsRecord.FDavkaContent"/>
        public string FDavkaContent { get; set; }

        /// <see cref="IBookOfSubmissionsRecord.ServerResponse"/>
        public byte[] ServerResponse { get; private set; }

        /// <see cref="IBookOfSubmissionsRecord.Protocol"/>
        public string Protocol { get; set; }

        /// <see cref="IBookOfSubmissionsRecord.Request"/>
        public string Request { get; set; }

        /// <see cref="IBookOfSubmissionsRecord.SetServerResponse"/>
        public void SetServerResponse(DateTime sentDate, string submissionID, byte[] serverResponse, ECommunication.BookOfSubmissions.SubmissionStateEnum state)
        {
            // All four fields are overwritten without checks. The response array reference is
            // stored, not copied.
            this.SentDate = sentDate;
            this.SubmissionID = submissionID;
            this.ServerResponse = serverResponse;
            this.State = state;
        }

        /// <see cref="IBookOfSubmissionsRecord.UserDescription"/>
        public string UserDescription { get; set; }

        #endregion

        #region Persistence methods

        /// <summary>
        /// The row must contain exactly 20 values. The map turns each column enum value into that
        /// column's position in the row.
        /// </summary>
        internal virtual void Fill(IColumnsMap<Schema.BookOfSubmissionsColumns> map, params object[] record)
        {
            if (record == null)
                throw new ArgumentNullException("record");
            // Both checks run before any field is assigned, so a null or wrongly sized row leaves
            // the record untouched.
            if (record.Length != 20)
                throw new ArgumentException("Inconsistent array length", "record");

            // GUID, Created, RequestType and State are cast directly, so a DBNull or wrongly typed
            // value in them throws. Fields assigned before the failing cast keep their new values.
            this.GUID = (Guid)record[map[Schema.BookOfSubmissionsColumns.GUID]];
            this.Created = (DateTime)record[map[Schema.BookOfSubmissionsColumns.Created]];
            this.SubmissionID = GetString(record[map[Schema.BookOfSubmissionsColumns.SubmissionID]]);
            this.InvoiceNumber = GetString(record[map[Schema.BookOfSubmissionsColumns.InvoiceNumber]]);
            this.HCPCode = GetString(record[map[Schema.BookOfSubmissionsColumns.HCPCode]]);
            this.HICCode = GetString(record[map[Schema.BookOfSubmissionsColumns.HICCode]]);
            this.RequestType = (ECommunication.SubmissionTypeEnum)record[map[Schema.BookOfSubmissionsColumns.RequestType]];
            // HCPPersonName is read from the UserName column.
            this.HCPPersonName = GetString(record[map[Schema.BookOfSubmissionsColumns.UserName]]);
            this.SentDate = GetNullable<DateTime>(record[map[Schema.BookOfSubmissionsColumns.SentDate]]);
            this.State = (SubmissionStateEnum)record[map[Schema.BookOfSubmissionsColumns.State]];
            this.KDavkaContent = GetString(record[map[Schema.BookOfSubmissionsColumns.KDavkaContent]]);
            this.FDavkaContent = GetString(record[map[Schema.BookOfSubmissionsColumns.FDavkaContent]]);
            int serverResponseIndex = map[Schema.BookOfSubmissionsColumns.ServerResponse];
            // The server response is read inline rather than through GetString, because GetString
            // would turn the byte array into text. A DBNull becomes null.
            this.ServerResponse = ((record[serverResponseIndex] == System.DBNull.Value) ? null : (byte[])(record[serverResponseIndex]));
            this.Protocol = GetString(record[map[Schema.BookOfSubmissionsColumns.Protocol]]);
            this.Request = GetString(record[map[Schema.BookOfSubmissionsColumns.Request]]);
            // A DBNull here leaves the period null, which the interface then shows as OA date
            // zero.
            this.PeriodFrom = GetNullable<DateTime>(record[map[Schema.BookOfSubmissionsColumns.PeriodFrom]]);
            this.PeriodTo = GetNullable<DateTime>(record[map[Schema.BookOfSubmissionsColumns.PeriodTo]]);
            this.TotalSum = GetNullable<decimal>(record[map[Schema.BookOfSubmissionsColumns.TotalSum]]);
            this.Creator = GetString(record[map[Schema.BookOfSubmissionsColumns.Creator]]);
            this.UserDescription = GetString(record[map[Schema.BookOfSubmissionsColumns.UserDescription]]);
        }

        /// <summary>
        /// Null and DBNull become null, and any other value is unboxed. For example, a boxed 12.5m
        /// gives 12.5, but a boxed double given for decimal throws InvalidCastException.
        /// </summary>
        private static T? GetNullable<T>(object obj) where T : struct
        {
            if (null == obj || obj is System.DBNull)
                return null;
            return (T?)obj;
        }

        /// <summary>
        /// Null and DBNull become null. Any other value is converted with ToString, so non-string
        /// values are stored as their text form.
        /// </summary>
        private static string GetString(object obj)
        {
            if (null == obj || obj is System.DBNull)
                return null;
            return obj.ToString();
        }

        /// <summary>
        /// The map lists every name of BookOfSubmissionsColumns in the order Enum.GetNames returns
        /// them, which is sorted by underlying value.
        /// </summary>
        public static ColumnsMap<Schema.BookOfSubmissionsColumns> CreateMap()
        {
            return new ColumnsMap<Schema.BookOfSubmissionsColumns>(Enum.GetNames(typeof(Schema.BookOfSubmissionsColumns)));
        }

        #endregion

        /// <summary>
        /// Only the constructor assigns this collection.
        /// </summary>
        public IBookOfSubmissionAttachments Attachments { get; private set; }

        #region IBookOfSubmissionsRecordInfo (IBookOfSubmissionsRecord ji rozšiřuje)

        /// <summary>
        /// These members forward to the explicit IBookOfSubmissionsRecord members, so the info view
        /// shows the same OA-zero dates and the same -1 sum.
        /// </summary>
        string IBookOfSubmissionsRecordInfo.UniqueID { get { return ((IBookOfSubmissionsRecord)this).UniqueID; } }
        DateTime IBookOfSubmissionsRecordInfo.PeriodFrom { get { return ((IBookOfSubmissionsRecord)this).PeriodFrom; } }
        DateTime IBookOfSubmissionsRecordInfo.PeriodTo { get { return ((IBookOfSubmissionsRecord)this).PeriodTo; } }
        decimal IBookOfSubmissionsRecordInfo.TotalSum { get { return ((IBookOfSubmissionsRecord)this).TotalSum; } }
        DateTime IBookOfSubmissionsRecordInfo.SentDate { get { return ((IBookOfSubmissionsRecord)this).SentDate; } }
        /// <summary>
        /// A full record always reports no messages through its info view.
        /// </summary>
        IBookOfSubmissionMessages IBookOfSubmissionsRecordInfo.Messages { get { return null; } }
        /// <summary>
        /// The count is read from the current attachments collection on every call, so it follows
        /// additions and removals.
        /// </summary>
        int IBookOfSubmissionsRecordInfo.AttachmentsCount { get { return this.Attachments.Count; } }

        #endregion

        /// <summary>
        /// Metoda třídí pole příloh podle Order ASC.
        /// </summary>
        internal void SortAttachmentsByOrder()
        {
            ((BookOfSubmissionAttachments) this.Attachments).SortByOrder();
        }
    }
}
