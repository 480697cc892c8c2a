using System;
using System.Runtime.InteropServices;
using ECommunication.BookOfSubmissions;
using ECommunication.Mailboxes;

namespace ECommunication
{
    /// <summary>
    /// Persistor knihy podani a zprav schranek, ktery hostitel instaluje do ApplicationSettings.
    /// </summary>
    [ComVisible(true)]
    [Guid("E2A64C18-3F7B-4D95-8C21-B0D6E4A9F357")]
    public interface IPersistor
    {
        void Initialize(string connectionString);
        IBookOfSubmissionsPersistor BookOfSubmissionsPersistor { get; }
        IMailboxMessagePersistor MailboxMessagePersistor { get; }
    }
}
