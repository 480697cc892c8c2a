/*
 * Implements the mailbox message persistence interface by passing each call either to the
 * EDavkyCli object itself or to the mailbox persistor of its MsqlPersistor, and returns that
 * result unchanged. A static BooleanSwitch shared by all instances decides whether each method
 * writes an entry line marked + and an exit line marked -. Both lines carry the switch name and a
 * round-trip timestamp. LoadMessages reads the serverLoadMessages app setting on every call to
 * choose between the two back ends. No method catches exceptions, so when a delegate throws, the
 * exception passes to the caller and no exit line is written.
 */
using System;
using ECommunication.eDavky;
using System.Diagnostics;
using System.Configuration;

namespace ECommunicationSQLitePersistor
{
   class MailboxMessagePersistor2Adaptor:ECommunication.Mailboxes.IMailboxMessagePersistor2
   {
   /// <summary>
   /// The default value "1" turns tracing on unless the application configuration sets this switch
   /// to another value.
   /// </summary>
   private static BooleanSwitch ssIntf = new BooleanSwitch("mailboxmessagepersistor2adaptor","Protokoluje rozhrani "+typeof(MailboxMessagePersistor2Adaptor).ToString(),"1");

     /// <summary>
     /// The constructor stores this reference without a null check. A null reference fails with
     /// NullReferenceException on the first method call, after the entry trace line.
     /// </summary>
     private EDavkyCli eDavkyCli;
      public MailboxMessagePersistor2Adaptor(EDavkyCli eDavkyCli)
      {
         this.eDavkyCli = eDavkyCli;
 
      }

      #region IMailboxMessagePersistor2 Members

      /// <summary>
      /// Vytvoří a vrací record 
      /// </summary>
      public ECommunication.Mailboxes.IMailboxMessageRecord CreateMailboxMessageRecord()
      {
         // String.Format and DateTime.Now run before WriteLineIf checks the switch, so the message
         // is built even when tracing is off.
         Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|+CreateMailboxMessageRecord" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
       // Record creation is handled entirely by the MsqlPersistor's mailbox persistor.
       ECommunication.Mailboxes.IMailboxMessageRecord  r = eDavkyCli.MsqlPersistor.MailboxMessagePersistor.CreateMailboxMessageRecord();
       Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-CreateMailboxMessageRecord" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
       return r;
      }

      /// <summary>
      /// Vytvoří a vrací record Složky v úložišti zpráv
      /// </summary>
      public ECommunication.Mailboxes.IMailboxRecord CreateMailboxRecord()
      {
         Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|+CreateMailboxRecord" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        ECommunication.Mailboxes.IMailboxRecord r = eDavkyCli.MsqlPersistor.MailboxMessagePersistor.CreateMailboxRecord();
        Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-CreateMailboxRecord" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        return r;
      }

      /// <summary>
      /// Smaže uchovaný čas poslední úspěšné synchronizace
      /// </summary>
      public void DeleteLastMessagesDownloadTime(object dbTransactionContext)
      {
       Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|+DeleteLastMessagesDownloadTime" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
       // Clearing the stored time uses the caller's transaction context, which is passed through
       // unchanged.
       eDavkyCli.MsqlPersistor.MailboxMessagePersistor.DeleteLastMessagesDownloadTime(dbTransactionContext);
       Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-DeleteLastMessagesDownloadTime" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
      }

      /// <summary>
      /// Načte z úložiště a vrací čas poslední úspěšné synchronizace
      /// </summary>
      public DateTime LoadLastMessageDownloadTime(object dbTransactionContext)
      {
         Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|+LoadLastMessageDownloadTime" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        // The time is returned exactly as the mailbox persistor gives it.
        DateTime r = eDavkyCli.MsqlPersistor.MailboxMessagePersistor.LoadLastMessageDownloadTime(dbTransactionContext);
        Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-LoadLastMessageDownloadTime" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        return r;
      }

      /// <summary>
      /// Vrací složky filtrované parametrem 
      /// </summary>
      public ECommunication.Mailboxes.IMailboxRecord[] LoadMailboxes(ECommunication.Mailboxes.IMailboxFilter filter, object dbTransactionContext)
      {
         Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|+LoadMailboxes" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        // Folder loading goes through EDavkyCli itself, not through the mailbox persistor used by
        // the save methods.
        ECommunication.Mailboxes.IMailboxRecord[] r = eDavkyCli.LoadMailboxes(filter, dbTransactionContext);
        Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-LoadMailboxes" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        return r;
      }

        /// <summary>
        /// Načte a vrací záznamy určené parametry.
        /// </summary>
        public ECommunication.Mailboxes.IMmInfoList LoadMessageInfos(
         ECommunication.Mailboxes.MmListStatus status, 
         ECommunication.BookOfSubmissions.ListSelector selector, 
         object dbTransactionContext)
        {
         Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|+LoadMessageInfos" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
         // The paged list is also loaded through EDavkyCli, which uses the status and selector.
         ECommunication.Mailboxes.IMmInfoList r = eDavkyCli.LoadMessageInfos(status, selector, dbTransactionContext);
         Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-LoadMessageInfos" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
         return r;
        }


      /// <summary>
      /// This filter-based overload uses the mailbox persistor, and its trace label says
      /// LoadMessageInfosOld to tell it apart from the paged overload in the log.
      /// </summary>
      public ECommunication.Mailboxes.IMailboxMessageInfoRecord[] LoadMessageInfos(ECommunication.Mailboxes.IMailboxMessageFilter filter, object dbTransactionContext)
      {
         Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|+LoadMessageInfosOld" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        ECommunication.Mailboxes.IMailboxMessageInfoRecord[] r = eDavkyCli.MsqlPersistor.MailboxMessagePersistor.LoadMessageInfos(filter, dbTransactionContext);
        Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-LoadMessageInfosOld" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        return r;
      }

        /// <summary>
        /// Načte a vrací zprávy se všemi informacemi odpovídající parametru filter
        /// </summary>
        public ECommunication.Mailboxes.IMailboxMessageRecord[] LoadMessages(ECommunication.Mailboxes.IMailboxMessageFilter filter, object dbTransactionContext)
        {
         Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|+LoadMessages" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
         // Only the exact string "0" selects the mailbox persistor path. A missing setting or any
         // other value, for example "false", selects the EDavkyCli path.
         string serverLoadMessages = ConfigurationManager.AppSettings["serverLoadMessages"];
         ECommunication.Mailboxes.IMailboxMessageRecord[] r;
         if (!"0".Equals(serverLoadMessages))
         {
            // These extra trace lines record which branch handled the call.
            Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|new LoadMessages" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
            r = eDavkyCli.LoadMessages(filter, dbTransactionContext);
         }
         else
         {
            Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|old LoadMessages" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
            r = eDavkyCli.MsqlPersistor.MailboxMessagePersistor.LoadMessages(filter, dbTransactionContext);
          }
          Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-LoadMessages" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
          return r;
        }

      /// <summary>
      /// Načte z úložiště a vrací roky, ve kterých existuje alespoň jedna zpráva v úložišti.
      /// </summary>
      public string[] LoadYears()
      {
         Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|+LoadYears" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        // The years come from EDavkyCli's mailbox-specific method, not the one used by the book of
        // submissions.
        string[] r = eDavkyCli.MailboxesLoadYears();
        Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-LoadYears" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        return r;
      }

      /// <summary>
      /// Uloží čas poslední úspěšné synchronizace
      /// </summary>
      public void SaveLastMessagesDownloadTime(DateTime lastMessagesDownloadTime, object dbTransactionContext)
      {
         Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|+SaveLastMessagesDownloadTime" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        // The new time is written through the mailbox persistor under the caller's transaction
        // context.
        eDavkyCli.MsqlPersistor.MailboxMessagePersistor.SaveLastMessagesDownloadTime(lastMessagesDownloadTime, dbTransactionContext);
        Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-SaveLastMessagesDownloadTime" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
      }

      /// <summary>
      /// Uloží Složky v úložišti zpráv do úložiště 
      /// </summary>
      public void SaveMailboxes(ECommunication.Mailboxes.IMailboxRecord[] records, object dbTransactionContext)
      {
         Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|+SaveMailboxes" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        // The whole folder array is passed to the mailbox persistor in one call.
        eDavkyCli.MsqlPersistor.MailboxMessagePersistor.SaveMailboxes(records, dbTransactionContext);
        Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-SaveMailboxes" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
      }

      /// <summary>
      /// Uloží do úložiště přehledy zpráv
      /// </summary>
      public void SaveMessageInfos(ECommunication.Mailboxes.IMailboxMessageInfoRecord[] records, object dbTransactionContext)
      {
       Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|{1}|+SaveMessageInfos" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
       // Message summaries are saved through the mailbox persistor, even though the paged
       // summaries are loaded through EDavkyCli.
       eDavkyCli.MsqlPersistor.MailboxMessagePersistor.SaveMessageInfos(records, dbTransactionContext);
       Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-SaveMessageInfos" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
      }

      /// <summary>
      /// Uloží do úložiště zprávy
      /// </summary>
      public void SaveMessages(ECommunication.Mailboxes.IMailboxMessageRecord[] records, object dbTransactionContext)
      {
         Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|+SaveMessages" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
        // Full messages are always saved through the mailbox persistor, whichever branch the
        // serverLoadMessages setting chooses when they are loaded.
        eDavkyCli.MsqlPersistor.MailboxMessagePersistor.SaveMessages(records, dbTransactionContext);
        Trace.WriteLineIf(ssIntf.Enabled,  String.Format("[{0}]|{1}|-SaveMessages" ,ssIntf.DisplayName, DateTime.Now.ToString("o") ));
      }

      #endregion
   }
}
