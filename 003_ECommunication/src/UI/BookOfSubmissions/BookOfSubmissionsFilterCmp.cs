/*
 * Specializes BindableComponent for BookOfSubmissionsFilter, and its parameterless constructor
 * adds nothing beyond the base class.
 */
using VALVIVEX.Tools.UI.Common;
using ECommunication.BookOfSubmissions;

namespace ECommunication.UI.BookOfSubmissions
{
    class BookOfSubmissionsFilterCmp : BindableComponent<BookOfSubmissionsFilter>
    {
        public BookOfSubmissionsFilterCmp()
        {

        }
    }
}
