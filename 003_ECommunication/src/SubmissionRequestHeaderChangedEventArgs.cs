/*
 * Carries the submission request whose header changed, exposed as its interface, plus a book
 * record that handlers can set.
 */
using System;
using ECommunication.BookOfSubmissions;

namespace ECommunication
{
    public class SubmissionRequestHeaderChangedEventArgs : EventArgs, ISubmissionRequestHeaderChangedEventArgs {
        SubmissionRequest _request;
        internal SubmissionRequestHeaderChangedEventArgs(SubmissionRequest request) {
            if (request == null) throw new ArgumentNullException("request");
            _request = request;
        }
        #region ISubmissionRequestHeaderChangedEventArgs Members

        public ISubmissionRequest Request {
            get { return _request; }
        }

        /// <summary>
        /// Starts null, because the constructor does not set it.
        /// </summary>
        public IBookOfSubmissionsRecord BookOfSubmissionRecord {
            get;
            set;
        }

        #endregion
    }
}
