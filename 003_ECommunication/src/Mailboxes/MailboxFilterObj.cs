using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class MailboxFilterObj : IMailboxFilter
    {
        public string MailboxID { get; set; }
        public string HICCode { get; set; }
        public bool IncludeEmptyMailboxes { get; set; }
    }
}
