/*
 * Persists mailboxes, mailbox messages and message summaries through an IDatabaseManager, and
 * filters them in memory. Save methods pass each record to the database manager one at a time.
 * Load methods fetch broad sets, attach each message's mailbox by GUID and then apply the caller's
 * filter through ConditionIsSatisfied. A messages-download timestamp is stored as a
 * culture-independent string in the manifest. Each public call is bracketed by "+" and "-" trace
 * lines, which ssIntf controls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

using ECommunication.Mailboxes;

namespace ECommunicationSQLitePersistor
{
  /// <summary>
  /// Holds no state of its own besides the database manager, so all persistence and lookups go
  /// through that single dependency.
  /// </summary>
  internal class MailboxMessagePersistor : IMailboxMessagePersistor
  {
    internal MailboxMessagePersistor(IDatabaseManager databaseManager)
    {
      this.databaseManager = databaseManager;
    }

    #region IMailboxMessagePersistor Members

    public IMailboxMessageRecord CreateMailboxMessageRecord()
    {
      return new MailboxMessageRecord();
    }

    public IMailboxRecord CreateMailboxRecord()
    {
      return new MailboxRecord();
    }

    public void SaveMailboxes(IMailboxRecord[] records, object dbTransactionContext)
    {
      // The trace line has the shape "[switch]|timestamp|+SaveMailboxes|id1^id2". A null array is
      // swapped for an empty one so the join still works.
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+SaveMailboxes|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), string.Join("^", Array.ConvertAll(records ?? new IMailboxRecord[0], r => string.Format("{0}", r.UniqueID)))));
      // A null array is accepted and saves nothing. A null element inside it throws in
      // saveMailbox, and records earlier in the array have already been passed to the database
      // manager.
      if (records != null)
      {
        foreach (IMailboxRecord record in records)
          saveMailbox(record, dbTransactionContext);
      }
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-SaveMailboxes", ssIntf.DisplayName, DateTime.Now.ToString("s")));
    }
    /// <summary>
    /// A null filter returns every mailbox. Otherwise three independent reductions run in turn:
    /// dropping mailboxes without messages, then narrowing by MailboxID, then by HICCode.
    /// </summary>
    public IMailboxRecord[] LoadMailboxes(IMailboxFilter filter, object dbTransactionContext)
    {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+LoadMailboxes", ssIntf.DisplayName, DateTime.Now.ToString("s")));

      List<MailboxRecord> records = new List<MailboxRecord>();
      foreach (MailboxRecord record1 in this.databaseManager.Mailbox_GetAll())
      {
        records.Add(record1);
      }

      if (filter != null)
      {
        // A mailbox counts as empty when no message info record carries its GUID. See
        // getGUIDsOfEmptyMailbox.
        if (filter.IncludeEmptyMailboxes == false)
        {
          Guid[] emptiesGUIDs = this.getGUIDsOfEmptyMailbox(records, dbTransactionContext);
          foreach (Guid guid in emptiesGUIDs)
            records.RemoveAll(X => (X.GUID == guid));
        }

        // These comparisons ignore case, unlike the exact matching in loadMailbox and
        // MailboxConditionIsSatisfied. With MailboxID "abc", a mailbox stored as "ABC" is kept
        // here.
        if (string.IsNullOrEmpty(filter.MailboxID) == false)
          records.RemoveAll(X => (string.Compare(X.MailboxID, filter.MailboxID, true) != 0));

        if (string.IsNullOrEmpty(filter.HICCode) == false)
          records.RemoveAll(X => (string.Compare(X.HICCode, filter.HICCode, true) != 0));
      }

      IMailboxRecord[] result = records.ToArray();

      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadMailboxes|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), string.Join("^", Array.ConvertAll(result, r => string.Format("{0}", r.UniqueID)))));
      return result;
    }

    public void SaveMessages(IMailboxMessageRecord[] records, object dbTransactionContext)
    {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+SaveMessages|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), string.Join("^", Array.ConvertAll(records ?? new IMailboxMessageRecord[0], r => string.Format("{0}", r.UniqueID)))));
      if (records != null)
      {
        foreach (IMailboxMessageRecord record in records)
          this.saveMailboxMessage(record, dbTransactionContext);
      }
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-SaveMessages", ssIntf.DisplayName, DateTime.Now.ToString("s")));
    }

    public void SaveMessageInfos(IMailboxMessageInfoRecord[] records, object dbTransactionContext)
    {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+SaveMessageInfos|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), string.Join("^", Array.ConvertAll(records ?? new IMailboxMessageInfoRecord[0], r => string.Format("{0}", r.UniqueID)))));
      if (records != null)
      {
        foreach (IMailboxMessageInfoRecord record in records)
          this.saveMailboxMessageInfo(record, dbTransactionContext);
      }
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-SaveMessageInfos", ssIntf.DisplayName, DateTime.Now.ToString("s")));
    }

    /// <summary>
    /// The source set is chosen by precedence: UniqueID first, then SubmissionID, otherwise all
    /// messages. The full filter is re-applied afterwards, so a UniqueID or SubmissionID match must
    /// still pass every other criterion.
    /// </summary>
    public IMailboxMessageRecord[] LoadMessages(IMailboxMessageFilter filter, object dbTransactionContext)
    {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+LoadMessages|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("s"), filter.UniqueID, filter.SubmissionID));
      List<MailboxMessageRecord> records = new List<MailboxMessageRecord>();

      if (!string.IsNullOrEmpty(filter.UniqueID))
      {
        // new Guid throws FormatException when UniqueID is not in a GUID format. A well-formed ID
        // with no row yields an empty result.
        if (databaseManager.MailboxMessage_TryGet(new Guid(filter.UniqueID), out MailboxMessageRecord record))
        {
          records.Add(record);
        }
      }
      else if (!string.IsNullOrEmpty(filter.SubmissionID))
      {
        foreach (MailboxMessageRecord record in databaseManager.MailboxMessage_GetMsgsForSubmission(filter.SubmissionID))
        {
          records.Add(record);
        }
      }
      else
      {
        foreach (MailboxMessageRecord record1 in this.databaseManager.MailboxMessage_GetAll())
        {
          records.Add(record1);
        }
      }

      if (records != null && records.Count > 0)
      {
        // All mailboxes are loaded unfiltered once and matched to each message by GUID. A message
        // whose mailbox GUID has no match keeps whatever mailbox it had.
        IMailboxRecord[] mailboxes = this.LoadMailboxes(null, dbTransactionContext);
        if (mailboxes != null)
        {
          foreach (MailboxMessageRecord record in records)
          {
            IMailboxRecord mailbox = Array.Find(mailboxes, X => (new Guid(X.UniqueID) == record.GUID_Mailbox));
            if (mailbox != null)
              record.SetMailbox(mailbox);
          }
        }
      }

      // Filtering happens after mailbox attachment, but ConditionIsSatisfied reads only the
      // record's own properties.
      List<MailboxMessageRecord> result = records.FindAll(m => ConditionIsSatisfied(filter, m));
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadMessages|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), string.Join("^", result.ConvertAll(r => string.Format("{0}", r.UniqueID)).ToArray())));
      return result.ToArray();
    }

    public IMailboxMessageInfoRecord[] LoadMessageInfos(IMailboxMessageFilter filter, object dbTransactionContext)
    {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+LoadMessageInfos|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), filter.UniqueID));

      // On this path the single record is converted to an info record and returned without mailbox
      // attachment or any further filter checks.
      if (!string.IsNullOrEmpty(filter.UniqueID))//nehleda se, pouze se vraci specificka zprava
      {
        if (databaseManager.MailboxMessage_TryGet(new Guid(filter.UniqueID), out MailboxMessageRecord record))
        {
          MailboxMessageInfoRecord messageInfo = new MailboxMessageInfoRecord(record);
          IMailboxMessageInfoRecord[] result = new IMailboxMessageInfoRecord[] { messageInfo };
          Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadMessageInfos|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), string.Join("^", Array.ConvertAll(result, r => string.Format("{0}", r.UniqueID)))));
          return result;
        }
        else
        {
          IMailboxMessageInfoRecord[] result = new IMailboxMessageInfoRecord[0];
          Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadMessageInfos|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), string.Join("^", Array.ConvertAll(result, r => string.Format("{0}", r.UniqueID)))));
          return result;
        }
      }
      else
      {
        List<MailboxMessageInfoRecord> records = new List<MailboxMessageInfoRecord>();

        // Without a UniqueID, every info record is read and then reduced in memory.
        foreach (MailboxMessageInfoRecord record in databaseManager.MailboxMessageInfoRecord_GetAll())
        {
          records.Add(record);
        }

        // When there are no records, the empty list is returned directly and no mailboxes are
        // loaded.
        if (records != null && records.Count > 0)
        {
          IMailboxRecord[] mailboxes = LoadMailboxes(null, dbTransactionContext);
          if (mailboxes != null)
          {
            foreach (MailboxMessageInfoRecord record in records)
            {
              IMailboxRecord mailbox = Array.Find(mailboxes, X => (new Guid(X.UniqueID) == record.GUID_Mailbox));
              if (mailbox != null)
                record.SetMailbox(mailbox);
            }
          }

          IMailboxMessageInfoRecord[] result = records.FindAll(m => ConditionIsSatisfied(filter, m)).ToArray();
          Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadMessageInfos|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), string.Join("^", Array.ConvertAll(result, r => string.Format("{0}", r.UniqueID)))));
          return result;
        }
        else
        {
          IMailboxMessageInfoRecord[] result = records.ToArray();
          Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadMessageInfos|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), string.Join("^", Array.ConvertAll(result, r => string.Format("{0}", r.UniqueID)))));
          return result;
        }
      }
    }

    /// <summary>
    /// Years are collected from each info record's Created date, de-duplicated through the
    /// dictionary keys and sorted ascending. Two records from the same year therefore give one
    /// entry. By contrast, the Year filter in ConditionIsSatisfied compares against Delivered.
    /// </summary>
    public string[] LoadYears()
    {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+LoadYears", ssIntf.DisplayName, DateTime.Now.ToString("s")));

      Dictionary<int, bool> yearDictionary = new Dictionary<int, bool>();

      foreach (MailboxMessageInfoRecord record in databaseManager.MailboxMessageInfoRecord_GetAll())
      {
        yearDictionary[record.Created.Year] = true;
      }

      // Dictionary key order is not defined, which is why the keys are copied out and sorted
      // explicitly.
      int[] yearArray = new int[yearDictionary.Keys.Count];
      yearDictionary.Keys.CopyTo(yearArray, 0);
      Array.Sort<int>(yearArray);

      string[] result = Array.ConvertAll<int, string>(yearArray, X => X.ToString());
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadYears|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), result));
      return result;
    }

    /// <summary>
    /// A missing, empty or unparseable manifest value returns default(DateTime), i.e.
    /// DateTime.MinValue. Callers can treat that as "never downloaded".
    /// </summary>
    public DateTime LoadLastMessageDownloadTime(object dbTransactionContext)
    {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+LoadLastMessageDownloadTime", ssIntf.DisplayName, DateTime.Now.ToString("s")));
      DateTime result = default(DateTime);
      if (databaseManager.Manifest_TryGetValue(LAST_MESSAGES_DOWNLOAD_TIME_COLUMNNAME, out string s))
      if (!string.IsNullOrEmpty(s))
      {
        // Parsing uses the same invariant format the save method writes, so the round trip does
        // not depend on the current culture. AssumeLocal marks the parsed value as local time.
        // Surrounding and inner whitespace is tolerated.
        if (DateTime.TryParseExact(s, DATE_TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite, out DateTime dt))
          result = dt;
      }
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadLastMessageDownloadTime|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), result));
      return result;
    }

    public void DeleteLastMessagesDownloadTime(object dbTransactionContext)
    {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+DeleteLastMessagesDownloadTime", ssIntf.DisplayName, DateTime.Now.ToString("s")));
      databaseManager.Manifest_Delete(LAST_MESSAGES_DOWNLOAD_TIME_COLUMNNAME);
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+DeleteLastMessagesDownloadTime", ssIntf.DisplayName, DateTime.Now.ToString("s")));
    }

    /// <summary>
    /// The stored text keeps only whole seconds, so a value saved and loaded back loses any
    /// fractional part.
    /// </summary>
    public void SaveLastMessagesDownloadTime(DateTime lastMessagesDownloadTime, object dbTransactionContext)
    {
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+SaveLastMessagesDownloadTime|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), lastMessagesDownloadTime));
      databaseManager.Manifest_SetValue(LAST_MESSAGES_DOWNLOAD_TIME_COLUMNNAME, lastMessagesDownloadTime.ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture));
      Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-SaveLastMessagesDownloadTime", ssIntf.DisplayName, DateTime.Now.ToString("s")));
    }

    #endregion

    /// <summary>
    /// Both record overloads unpack the same eleven properties, so message and message-info records
    /// are judged by one rule set.
    /// </summary>
    private static bool ConditionIsSatisfied(IMailboxMessageFilter filter, IMailboxMessageInfoRecord record)
    {
      return ConditionIsSatisfied(filter, record.UniqueID, record.MailboxID, record.HICCode, record.Delivered, record.HasAttachments, record.IsRead, record.IsNew, record.IsDeleted, record.SubmissionID, record.MessageID);
    }

    private static bool ConditionIsSatisfied(IMailboxMessageFilter filter, IMailboxMessageRecord record)
    {
      return ConditionIsSatisfied(filter, record.UniqueID, record.MailboxID, record.HICCode, record.Delivered, record.HasAttachments, record.IsRead, record.IsNew, record.IsDeleted, record.SubmissionID, record.MessageID);
    }

    /// <summary>
    /// A null filter accepts everything. Otherwise every criterion must hold, checked in order. The
    /// first failing check returns false.
    /// </summary>
    private static bool ConditionIsSatisfied(IMailboxMessageFilter filter, string uniqueID, string mailboxID, string hicCode, DateTime? delivered, bool hasAttachments, bool isRead, bool isNew, bool isDeleted, string submissionID, string messageID)
    {
      if (filter != null)
      {
        if (!string.IsNullOrEmpty(filter.UniqueID) && (filter.UniqueID != uniqueID))
          return false;

        // A non-null MailboxFilters list is an OR: one matching entry is enough. An empty list
        // matches nothing, so it rejects every record.
        if (filter.MailboxFilters != null)
        {
          bool isSatisfied = false;
          foreach (IMailboxFilter filterMF in filter.MailboxFilters)
          {
            if (MailboxConditionIsSatisfied(filterMF, mailboxID, hicCode))
            {
              isSatisfied = true;
              break;
            }
          }
          if (!isSatisfied)
            return false;
        }

        // When a year is requested, a record with no Delivered date is rejected. The year is
        // compared as text, so filter "2020" matches only a delivery year whose ToString gives
        // exactly "2020".
        if (!string.IsNullOrEmpty(filter.Year))
        {
          if (delivered.HasValue)
          {
            if (delivered.Value.Year.ToString() != filter.Year)
              return false;
          }
          else
            return false;
        }

        // The three enum switches accept only the values listed. Any other value throws
        // NotImplementedException rather than being ignored.
        switch (filter.Attachments)
        {
          case AttachmentFilteringEnum.WithAttachment:
            if (!hasAttachments)
              return false;
            break;
          case AttachmentFilteringEnum.WithoutAttachment:
            if (hasAttachments)
              return false;
            break;
          case AttachmentFilteringEnum.All:
            break;
          default:
            throw new NotImplementedException(string.Format("filter.Attachments='{0}'", filter.Attachments.ToString()));
        }

        switch (filter.Read)
        {
          case ReadFilteringEnum.Read:
            if (!isRead)
              return false;
            break;
          case ReadFilteringEnum.Unread:
            if (isRead)
              return false;
            break;
          case ReadFilteringEnum.All:
            break;
          default:
            throw new NotImplementedException(string.Format("filter.Read='{0}'", filter.Read.ToString()));
        }

        switch (filter.New)
        {
          case NewFilteringEnum.NewOnly:
            if (!isNew)
              return false;
            break;
          case NewFilteringEnum.OldOnly:
            if (isNew)
              return false;
            break;
          case NewFilteringEnum.All:
            break;
          default:
            throw new NotImplementedException(string.Format("filter.New='{0}'", filter.New.ToString()));
        }

        // Deleted records pass only when IncludeDeleted is true.
        if (filter.IncludeDeleted == false)
        {
          if (isDeleted)
            return false;
        }

        // SubmissionID and MessageID are compared exactly and case-sensitively. An empty filter
        // value imposes no condition.
        if (!string.IsNullOrEmpty(filter.SubmissionID))
          if (filter.SubmissionID != submissionID)
            return false;

        if (!string.IsNullOrEmpty(filter.MessageID))
          if (filter.MessageID != messageID)
            return false;
      }

      return true;
    }



    /// <summary>
    /// Empty filter fields act as wildcards, and set fields must both match exactly. With MailboxID
    /// "A" and no HICCode, any mailbox "A" passes regardless of its HIC code.
    /// </summary>
    private static bool MailboxConditionIsSatisfied(IMailboxFilter filter, string mailboxID, string hicCode)
    {
      if (string.IsNullOrEmpty(filter.MailboxID) == false)
        if (filter.MailboxID != mailboxID)
          return false;

      if (string.IsNullOrEmpty(filter.HICCode) == false)
        if (filter.HICCode != hicCode)
          return false;

      return true;
    }

    /// <summary>
    /// Each mailbox GUID is looked up in the sorted list of GUIDs that appear in message info
    /// records. Mailboxes not found there are returned as empty. The lookup is a linear
    /// Array.Exists per mailbox.
    /// </summary>
    private Guid[] getGUIDsOfEmptyMailbox(List<MailboxRecord> allMailboxex, object dbTransactionContext)
    {
      Guid[] notEmptyGUIDs = this.loadDistinctGUID_Mailbox(dbTransactionContext);

      List<Guid> emptanyGUIDs = new List<Guid>();
      foreach (MailboxRecord r in allMailboxex)
        if (Array.Exists(notEmptyGUIDs, X => (r.GUID == X)) == false)
          emptanyGUIDs.Add(r.GUID);
      return emptanyGUIDs.ToArray();
    }

    /// <summary>
    /// Reads all message info records and reduces their mailbox GUIDs to a distinct, sorted set
    /// using the dictionary keys.
    /// </summary>
    private Guid[] loadDistinctGUID_Mailbox(object dbTransactionContext)
    {
      Dictionary<Guid, bool> guidDictionary = new Dictionary<Guid, bool>();

      foreach (MailboxMessageInfoRecord record in databaseManager.MailboxMessageInfoRecord_GetAll())
      {
        guidDictionary[record.GUID_Mailbox] = true;
      }

      Guid[] result = new Guid[guidDictionary.Keys.Count];
      guidDictionary.Keys.CopyTo(result, 0);
      Array.Sort<Guid>(result);
      return result;
    }

    /// <summary>
    /// Both identifiers are required, and an empty string is rejected with ArgumentNullException
    /// just like null. Matching is exact and case-sensitive, and null is returned when no mailbox
    /// has both values.
    /// </summary>
    private IMailboxRecord loadMailbox(string mailboxID, string hicCode, object dbTransactionContext)
    {
      if (string.IsNullOrEmpty(mailboxID))
        throw new ArgumentNullException("mailboxID");

      if (string.IsNullOrEmpty(hicCode))
        throw new ArgumentNullException("hicCode");

      var mailboxes = this.LoadMailboxes(null, dbTransactionContext);
      if (mailboxes != null && mailboxes.Length > 0)
      {
        return Array.Find(mailboxes, X => ((X.MailboxID == mailboxID) && (X.HICCode == hicCode)));
      }
      else
        return null;
    }

    private void saveMailbox(IMailboxRecord record, object dbTransactionContext)
    {
      if (record == null)
        throw new ArgumentNullException("record");

      this.databaseManager.Mailbox_Set(record);
    }

    /// <summary>
    /// The owning mailbox is resolved from MailboxID and HICCode, so mailboxes must already be
    /// saved before their messages. A message with no matching mailbox throws a plain Exception
    /// naming both values.
    /// </summary>
    private void saveMailboxMessage(IMailboxMessageRecord record, object dbTransactionContext)
    {
      if (record == null)
        throw new ArgumentNullException("record");

      IMailboxRecord mailbox = this.loadMailbox(record.MailboxID, record.HICCode, dbTransactionContext);
      if (mailbox == null)
        throw new Exception(string.Format("No mailbox record with MailboxID='{0}' and HICCode='{1}'.", record.MailboxID, record.HICCode));

      databaseManager.MailboxMessage_Set(record, mailbox);
    }

    private void saveMailboxMessageInfo(IMailboxMessageInfoRecord record, object dbTransactionContext)
    {
      if (record == null)
        throw new ArgumentNullException("record");

      this.databaseManager.MailboxMessageInfo_Set(record);
    }

    private IDatabaseManager databaseManager;

    /// <summary>
    /// The dot and colon are escaped so they stay literal in any culture. Day, month and hour have
    /// no leading zero, and hours run 0 to 23, giving values like "5.3.yyyy 14:07:09".
    /// </summary>
    private const string DATE_TIME_FORMAT = @"d\.M\.yyyy H\:mm\:ss";
    private const string LAST_MESSAGES_DOWNLOAD_TIME_COLUMNNAME = "LastMessagesDownloadTime";

    /// <summary>
    /// The third argument "1" makes tracing enabled by default unless application configuration
    /// sets the switch otherwise. Trace message strings are built even when the switch is off,
    /// because the arguments are evaluated before WriteLineIf runs.
    /// </summary>
    private static BooleanSwitch ssIntf = new BooleanSwitch("mailboxmessagepersistor", "Protokoluje rozhranni " + typeof(MailboxMessagePersistor).ToString(), "1");
  }
}
