/*
 * Maps one row of the Mailbox table, keyed by GUID, to properties held in the base indexer, plus a
 * subquery column that counts the messages pointing at the mailbox. Fill copies identity and
 * editable fields from another IMailboxRecord. LoadOrCreate looks a mailbox up by MailboxID and
 * HICCode through MailboxRecordCol. LoadGUID reduces that lookup to a GUID, which
 * MailboxMessageRecordObj.Save uses to link a message to its mailbox before saving.
 */
using System;
using System.Diagnostics;
using Arkus.Data;
using Filter = Zalnerix.Data.Filter;
using Operator = Zalnerix.Data.Operator;
using DbObjects;
using DbObjectsPg;
using ECommunication.Mailboxes;

namespace Sollaza.EDavkyPersistence.Mailboxes
{
    [Serializable]
    [DbTable("Mailbox")]
    [DebuggerDisplay("HicCode={HICCode}, MailboxID={MailboxID}, Name={Name}")]
    internal class MailboxRecordObj : GUIDDbObjectObj, IMailboxRecord
    {
        [DbColumn("(SELECT COUNT(*) FROM ecommunication.MailboxMessage WHERE MailboxMessage.GUID_Mailbox = Mailbox.GUID)")]
        public int CountOfMessages { get; private set; }

        [DbColumn(false)]
        [PropertyOrder(10)]
        public DateTime Created
        {
            // Not stored in the table; the first read fills in the current time, and later reads
            // return that same value.
            get 
            {
                if (!(this["Created"] is DateTime))
                    this["Created"] = DateTime.Now; 
                return (DateTime)this["Created"]; 
            }
        }

        [PropertyOrder(30)]
        public string Description { get { return this["Description"].ToString(); } set { this["Description"] = value; } }
        
        [PropertyOrder(40)]
        public string HICCode { get { return this["HICCode"].ToString(); } set { this["HICCode"] = value; } }

        [PropertyOrder(15)]
        public string MailboxID { get { return this["MailboxID"].ToString(); } set { this["MailboxID"] = value; } }

        [PropertyOrder(20)]
        public string Name { get { return this["Name"].ToString(); } set { this["Name"] = value; } }

        [DbColumn(false)]
        [GridBrowsable(GridBrowsable.Yes)]
        public string UniqueID { get { return (this.GUID is Guid) ? ((Guid)this.GUID).ToString() : string.Empty; } }

        public void Fill(IMailboxRecord record)
        {
            // new Guid throws when UniqueID is empty or not a Guid, so the source record must
            // already have one; Created is not copied.
            this.SetGUID(new Guid(record.UniqueID));
            this.MailboxID = record.MailboxID;
            this.Name = record.Name;
            this.Description = record.Description;
            this.HICCode = record.HICCode;
        }


        internal static Guid? LoadGUID(string mailboxID, string hicCode, ATransaction t)
        {
            MailboxRecordObj mailbox = LoadOrCreate(mailboxID, hicCode, t);
            // Yields the GUID only when ID holds an int; otherwise it returns null, which
            // MailboxMessageRecordObj.Save turns into an ArgumentException.
            return (mailbox.ID is int) ? (Guid?)(Guid)mailbox.GUID : null;

        }
        
        
        internal static MailboxRecordObj LoadOrCreate(string mailboxID, string hicCode, ATransaction t)
        {
            if(string.IsNullOrEmpty(mailboxID))
                throw new ArgumentNullException("MailboxID");
            if(string.IsNullOrEmpty(hicCode))
                throw new ArgumentNullException("HICCode");
            
            Filter filter = new Filter("MailboxID", Operator.je_rovne, mailboxID) & new Filter("HICCode", Operator.je_rovne, hicCode);
            // If no row matches, this unsaved object carrying the two keys is returned; nothing is
            // inserted here.
            MailboxRecordObj oMailbox = new MailboxRecordObj();
            oMailbox.MailboxID = mailboxID;
            oMailbox.HICCode =  hicCode;
            MailboxRecordCol col = new MailboxRecordCol();
            col.Load(filter, t);
            // Exactly one match replaces the unsaved object; two or more matching rows throw.
            if (col.Count == 1)
                oMailbox = col[0];
            else if(col.Count > 1)
                throw new IndexOutOfRangeException(string.Format("Too many records with MailboxID='{0}' and HICCode='{1}'", mailboxID, hicCode));
            return oMailbox;
        }
        
    }
}
