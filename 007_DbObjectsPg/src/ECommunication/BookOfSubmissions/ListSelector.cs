using ECommunication.BookOfSubmissions;
using System;
using System.Linq;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Describes one page of a sorted list: the key values of the reference row, the reading
    /// direction from it, the wanted length, and an optional larger length to fill from the other
    /// side.
    /// </summary>
    public class ListSelector
    {
        /// <summary>
        /// array of values of list items by which the result is limited. Evaluation of list items is done from low (index 0) to high (index order.Length - 1). The last evaluated item is excluded or included depending on Direction and ReferenceItemIncluded values
        /// </summary>
        public Object[] ReferenceItemValues { get; set; }
        public RecordsetDirection Direction { get; set; }
        /// <summary>
        /// wanted list length
        /// </summary>
        public int RequestedLength { get; set; }
        /// <summary>
        /// Zero disables extension. Otherwise it must be at least RequestedLength, or
        /// LoadMessageInfos rejects the selector.
        /// </summary>
        public int ExtendToLength { get; set; }
    }
}
