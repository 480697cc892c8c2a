/*
 * Attachment of a book-of-submissions entry, filled from one database row. Fill takes the row as
 * an object array and finds each column through a map: either the full map from CreateMap or the
 * three-column one from CreateMapForCount. The row length tells Fill which kind of row it got. A
 * new instance gets a fresh GUID, which Fill replaces with the stored key.
 */
using System;
using ECommunication.BookOfSubmissions;

namespace ECommunicationSQLitePersistor
{
    /// <summary>
    /// Příloha záznamu knihy podání, řádek tabulky BookOfSubmissionAttachment (Order = sloupec MyOrder).
    /// </summary>
    internal class BookOfSubmissionAttachmentRecord : IBookOfSubmissionAttachment
    {
        public BookOfSubmissionAttachmentRecord()
        {
            // Gives an attachment made in code its own key before it is stored.
            GUID = Guid.NewGuid();
        }

        internal Guid GUID { get; private set; }

        /// <summary>
        /// Key of the book-of-submissions entry the attachment belongs to.
        /// </summary>
        internal Guid GUID_BookOfSubmissions { get; set; }

        public int Order { get; set; }

        public string Name { get; set; }

        public byte[] Content { get; set; }

        public bool HasAlreadyBeenSent { get; set; }

        /// <summary>
        /// Each value is taken at the position the map gives for its column, so record must list
        /// values in the map's column order. The first three values are cast directly: a DBNull or
        /// a value of another type there throws InvalidCastException, and null throws
        /// NullReferenceException on unboxing.
        /// </summary>
        internal virtual void Fill(IColumnsMap<Schema.BookOfSubmissionAttachmentColumns> map, params object[] record)
        {
            if (record == null)
                throw new ArgumentNullException("record");

            GUID = (Guid)record[map[Schema.BookOfSubmissionAttachmentColumns.GUID]];
            GUID_BookOfSubmissions = (Guid)record[map[Schema.BookOfSubmissionAttachmentColumns.GUID_BookOfSubmissions]];
            Order = (int)record[map[Schema.BookOfSubmissionAttachmentColumns.MyOrder]];
            // mapa pro počet příloh nečte obsah
            if (record.Length > 3)
            {
                // Name and Content use as, so DBNull or any non-matching value leaves them null
                // instead of throwing.
                Name = record[map[Schema.BookOfSubmissionAttachmentColumns.Name]] as string;
                Content = record[map[Schema.BookOfSubmissionAttachmentColumns.Content]] as byte[];
                // Stored as an integer. Only 1 reads as true, so 0, 2 or -1 all read as false, and
                // a DBNull or null value throws.
                HasAlreadyBeenSent = (int)record[map[Schema.BookOfSubmissionAttachmentColumns.HasAlreadyBeenSent]] == 1;
            }
        }

        public static ColumnsMap<Schema.BookOfSubmissionAttachmentColumns> CreateMap()
        {
            // Map over every column name of the enum, in the order Enum.GetNames returns them,
            // which is by underlying value.
            return new ColumnsMap<Schema.BookOfSubmissionAttachmentColumns>(Enum.GetNames(typeof(Schema.BookOfSubmissionAttachmentColumns)));
        }

        public static ColumnsMap<Schema.BookOfSubmissionAttachmentColumns> CreateMapForCount()
        {
            // Maps only the key, parent key and order. Rows read with it have three values, so
            // Fill skips Name, Content and the sent flag and leaves attachment bytes unread when
            // only counting.
            return new ColumnsMap<Schema.BookOfSubmissionAttachmentColumns>(new[] {
                Schema.BookOfSubmissionAttachmentColumns.GUID.ToString(),
                Schema.BookOfSubmissionAttachmentColumns.GUID_BookOfSubmissions.ToString(),
                Schema.BookOfSubmissionAttachmentColumns.MyOrder.ToString() });
        }
    }
}
