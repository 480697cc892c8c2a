/*
 * Wraps a MnInfoListDto so it can be used as an IMmInfoList. Each item of the DTO's Items and
 * AdditionalItems lists is converted into a MailboxMessageInfoRecordAdaptor when the property is
 * read.
 */
using System.Linq;
using System.ServiceModel;

namespace ECommunicationSQLitePersistor.eDavky
{
    class MmInfoListAdaptor : ECommunication.Mailboxes.IMmInfoList
    {
        ECommunication.eDavky.Mailboxes.MnInfoListDto res;
        public MmInfoListAdaptor(ECommunication.eDavky.Mailboxes.MnInfoListDto res)
        {
            this.res = res;
        }

        public ECommunication.Mailboxes.IMailboxMessageInfoRecord[] AdditionalItems
        {
            get
            {
                // Each read builds a new array of new adaptors; a null source list yields null
                // rather than an empty array.
                return (res.AdditionalItems != null) ? res.AdditionalItems.Select(x => new MailboxMessageInfoRecordAdaptor(x)).ToArray() : null;
            }
        }

        public ECommunication.Mailboxes.IMailboxMessageInfoRecord[] Items
        {
            get
            {
                return (res.Items != null) ? res.Items.Select(x => new MailboxMessageInfoRecordAdaptor(x)).ToArray() : null;
            }
        }
    }
}
