using VALVIVEX.Tools.UI.Common;
using ECommunication.BookOfSubmissions;

namespace ECommunication.UI.BookOfSubmissions
{
    /// <summary>
    /// Binds the record shown in the submission detail (a copy filled from the persistor's record).
    /// </summary>
    class BookOfSubmissionsRecordCmp : BindableComponent<BookOfSubmissionsRecordObj>
    {
    }
}
