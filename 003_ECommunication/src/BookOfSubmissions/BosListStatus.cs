/*
 * Two holders that pair a list filter with its sort order; they differ only in which filter
 * interface they expose.
 */
namespace ECommunication.BookOfSubmissions
{
    public class BosListStatus
    {
        public IBookOfSubmissionsFilter Filter { get; set; }
        public ListSortDescriptor[] Order { get; set; }
    }

    public class BosListStatus2
    {
        public IBookOfSubmissionsFilter2 Filter { get; set; }
        public ListSortDescriptor[] Order { get; set; }
    }
}
