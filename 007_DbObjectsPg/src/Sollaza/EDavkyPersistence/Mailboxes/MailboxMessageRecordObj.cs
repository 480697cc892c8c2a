using System;
using Arkus.Text;
using Arkus.Data;
using DbObjects;
using DbObjectsPg;
using ECommunication.Mailboxes;
using ECommunication.eDavky.Mailboxes;
using System.ComponentModel;

namespace Sollaza.EDavkyPersistence.Mailboxes
{
    /// <summary>
    /// Class representing database record of table 'MailboxMessage' JOIN 'Mailbox'
    /// </summary>
    [Serializable]
    [DbTable("MailboxMessage")]
    [DbJoin("ecommunication.Mailbox", "MailboxMessage.GUID_Mailbox=Mailbox.GUID", JoinType = DbJoinType.InnerJoin)]
    internal class MailboxMessageRecordObj : GUIDDbObjectObj, IMailboxMessageRecord
    {
        /// <summary>
        /// The date on which mailbox message was created
        /// </summary>
        [DbColumn("MailboxMessage.Created")]
        [PropertyOrder(20)]
        public DateTime Created { get { if (!(this["Created"] is DateTime)) this["Created"] = DateTime.Now; return (DateTime)this["Created"]; } private set { this["Created"] = value; } }

        /// <summary>
        /// The creator of this record in database (not for submission)
        /// </summary>
        [PropertyOrder(30)]
        public string Creator { get { return this["Creator"].ToString(); } set { this["Creator"] = value; } }

        /// <summary>
        /// The date when mailbox message was surely delivered to relevant receiver
        /// </summary>
        [PropertyOrder(090)]
        public DateTime? Delivered { get { return GetNullable<DateTime>(this["Delivered"]); } set { this["Delivered"] = value; } }

        /// <summary>
        /// The guid of reference to record in other table representing mailbox
        /// </summary>
        [PropertyOrder(10)]
        [GridBrowsable(GridBrowsable.Yes)]
        [Browsable(false)]
        public Guid? GUID_Mailbox { get { return GetNullable<Guid>(this["GUID_Mailbox"]); } set { this["GUID_Mailbox"] = value; } }

        /// <summary>
        /// Whether this message has some attachments
        /// </summary>
        [DefaultValue(false)]
        [PropertyOrder(120)]
        public bool HasAttachments { get { return (this["HasAttachments"] is bool) ? (bool)this["HasAttachments"] : false; } set { this["HasAttachments"] = value; } }

        /// <summary>
        /// Count of messages in the mailbox of this message, as MailboxRecordObj computes it; the mailbox filter
        /// without empty mailboxes asks for it
        /// </summary>
        [DbColumn("(SELECT COUNT(*) FROM ecommunication.MailboxMessage WHERE MailboxMessage.GUID_Mailbox = Mailbox.GUID)")]
        public int CountOfMessages { get; private set; }

        /// <summary>
        /// Health insurance company code of the mailbox to which a message is delivered
        /// </summary>
        [PropertyOrder(070)]
        [DbColumn("Mailbox.HICCode")]
        public string HICCode { get { return this["HICCode"].ToString(); } set { this["HICCode"] = value; } }

        /// <summary>
        /// Whether this message is deleted
        /// </summary>
        [DefaultValue(false)]
        [PropertyOrder(140)]
        public bool IsDeleted { get { return (this["IsDeleted"] is bool) ? (bool)this["IsDeleted"] : false; } set { this["IsDeleted"] = value; } }

        /// <summary>
        /// Whether this message is marked as new
        /// </summary>
        [DefaultValue(true)]
        [PropertyOrder(130)]
        public bool IsNew { get { return (this["IsNew"] is bool) ? (bool)this["IsNew"] : true; } set { this["IsNew"] = value; } }

        /// <summary>
        /// Whether this message is marked as read
        /// </summary>
        [DefaultValue(false)]
        [PropertyOrder(131)]
        public bool IsRead { get { return (this["IsRead"] is bool) ? (bool)this["IsRead"] : false; } set { this["IsRead"] = value; } }

        /// <summary>
        /// The ID given by client for relevant recipient (IC) - joined by GUID of 'Mailbox'
        /// </summary>
        [PropertyOrder(050)]
        [DbColumn("Mailbox.MailboxID")]
        public string MailboxID { get { return this["MailboxID"].ToString(); } set { this["MailboxID"] = value; } }

        /// <summary>
        /// The short name for clients usage in GUI - joined by GUID of 'Mailbox'
        /// </summary>
        [PropertyOrder(060)]
        [DbColumn("Mailbox.Name")]
        public string MailboxName { get { return this["MailboxName"].ToString(); } private set { this["MailboxName"] = value; } }

        /// <summary>
        /// Identifier of the message in client XML format (in specified style of submission)
        /// </summary>
        [PropertyOrder(040)]
        public int? MessageID { get { return GetNullable<int>(this["MessageID"]); } set { this["MessageID"] = value; } }

        /// <summary>
        /// The notice about new message or some update in GUI
        /// </summary>
        [GridBrowsable(GridBrowsable.Yes)]
        [PropertyOrder(110)]
        public string Notice { get { return this["Notice"].ToString(); } set { this["Notice"] = value; } }
		
		/// <summary>
        /// Binary representation of complete eDavky message including relevant extensions
        /// </summary>
        [Filterable(false)]
        [Browsable(false)]
        [GridBrowsable(GridBrowsable.No)]
        public Byte[] RawBytes { get { return this["RawBytes"] as byte[]; } set { if (!Arkus.Collections.ArrayComparer.ByteArraysAreEqual(this.RawBytes, value)) this["RawBytes"] = value; } }

        /// <summary>
        /// Whether this message is recognized as already submitted
        /// </summary>
        [PropertyOrder(080)]
        public string SubmissionID { get { return this["SubmissionID"].ToString(); } set { this["SubmissionID"] = value; } }

        /// <summary>
        /// The text for clients usage in GUI
        /// </summary>
        [GridBrowsable(GridBrowsable.Yes)]
        [PropertyOrder(100)]
        public string Text { get { return this["Text"].ToString(); } set { this["Text"] = value; } }

        /// <summary>
        /// Whether to transfer the property to XML for adapter. For future readers:
        /// This was done because it was wise for DbObject 'record-like' properties
        /// to be exactly the same (name and datatype) as the properties in 'IRecord' interface.
        /// </summary>
        [DbColumn(false)]
        DateTime IMailboxMessageRecord.Delivered { get { return this.Delivered ?? DateTime.FromOADate(0); } set { if (value == DateTime.MinValue || value == DateTime.FromOADate(0)) this.Delivered = null; else this.Delivered = value; } }

        /// <summary>
        /// Whether to transfer the property to XML for adapter. For future readers:
        /// This was done because it was wise for DbObject 'record-like' properties
        /// to be exactly the same (name and datatype) as the properties in 'IRecord' interface.
        /// </summary>
        [DbColumn(false)]
        string IMailboxMessageRecord.MessageID { get { return (this.MessageID != null) ? this.MessageID.ToString() : null; } set { if (string.IsNullOrEmpty(value) == true) this.MessageID = null; else this.MessageID = int.Parse(value); } }

        /// <summary>
        /// Whether to transfer the property to XML for adapter. For future readers:
        /// This was done because it was wise for DbObject 'record-like' properties
        /// to be exactly the same (name and datatype) as the properties in 'IRecord' interface.
        /// </summary>
        [DbColumn(false)]
        [GridBrowsable(GridBrowsable.Yes)]
        public string UniqueID { get { return (this.GUID is Guid) ? ((Guid)this.GUID).ToString() : string.Empty; } }





        /// <summary>
        /// Constructor
        /// </summary>
        public MailboxMessageRecordObj() : base()
        {
        }

        /// <summary>
        /// Method to fill all the properties of the new record from the old one
        /// </summary>
        /// <param name="record">The old record (usually loaded from database) to load properties from</param>
        public void Fill(IMailboxMessageRecord record)
        {

            // UniqueID must hold a parsable GUID; an empty string, as returned for a record
            // without a GUID, makes new Guid throw FormatException.
            this.SetGUID(new Guid(record.UniqueID));
            // Copying Created marks it as set, so its getter does not replace it with the current
            // time.
            this.Created = record.Created;
            this.Creator = record.Creator;
            ((IMailboxMessageRecord)this).MessageID = record.MessageID;
            // Only MailboxID and HICCode matter for linking; Save looks up GUID_Mailbox again from
            // these two and ignores any GUID copied here.
            this.MailboxID = record.MailboxID;
            this.MailboxName = record.MailboxName;
            this.HICCode = record.HICCode;
            this.SubmissionID = record.SubmissionID;
            ((IMailboxMessageRecord)this).Delivered = record.Delivered;
            this.Text = record.Text;
            this.Notice = record.Notice;
            this.HasAttachments = record.HasAttachments;
            this.IsNew = record.IsNew;
            this.IsRead = record.IsRead;
            this.IsDeleted = record.IsDeleted;
            // The RawBytes setter writes only when the bytes differ, so copying an equal array
            // leaves the stored value untouched.
            this.RawBytes = record.RawBytes;
        }

        /// <summary>
        /// Save the message in database
        /// </summary>
        /// <param name="t"></param>
        public override void Save(ATransaction t)
        {
            // A message is linked only when both MailboxID and HICCode are set; if either is
            // missing, GUID_Mailbox is cleared and the message is saved without a mailbox.
            if (!string.IsNullOrEmpty(this.MailboxID) && !string.IsNullOrEmpty(this.HICCode))
            {
                // LoadGUID returns null when no Mailbox row matches, because LoadOrCreate then
                // gives back an unsaved object with no ID; it throws if two or more rows match.
                this.GUID_Mailbox = MailboxRecordObj.LoadGUID(this.MailboxID, this.HICCode, t);
                if (this.GUID_Mailbox == null)
                    throw new ArgumentException(string.Format("Mailbox with ID='{0}' and HICCode='{1}' does't exist in DB", this.MailboxID, this.HICCode));
            }
            else
                this.GUID_Mailbox = null;
            // The base save runs only after GUID_Mailbox is resolved, so the stored foreign key
            // always matches the current MailboxID and HICCode.
            base.Save(t);
        }

        /// <summary>
        /// Sets the mailbox to which the message is inserted in
        /// </summary>
        /// <param name="mailbox"></param>
        public void SetMailbox(IMailboxRecord mailbox)
        {
            // mailbox.UniqueID must be a parsable GUID. Save will still recompute GUID_Mailbox
            // from MailboxID and HICCode, so those two must match this mailbox.
            this.GUID_Mailbox = new Guid(mailbox.UniqueID);
            this.MailboxID = mailbox.MailboxID;
            this.MailboxName = mailbox.Name;
            this.HICCode = mailbox.HICCode;
        }
    }
}
