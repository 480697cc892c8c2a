/*
 * Carries a reduced view of one mailbox message: its key, message ID, delivery time, read flag and
 * submission ID. It is built from a full MailboxMessageRecord, from a MailboxMessageInfoRecord, or
 * from a 5-value row; DatabaseManager uses the two constructors.
 */
using System;
using ECommunication.BookOfSubmissions;

namespace ECommunicationSQLitePersistor
{
    internal class MessageInfo : IMessageInfo
    {
        /// <summary>
        /// Delivered is copied as a nullable value, so a missing delivery stays null here rather
        /// than becoming the OLE Automation zero date.
        /// </summary>
        public MessageInfo(MailboxMessageRecord rec)
        {
            Delivered = rec.Delivered;
            GUID = rec.GUID;
            IsRead = rec.IsRead;
            MessageID = rec.MessageID;
            SubmissionID = rec.SubmissionID;
        }

        public MessageInfo(MailboxMessageInfoRecord rec)
        {
            Delivered = rec.Delivered;
            GUID = rec.GUID;
            IsRead = rec.IsRead;
            MessageID = rec.MessageID;
            SubmissionID = rec.SubmissionID;
        }


        public Guid GUID { get; set; }

        public string MessageID { get; set; }

        public DateTime? Delivered { get; set; }

        public bool IsRead { get; set; }

        public string SubmissionID { get; set; }

        /// <summary>
        /// The row must have exactly 5 values, yet map still indexes by MailboxMessageColumns, so
        /// it must place GUID, MessageID, Delivered, IsRead and SubmissionID within those five
        /// positions. IsRead is true only for 1, and a null read flag means unread.
        /// </summary>
        public virtual void Fill(IColumnsMap<Schema.MailboxMessageColumns> map, params object[] record)
        {
            if (record == null)
            {
                throw new ArgumentNullException("record");
            }

            if (record.Length != 5)
            {
                throw new ArgumentException("Inconsistent array length", "record");
            }

            GUID = (Guid)record[map[Schema.MailboxMessageColumns.GUID]];
            MessageID = GetString(record[map[Schema.MailboxMessageColumns.MessageID]]);
            Delivered = GetNullable<DateTime>(record[map[Schema.MailboxMessageColumns.Delivered]]);
            IsRead = (GetNullable<int>(record[map[Schema.MailboxMessageColumns.IsRead]]) ?? 0) == 1;
            SubmissionID = GetString(record[map[Schema.MailboxMessageColumns.SubmissionID]]);
        }

        private static string GetString(object obj)
        {
            return obj == null || obj is DBNull ? null : obj.ToString();
        }

        /// <summary>
        /// As in the record classes, the boxed value must be exactly T, or the unboxing cast throws
        /// InvalidCastException.
        /// </summary>
        private static T? GetNullable<T>(object obj)
            where T : struct
        {
            return (obj == null || obj is DBNull ? (T?)null : new T?((T)obj));
        }
    }
}
