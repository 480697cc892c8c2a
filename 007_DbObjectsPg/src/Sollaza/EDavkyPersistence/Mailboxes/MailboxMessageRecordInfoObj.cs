using System;
using Arkus.Text;
using Arkus.Data;
using DbObjects;
using DbObjectsPg;
using ECommunication.Mailboxes;
using System.ComponentModel;
using ECommunication.eDavky.Mailboxes;

namespace Sollaza.EDavkyPersistence.Mailboxes
{
    /// <summary>
    /// Class representing database record of table 'MailboxMessage' JOIN 'Mailbox'
    /// </summary>
    [Serializable]
    [DbTable("MailboxMessage")]
    [DbJoin("ecommunication.Mailbox", "MailboxMessage.GUID_Mailbox=Mailbox.GUID", JoinType = DbJoinType.InnerJoin)]
    internal class MailboxMessageRecordInfoObj : GUIDDbObjectObj, IMailboxMessageInfoRecord
    {
        /// <summary>
        /// The date on which mailbox message was created
        /// </summary>
        [DbColumn("MailboxMessage.Created")]
        [PropertyOrder(20)]
        public DateTime Created { get { return (DateTime)this["Created"]; } }

        /// <summary>
        /// The creator of this record in database (not for submission)
        /// </summary>
        [PropertyOrder(30)]
        public string Creator { get { return this["Creator"].ToString(); } }

        /// <summary>
        /// The date when mailbox message was surely delivered to relevant receiver
        /// </summary>
        [PropertyOrder(090)]
        public DateTime? Delivered { get { return GetNullable<DateTime>(this["Delivered"]); } }

        /// <summary>
        /// The guid of reference to record in other table representing mailbox
        /// </summary>
        [PropertyOrder(10)]
        [GridBrowsable(GridBrowsable.Yes)]
        [Browsable(false)]
        public Guid? GUID_Mailbox { get { return GetNullable<Guid>(this["GUID_Mailbox"]); }
            // Private setter, so the mailbox link of a read-only info record can only be set from
            // inside this class; the view never re-links a message.
            private set { this["GUID_Mailbox"] = value; }
        }

        /// <summary>
        /// Whether this message has some attachments
        /// </summary>
        [DefaultValue(false)]
        [PropertyOrder(120)]
        public bool HasAttachments { get { return (this["HasAttachments"] is bool) ? (bool)this["HasAttachments"] : false; } }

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
        public string HICCode { get { return this["HICCode"].ToString(); } }

        /// <summary>
        /// Whether this message is deleted
        /// </summary>
        [DefaultValue(false)]
        [PropertyOrder(140)]
        public bool IsDeleted { get { return (this["IsDeleted"] is bool) ? (bool)this["IsDeleted"] : false; }
            // Only the status flags (IsDeleted, IsNew, IsRead) are writable on this info view;
            // every other column is read-only here.
            set { this["IsDeleted"] = value; }
        }

        /// <summary>
        /// Whether this message is marked as new
        /// </summary>
        [DefaultValue(true)]
        [PropertyOrder(130)]
        public bool IsNew { get { return (this["IsNew"] is bool) ? (bool)this["IsNew"] : true; }
            // Missing or non-bool values read as true, matching DefaultValue(true): a message
            // without a stored flag counts as new.
            set { this["IsNew"] = value; }
        }

        /// <summary>
        /// Whether this message is marked as read
        /// </summary>
        [DefaultValue(false)]
        [PropertyOrder(131)]
        public bool IsRead { get { return (this["IsRead"] is bool) ? (bool)this["IsRead"] : false; }
            // Missing or non-bool values read as false, so an unset flag means unread.
            set { this["IsRead"] = value; }
        }

        /// <summary>
        /// The ID given by client for relevant recipient (IC) - joined by GUID of 'Mailbox'
        /// </summary>
        [PropertyOrder(050)]
        [DbColumn("Mailbox.MailboxID")]
        public string MailboxID { get { return this["MailboxID"].ToString(); } }

        /// <summary>
        /// The short name for clients usage in GUI - joined by GUID of 'Mailbox'
        /// </summary>
        [PropertyOrder(060)]
        [DbColumn("Mailbox.Name")]
        public string MailboxName { get { return this["MailboxName"].ToString(); } }

        /// <summary>
        /// Identifier of the message in client XML format (in specified style of submission)
        /// </summary>
        [PropertyOrder(040)]
        public int? MessageID { get { return GetNullable<int>(this["MessageID"]); } }

        /// <summary>
        /// The notice about new message or some update in GUI
        /// </summary>
        [GridBrowsable(GridBrowsable.Yes)]
        [PropertyOrder(110)]
        public string Notice { get { return this["Notice"].ToString(); } }

        /// <summary>
        /// Whether this message is recognized as already submitted
        /// </summary>
        [PropertyOrder(080)]
        public string SubmissionID { get { return this["SubmissionID"].ToString(); } }

        /// <summary>
        /// The text for clients usage in GUI
        /// </summary>
        [GridBrowsable(GridBrowsable.Yes)]
        [PropertyOrder(100)]
        public string Text { get { return this["Text"].ToString(); } }

        /// <summary>
        /// Whether to transfer the property to XML for adapter. For future readers:
        /// This was done because it was wise for DbObject 'record-like' properties
        /// to be exactly the same (name and datatype) as the properties in 'IRecord' interface.
        /// </summary>
        [DbColumn(false)]
        DateTime IMailboxMessageInfoRecord.Delivered { get { return this.Delivered ?? DateTime.FromOADate(0); } }

        /// <summary>
        /// Whether to transfer the property to XML for adapter. For future readers:
        /// This was done because it was wise for DbObject 'record-like' properties
        /// to be exactly the same (name and datatype) as the properties in 'IRecord' interface.
        /// </summary>
        [DbColumn(false)]
        string IMailboxMessageInfoRecord.MessageID { get { return (this.MessageID != null) ? this.MessageID.ToString() : null; } }

        /// <summary>
        /// Whether to transfer the property to XML for adapter. For future readers:
        /// This was done because it was wise for DbObject 'record-like' properties
        /// to be exactly the same (name and datatype) as the properties in 'IRecord' interface.
        /// </summary>
        [DbColumn(false)]
        string IMailboxMessageInfoRecord.UniqueID { get { return (this.GUID is Guid) ? ((Guid)this.GUID).ToString() : string.Empty; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public MailboxMessageRecordInfoObj() : base()
        {
        }
    }
}
