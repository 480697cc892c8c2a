/*
 * Carries the parameters for fetching part of a list: reference item values, a direction and two
 * lengths.
 */
namespace ECommunication.BookOfSubmissions
{
    public class ListSelector
    {
        public object[] ReferenceItemValues { get; set; }
        public RecordsetDirection Direction { get; set; }
        public int RequestedLength { get; set; }
        public int ExtendToLength { get; set; }
    }
}
