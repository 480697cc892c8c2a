/*
 * Supplies the IPersistor members from two sample persistors that are created with this object, so
 * each property returns the same instance for the object's whole lifetime.
 */
using VALVIVEX.Tools.Exceptions;
using ECommunication.BookOfSubmissions;
using ECommunication.BookOfSubmissions.Sample;
using ECommunication.Mailboxes;
using ECommunication.Mailboxes.Sample;

namespace ECommunication
{
    /// <summary>
    /// Implementation of IPersistor using sample implementations of BookOfSubmissions and Mailbox persistors.
    /// </summary>
    internal class SamplePersistor : IPersistor
    {
        SampleBookOfSubmissionsPersistor _bosPersistor = new SampleBookOfSubmissionsPersistor();
        SampleMailboxMessagePersistor _mPersistor = new SampleMailboxMessagePersistor();

        /// <summary>
        /// The connection string is ignored and nothing happens here, so the persistors behave the
        /// same whether or not Initialize is called.
        /// </summary>
        public void Initialize(string connectionString)
        {
        }

        public IBookOfSubmissionsPersistor BookOfSubmissionsPersistor
        {
            get { return _bosPersistor; }
        }

        public IMailboxMessagePersistor MailboxMessagePersistor
        {
            get { return _mPersistor; }
        }
    }
}
