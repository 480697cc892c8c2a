/*
 * Holds a lightweight summary of one book-of-submissions row, filled from a 15-value row whose
 * column positions come from the map that CreateMap builds. Every row-backed property has a
 * private setter and is assigned only in Fill. Messages and AttachmentsCount are not touched by
 * Fill and are left for the caller to assign. As in the full record, a null date appears through
 * the interface as OA date zero and a missing total sum as -1, but here those interface members
 * are read-only.
 */
using System;
using ECommunication.BookOfSubmissions;

namespace ECommunicationSQLitePersistor
{
    /// <summary>
    /// Unlike the full record, this class holds no batch contents, protocol, request or server
    /// response. No constructor sets its fields, so an instance carries row data only after Fill.
    /// </summary>
    internal class BookOfSubmissionsRecordInfo : IBookOfSubmissionsRecordInfo
    {   
        #region Internal Properties

        /// <summary>
        /// Gets or sets internal unique ID.
        /// </summary>
        internal Guid GUID
        {
            get;
            private set;
        }
        #endregion


        #region IBookOfSubmissionsRecordInfo implementation

        /// <see cref="IBookOfSubmissionsRecordInfo.UniqueID"/>
        string IBookOfSubmissionsRecordInfo.UniqueID
        {
            // The GUID is formatted as 32 hex digits with no separators, the same format the full
            // record uses.
            get { return this.GUID.ToString("N"); }
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.Created"/>
        public DateTime Created
        {
            get;
            private set;
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.Creator"/>
        public string Creator
        {
            get;
            private set;
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.SubmissionID"/>
        public string SubmissionID
        {
            get;
            private set;
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.InvoiceNumber"/>
        public string InvoiceNumber
        {
            get;
            private set;
        }
        /// <see cref="IBookOfSubmissionsRecordInfo.PeriodFrom"/>
        public DateTime? PeriodFrom
        {
            get;
            private set;
        }

        /// <summary>
        /// A missing period start is reported as OA date zero, which is midnight on 30 December
        /// 1899.
        /// </summary>
        DateTime IBookOfSubmissionsRecordInfo.PeriodFrom
        {
            get { return (this.PeriodFrom) ?? DateTime.FromOADate(0); }
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.PeriodTo"/>
        public DateTime? PeriodTo
        {
            get;
            private set;
        }

        DateTime IBookOfSubmissionsRecordInfo.PeriodTo
        {
            get { return (this.PeriodTo) ?? DateTime.FromOADate(0); }
        }

        private DateTime? NullableDateFromOADate(DateTime oaDate)
        {
            if (oaDate == default(DateTime) || oaDate == DateTime.FromOADate(0))
                return null;
            return oaDate;
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.TotalSum"/>
        public decimal? TotalSum
        {
            get;
            private set;
        }

        /// <summary>
        /// A missing sum is reported as -1, so callers cannot tell a missing sum from a stored sum
        /// of -1.
        /// </summary>
        decimal IBookOfSubmissionsRecordInfo.TotalSum
        {
            get { return this.TotalSum ?? -1; }
        }
        
        /// <see cref="IBookOfSubmissionsRecordInfo.HCPCode"/>
        public string HCPCode
        {
            get;
            private set;
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.HICCode"/>
        public string HICCode
        {
            get;
            private set;
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.RequestType"/>
        public ECommunication.SubmissionTypeEnum RequestType
        {
            get;
            private set;
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.HCPPersonName"/>
        public string HCPPersonName
        {
            get;
            private set;
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.SentDate"/>
        public DateTime? SentDate
        {
            get;
            private set;
        }

        DateTime IBookOfSubmissionsRecordInfo.SentDate
        {
            get { return (this.SentDate) ?? DateTime.FromOADate(0); }
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.State"/>
        public SubmissionStateEnum State
        {
            get;
            private set;
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.Messages"/>
        public IBookOfSubmissionMessages Messages
        {
            // Fill does not set Messages, so it stays null until code in the same assembly assigns
            // it.
            get;
            internal set;
        }

        /// <see cref="IBookOfSubmissionsRecordInfo.UserDescription"/>
        public string UserDescription
        {
            get;
            private set;
        }

        #endregion

        #region Persistence methods

        /// <summary>
        /// The row must contain exactly 15 values, laid out as in the map from CreateMap.
        /// </summary>
        internal virtual void Fill(IColumnsMap<Schema.BookOfSubmissionsColumns> map, params object[] record)
        {
            if (record == null)
                throw new ArgumentNullException("record");
            // A null row throws ArgumentNullException and a row of any other length throws
            // ArgumentException, both before any field changes.
            if (record.Length != 15)
                throw new ArgumentException("Inconsistent array length", "record");

            // The four directly cast columns (GUID, Created, RequestType, State) throw on DBNull
            // or a wrong type. Any fields already assigned keep their new values.
            this.GUID = (Guid)record[map[Schema.BookOfSubmissionsColumns.GUID]];
            this.Created = (DateTime)record[map[Schema.BookOfSubmissionsColumns.Created]];
            this.SubmissionID = GetString(record[map[Schema.BookOfSubmissionsColumns.SubmissionID]]);
            this.InvoiceNumber = GetString(record[map[Schema.BookOfSubmissionsColumns.InvoiceNumber]]);
            this.HCPCode = GetString(record[map[Schema.BookOfSubmissionsColumns.HCPCode]]);
            this.HICCode = GetString(record[map[Schema.BookOfSubmissionsColumns.HICCode]]);
            this.RequestType = (ECommunication.SubmissionTypeEnum)record[map[Schema.BookOfSubmissionsColumns.RequestType]];
            // The person name comes from the UserName column.
            this.HCPPersonName = GetString(record[map[Schema.BookOfSubmissionsColumns.UserName]]);
            this.SentDate = GetNullable<DateTime>(record[map[Schema.BookOfSubmissionsColumns.SentDate]]);
            this.State = (SubmissionStateEnum)record[map[Schema.BookOfSubmissionsColumns.State]];
            this.PeriodFrom = GetNullable<DateTime>(record[map[Schema.BookOfSubmissionsColumns.PeriodFrom]]);
            this.PeriodTo = GetNullable<DateTime>(record[map[Schema.BookOfSubmissionsColumns.PeriodTo]]);
            // A DBNull sum is stored as null, which the interface then reports as -1.
            this.TotalSum = GetNullable<decimal>(record[map[Schema.BookOfSubmissionsColumns.TotalSum]]);
            this.Creator = GetString(record[map[Schema.BookOfSubmissionsColumns.Creator]]);
            this.UserDescription = GetString(record[map[Schema.BookOfSubmissionsColumns.UserDescription]]);
        }

        /// <summary>
        /// Null and DBNull give null. Any other value is unboxed to T, and a boxed value of a
        /// different type throws InvalidCastException.
        /// </summary>
        private static T? GetNullable<T>(object obj) where T : struct
        {
            if (null == obj || obj is System.DBNull)
                return null;
            return (T?)obj;
        }

        /// <summary>
        /// Null and DBNull give null. Anything else becomes its ToString text.
        /// </summary>
        private static string GetString(object obj)
        {
            if (null == obj || obj is System.DBNull)
                return null;
            return obj.ToString();
        }

        /// <summary>
        /// The map lists 15 column names, the same count Fill checks, so adding a name here also
        /// means changing that check.
        /// </summary>
        public static ColumnsMap<Schema.BookOfSubmissionsColumns> CreateMap()
        {
            // This list leaves out the file and request contents, the protocol and the server
            // response, which the full record reads.
            return new ColumnsMap<Schema.BookOfSubmissionsColumns>(new[] 
		    { Schema.BookOfSubmissionsColumns.GUID.ToString(), 
		    Schema.BookOfSubmissionsColumns.Created.ToString(),
		    Schema.BookOfSubmissionsColumns.SubmissionID.ToString(),
			Schema.BookOfSubmissionsColumns.InvoiceNumber.ToString(),
			Schema.BookOfSubmissionsColumns.HCPCode.ToString(), 
			Schema.BookOfSubmissionsColumns.HICCode.ToString(), 
			Schema.BookOfSubmissionsColumns.RequestType.ToString(), 
			Schema.BookOfSubmissionsColumns.UserName.ToString(), 
			Schema.BookOfSubmissionsColumns.SentDate.ToString(), 
			Schema.BookOfSubmissionsColumns.State.ToString(),
			Schema.BookOfSubmissionsColumns.PeriodFrom.ToString(), 
			Schema.BookOfSubmissionsColumns.PeriodTo.ToString(), 
			Schema.BookOfSubmissionsColumns.TotalSum.ToString(), 
			Schema.BookOfSubmissionsColumns.Creator.ToString(), 
			Schema.BookOfSubmissionsColumns.UserDescription.ToString() });
        }

        #endregion

        #region IBookOfSubmissionsRecordInfo Members

        /// <summary>
        /// Gets or sets number of attachments that belongs to this BoS record.
        /// </summary>
        public int AttachmentsCount
        {
            // Fill does not set this count, so it stays 0 unless the caller assigns it.
            get;
            set;
        }

        #endregion
    }
}
