using System.Collections.Generic;

namespace ECommunicationSQLitePersistor
{
    /// <summary>
    /// Databáze persistorů s vyrovnávací pamětí přehledů (DatabaseManager).
    /// </summary>
    interface IDatabaseManager : IDatabase
    {
        IEnumerable<MessageInfo> MailboxMessageInfo_GetMsgsForSubmission(string submissionId);

        IEnumerable<MessageInfo> MessagesInfos_GetAll();

        int GetCurrentDbVersion();
    }
}
