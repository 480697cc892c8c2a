/*
 * A serializable plain record of one mailbox with five string properties and no behaviour.
 * MailboxMessageRecordObj.SetMailbox copies ID, name and code from such a record onto a message.
 */
using System;

namespace ECommunication.Mailboxes
{
    /// <summary>
    /// Schranka pojistovny (zaznam persistoru schranek).
    /// </summary>
    [Serializable]
    public class MailboxRecordObj : IMailboxRecord
    {
        public string UniqueID { get; set; }
        public string MailboxID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string HICCode { get; set; }
    }
}
