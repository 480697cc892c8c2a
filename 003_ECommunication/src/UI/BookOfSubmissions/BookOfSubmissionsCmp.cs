/*
 * Specializes BindableComponent for BookOfSubmissionsEntry and adds a public entry collection
 * field, while the parameterless constructor does no setup of its own.
 */
using VALVIVEX.Tools.UI.Common;
using System.Windows.Forms;
using VALVIVEX.Tools;
using VALVIVEX.Tools.EntitySorting;
using VALVIVEX.Tools.PagesManager;
using VALVIVEX.Tools.Security;
using VALVIVEX.Tools.Sorting;
using VALVIVEX.Tools.UI;
using VALVIVEX.Tools.Validation;
using ECommunication.BookOfSubmissions;
using ECommunication.Template;
using ECommunication.Enumerations;

namespace ECommunication.UI.BookOfSubmissions
{
    class BookOfSubmissionsCmp : BindableComponent<BookOfSubmissionsEntry>
    {
        /// <summary>
        /// Has no initializer, so it holds null until code outside this class assigns a collection.
        /// </summary>
        public BookOfSubmissionsEntryCollection BookOfSubmissionsEntryCollection;
        
        public BookOfSubmissionsCmp()
        {
            
        }
    }
}
