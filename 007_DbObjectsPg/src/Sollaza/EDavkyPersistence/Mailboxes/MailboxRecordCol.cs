/*
 * Collection of MailboxRecordObj items, sorted by UniqueID by default and captioned through a
 * ToApp conversion.
 */
using Arkus.Collections;
using Arkus.Text;
using DbObjectsPg;

namespace Sollaza.EDavkyPersistence.Mailboxes
{
    internal class MailboxRecordCol : GUIDDbObjectCollection<MailboxRecordObj>
    {
        public MailboxRecordCol() : base() { this.DefaultSort = "UniqueID"; }

        public string CaptionText { get { return (string)(ToApp)"Mailboxes"; } }

    }
}
