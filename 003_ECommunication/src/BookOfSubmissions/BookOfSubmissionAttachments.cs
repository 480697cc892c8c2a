/*
 * Keeps attachments sorted by Order as they arrive: each one is inserted after the last item with
 * an equal or lower Order, so ties keep insertion order. The raw-data overload numbers an
 * attachment after the last item when no order is given, and GetUnsent builds a fresh collection
 * of the unsent ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Prilohy podani v poradi Order; priloha bez poradi dostane nasledujici cislo.
    /// </summary>
    [Serializable]
    public class BookOfSubmissionAttachments : IBookOfSubmissionAttachments
    {
        private readonly List<IBookOfSubmissionAttachment> _items = new List<IBookOfSubmissionAttachment>();

        public int Count
        {
            get { return _items.Count; }
        }

        public IBookOfSubmissionAttachment this[int index]
        {
            get { return _items[index]; }
        }

        public void AddAttachment(string zipFileName, byte[] zipContent, bool hasAlreadyBeenSent, int? order)
        {
            // The last item holds the highest Order, so next is that plus one, e.g. last Order 3
            // gives 4; an empty list starts at 1.
            int next = _items.Count == 0 ? 1 : _items[_items.Count - 1].Order + 1;
            AddAttachment(new BookOfSubmissionAttachment(order ?? next, zipFileName, zipContent, hasAlreadyBeenSent));
        }

        /// <summary>
        /// Seřadí přílohy podle Order (stejné Order ponechá v pořadí přidání).
        /// </summary>
        public void SortByOrder()
        {
            // OrderBy is a stable sort, which keeps equal Orders in their current sequence.
            var sorted = _items.OrderBy(a => a.Order).ToList();
            _items.Clear();
            _items.AddRange(sorted);
        }

        /// <summary>
        /// Jeste neodeslane prilohy (v poradi Order); null pro null.
        /// </summary>
        public static BookOfSubmissionAttachments GetUnsent(IBookOfSubmissionAttachments attachments)
        {
            if (attachments == null)
                return null;
            BookOfSubmissionAttachments result = new BookOfSubmissionAttachments();
            for (int i = 0; i < attachments.Count; i++)
                if (!attachments[i].HasAlreadyBeenSent)
                    result.AddAttachment(attachments[i]);
            return result;
        }

        public static bool ExistsNotSentAttachment(IBookOfSubmissionAttachments attachments)
        {
            return attachments != null && GetUnsent(attachments).Count > 0;
        }

        public void AddAttachment(IBookOfSubmissionAttachment attachment)
        {
            if (attachment == null)
                throw new ArgumentNullException("attachment");
            // FindLastIndex returns -1 when every Order is higher, putting the item first; e.g.
            // Orders 1, 3, 3 plus a new 3 inserts at index 3.
            int i = _items.FindLastIndex(a => a.Order <= attachment.Order);
            _items.Insert(i + 1, attachment);
        }
    }
}
