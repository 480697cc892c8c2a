/*
 * Window that hosts the submission viewer, closes when its close button is clicked, and re-raises
 * its header-change event with the form as sender.
 */
using System.Windows.Forms;

namespace ECommunication.UI.BookOfSubmissions
{
    /// <summary>
    /// Kniha podani v samostatnem okne.
    /// </summary>
    internal class BookOfSubmissionsFrm : FormBase
    {
        private readonly BookOfSubmissionsViewer bookOfSubmissionsViewer1 = new BookOfSubmissionsViewer();

        public BookOfSubmissionsFrm()
        {
            Text = Properties.Resources.BOOK_OF_SUBMISSIONS;
            Size = new System.Drawing.Size(900, 560);
            bookOfSubmissionsViewer1.Dock = DockStyle.Fill;
            bookOfSubmissionsViewer1.CloseButtonClick += (s, e) => Close();
            // The viewer's arguments are passed on, but the sender becomes this form.
            bookOfSubmissionsViewer1.SubmissionRequestHeaderChanged += (s, e) => { if (SubmissionRequestHeaderChanged != null) SubmissionRequestHeaderChanged(this, e); };
            Controls.Add(bookOfSubmissionsViewer1);
        }

        public event SubmissionRequestHeaderChangedEventHandler SubmissionRequestHeaderChanged;

        /// <summary>
        /// Passes through to the viewer; set it before the form loads so the initial load can use
        /// it.
        /// </summary>
        public string InitUniqueID
        {
            get { return bookOfSubmissionsViewer1.InitUniqueID; }
            set { bookOfSubmissionsViewer1.InitUniqueID = value; }
        }

        public PortalSettings Settings
        {
            get { return bookOfSubmissionsViewer1.Settings; }
            set { bookOfSubmissionsViewer1.Settings = value; }
        }
    }
}
