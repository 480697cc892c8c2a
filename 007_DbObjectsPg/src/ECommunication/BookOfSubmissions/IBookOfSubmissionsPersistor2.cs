/*
 * Extends the persistor with a status-and-selector query returning an IBosInfoList.
 */
namespace ECommunication.BookOfSubmissions
{
    public interface IBookOfSubmissionsPersistor2 : IBookOfSubmissionsPersistor
    {
        IBosInfoList LoadInfoRecords(BosListStatus status, ListSelector selector, object dbTransactionContext);
    }
}
