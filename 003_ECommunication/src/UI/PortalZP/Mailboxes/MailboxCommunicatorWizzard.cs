/*****************************************************************************/
namespace ECommunication.UI.PortalZP.Mailboxes
/*****************************************************************************/
{
	using System;
    using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	
	
	using VALVIVEX.Tools;
	using VALVIVEX.Tools.UI;
    using VALVIVEX.Tools.Certificates;
	
	

	using ECommunication.PortalZP;
	using ECommunication.Mailboxes;
    using ECommunication.PortalZP.Mailboxes;
	
	/// <summary>
	/// This class provides high level support for downloading messages and maybe for other user friendly functions.
	/// </summary>
	internal class MailboxCommunicatorWizzard
	{
		/// <summary>
		/// Metoda zajistí stažení seznamu dostupných schránek a pokud jsou nějaké nové, tak stažení nových zpráv ze 
		/// všech schránek. 
		/// </summary>
		/// <param name="dlgOwner">Okno, ze kterého se tato metoda volá.</param>
		/// <param name="newOnly">Pokud true, potom jsou otevřeny pouze nové schránky, tedy jen takové, jejichž poslední zpráva je novější než hodnota v poli 
		/// LastMessageDownloadTime v XML souboru. Pokud je false, potom jsou otevřeny všechny schránky.</param>
		/// <exception cref="InvalidOperationException">Pokud vlastnost <see cref="Settings"/> je null nebo pokud není k dispozici persistor.</exception>
		public void DownloadMessages(IWin32Window dlgOwner, bool newOnly)
		{
            // Each call starts from a clean slate, so the result properties and the state from an
            // earlier run, including one that threw, never leak into this download.
            HICsWithNewMailboxesFound = new string[0];
            _messageRecords = null;
            _currentState = DownloadState.None;
            SavedMailboxesCount = 0;
            SavedMessagesCount = 0;

            if (Settings == null)
                throw new InvalidOperationException("Property Settings must be set before calling this method");

            IMailboxMessagePersistor persistor = ApplicationSettings.Instance.MailboxMessagePersistor;
            if (persistor == null)
                throw new InvalidOperationException("No persistor specified");

            string[] usedHics = HICs;
            if (usedHics == null || usedHics.Length < 1)
                usedHics = ApplicationSettings.Instance.GetSupportedHicCodes();

            // Only HICs that have a portal URL and mailboxes turned on are kept; HICs taken from
            // the supported list are filtered the same way as ones set by the caller.
            usedHics = Array.FindAll(usedHics, delegate(string hic) { return !string.IsNullOrEmpty(Settings.GetOrCreateSpecificPortalSettings(hic).PortalURL) && Settings.GetOrCreateSpecificPortalSettings(hic).UseMailboxes; });

            // The filtered list is written back, so after the call HICs holds only the codes that
            // were actually contacted, and a later call starts from that narrower set.
            HICs = usedHics;

            // Known mailboxes are gathered before the form opens, because every mailbox request
            // has to be queued before the dialog starts sending.
            List<IMailboxRecord> knownMailboxes = new List<IMailboxRecord>();
            foreach (string hic in HICs)
            {
                // a mailbox learnt from the portal has no messages yet and must be asked too
                var mailboxes = persistor.LoadMailboxes(new MailboxFilterObj() { HICCode = hic, IncludeEmptyMailboxes = true }, null);
                knownMailboxes.AddRange(mailboxes);
            }

			// The form is disposed when the using block ends. The last-download time is therefore
			// read and saved while the form still exists.
			using (MailboxCommunicatorFrm communicatorFrm = new MailboxCommunicatorFrm())
			{
                communicatorFrm.Settings = Settings;

                // One message-list request is queued per stored mailbox and one mailbox-list
                // request per HIC. All of them run in the first round, whose results
                // DownloadMessageListFinished reads.
                foreach (IMailboxRecord record in knownMailboxes)
                    communicatorFrm.AddMessageListRequest(record.HICCode, record.MailboxID, newOnly);

                foreach (string hic in HICs)
                    communicatorFrm.AddMailboxListRequest(hic);

                // The state has to be set before ShowCommunicationForm runs.
                // MailboxCommunicatorFrm_IsProcessingFinished picks the completion handler from
                // it.
                _currentState = MailboxCommunicatorWizzard.DownloadState.DownloadingMessageHeaders;
                ShowCommunicationForm(dlgOwner, communicatorFrm);

                // The time is stored only when at least one task got an answer, so a run where
                // every request failed does not move the cut-off that newOnly relies on.
                if (communicatorFrm.HasAnyResponse)
                    persistor.SaveLastMessagesDownloadTime(DateTime.Now, null);
			}
		}

        /// <summary>
        /// Runs the modal dialog with this object subscribed to the form's events. All saving and
        /// any follow-up round happen inside ShowDialog, through those handlers.
        /// </summary>
        private void ShowCommunicationForm(IWin32Window dlgOwner, MailboxCommunicatorFrm frm)
        {
            try
            {
                // The handlers are attached before ShowDialog, because the events fire while the
                // dialog is open and the call does not return until the dialog closes.
                frm.MailboxTaskProcessingFinished += MailboxCommunicatorFrm_MailboxTaskProcessingFinished;
                frm.IsProcessingFinished += MailboxCommunicatorFrm_IsProcessingFinished;

                // může trvat až se načtou evidovaná podepisovací osvědčení
                Cursor oldOne = Cursor.Current;
                frm.ShowDialog(dlgOwner);
                // Restores whatever cursor was current before the dialog, since loading
                // certificates while it is open may change it.
                Cursor.Current = oldOne;

                // uložit vazby na podepisovací certifikát pro každé hic tasku
                UpdateSettings(frm.Tasks);
            }
            finally
            {
                // The state and the shared record holders are cleared and the handlers detached
                // whatever the outcome, so this object can be reused for the next call.
                _currentState = MailboxCommunicatorWizzard.DownloadState.None;
                _messageRecords = null;
                _messageInfoRecords = null;

                frm.MailboxTaskProcessingFinished -= MailboxCommunicatorFrm_MailboxTaskProcessingFinished;
                frm.IsProcessingFinished -= MailboxCommunicatorFrm_IsProcessingFinished;
            }
        }

        /// <summary>
        /// For each task whose user asked to remember the signing certificate, the certificate is
        /// copied into that HIC's portal settings. A new Certificate is built only when it differs
        /// from the stored one, so an unchanged certificate leaves the settings untouched.
        /// </summary>
        private void UpdateSettings(MailboxTaskCollection tasks)
        {
            foreach (MailboxTask task in tasks)
            {
                if (task.SigningCertificate != null && task.RememberCertificate)
                {
                    var settings = Settings.GetOrCreateSpecificPortalSettings(task.HicCode);
                    if (!(task.SigningCertificate.Equals(settings.SigningCertificateInfo)))
                        settings.SigningCertificateInfo = new Certificate(task.SigningCertificate);
                }
            }
        }

        /// <summary>
        /// Input list of health-insurance codes. DownloadMessages replaces it with the filtered set
        /// it used.
        /// </summary>
        public string[] HICs { get; set; }
        /// <summary>
        /// Filled by DownloadMessageListFinished. Each HIC appears once, in the order its first new
        /// mailbox was returned. An empty array means none were found or the run stopped early.
        /// </summary>
        public string[] HICsWithNewMailboxesFound { get; private set; }
        /// <summary>
        /// Counts both new mailboxes and known mailboxes whose name or description changed, as
        /// returned by GetMailboxesToSave.
        /// </summary>
        public int SavedMailboxesCount { get; private set; }
        /// <summary>
        /// Running total across tasks. MailboxCommunicatorFrm_MailboxTaskProcessingFinished adds to
        /// it once per finished download task.
        /// </summary>
        public int SavedMessagesCount { get; private set; }

        /// <summary>
        /// Asks the portal to mark messages as read, then clears their new flag locally for HICs
        /// whose tasks did not fail. Records already marked not-new are dropped first.
        /// </summary>
        public void MarkMessagesAsRead(IWin32Window dlgOwner, IMailboxMessageInfoRecord[] records)
        {
            if (records == null)
                throw new ArgumentNullException("records");

            HICsWithNewMailboxesFound = new string[0];
            _messageInfoRecords = null;
            _currentState = DownloadState.None;

            if (Settings == null)
                throw new InvalidOperationException("Property Settings must be set before calling this method");

            if (ApplicationSettings.Instance.MailboxMessagePersistor == null)
                throw new InvalidOperationException("No persistor specified");

            records = Array.FindAll(records, r => r.IsNew); // filter new ones
            // When nothing is new, the method returns without opening a dialog and the persistor
            // is not touched.
            if (records.Length < 1)
                return;

            // The filtered array is kept so that MarkingMessagesAsDeletedFinished can update
            // exactly these records when the portal answers.
            _messageInfoRecords = records;

            using (MailboxCommunicatorFrm communicatorFrm = new MailboxCommunicatorFrm())
            {
                communicatorFrm.Settings = Settings;

                foreach (IMailboxMessageInfoRecord record in records)
                    communicatorFrm.AddMessageMarkAsReadRequest(record.HICCode, int.Parse(record.MessageID));

                // This path uses the MarkingMessagesAsDeleted state. The completion switch maps
                // that state to the mark-as-read handler.
                _currentState = DownloadState.MarkingMessagesAsDeleted;
                ShowCommunicationForm(dlgOwner, communicatorFrm);
            }
        }

        /// <summary>
        /// Saves the messages one finished download task returned. Each portal message is matched
        /// by HIC and id to the record prepared in _messageRecords; messages with no prepared
        /// record are not saved.
        /// </summary>
        private void MailboxCommunicatorFrm_MailboxTaskProcessingFinished(object sender, MailboxTaskEventArgs e)
        {
            var returnedMessages = e.Task.GetReturnedMessages();
            if (returnedMessages == null || returnedMessages.Length == 0)
                return;

            IMailboxMessagePersistor persistor = ApplicationSettings.Instance.MailboxMessagePersistor;
            string userName = ApplicationSettings.Instance.UserName;

            List<IMailboxMessageRecord> messagesToSave = new List<IMailboxMessageRecord>(returnedMessages.Length);

            foreach (var message in returnedMessages)
            {
                var msgId = new MessageIdentification(message.HicCode, message.Id);
                if (_messageRecords.TryGetValue(msgId, out var msgRecord))
                {
                    // The prepared record already holds HIC, mailbox and id. Filling it in place
                    // means the object created by GetMessagesToDownload is the one that gets
                    // persisted.
                    FillMessageRecord(msgRecord, message, userName);
                    messagesToSave.Add(msgRecord);
                }
            }

            // Saving happens per task, so messages from tasks that finish are stored even if a
            // later task fails.
            persistor.SaveMessages(messagesToSave.ToArray(), null);
            
            SavedMessagesCount += messagesToSave.Count;
        }

        /// <summary>
        /// Key for looking messages up by HIC and numeric id together. Two instances with the same
        /// HIC and id are equal, so dictionaries treat them as one message.
        /// </summary>
        private class MessageIdentification
        {
            public MessageIdentification(string hicCode, int messageId)
            {
                this.HicCode = hicCode;
                this.MessageId = messageId;
            }

            public string HicCode { get; set; }
            public int MessageId { get; set; }

            public override bool Equals(object obj)
            {
                var o = obj as MessageIdentification;

                return o != null && o.HicCode == this.HicCode && o.MessageId == this.MessageId;
            }

            public override int GetHashCode()
            {
                // A null HIC hashes like an empty string, which keeps the hash consistent with
                // Equals, where two null HICs compare equal.
                return (this.HicCode ?? string.Empty).GetHashCode() ^ this.MessageId;
            }
        }

        /// <summary>
        /// Key for mailboxes, made of HIC and string mailbox id. Nulls in either part hash as empty
        /// strings.
        /// </summary>
        private class MailboxIdentification
        {
            public MailboxIdentification(string hicCode, string mailboxId)
            {
                this.HicCode = hicCode;
                this.MailboxId = mailboxId;
            }

            public string HicCode { get; set; }
            public string MailboxId { get; set; }

            public override bool Equals(object obj)
            {
                var o = obj as MailboxIdentification;

                return o != null && o.HicCode == this.HicCode && o.MailboxId == this.MailboxId;
            }

            public override int GetHashCode()
            {
                return (this.HicCode ?? string.Empty).GetHashCode() ^ (this.MailboxId ?? string.Empty).GetHashCode();
            }
        }

        /// <summary>
        /// Tells MailboxCommunicatorFrm_IsProcessingFinished which round of requests has just
        /// completed.
        /// </summary>
        private enum DownloadState
        {
            None,
            DownloadingMessageHeaders,
            DownloadingMessages,
            MarkingMessagesAsDeleted,
            DeletingMessages,
        }

        /// <summary>
        /// Shared between the public entry points and the event handlers. It is valid only while
        /// ShowCommunicationForm is running.
        /// </summary>
        private DownloadState _currentState = DownloadState.None;
        private void MailboxCommunicatorFrm_IsProcessingFinished(object sender, EventArgs e)
        {
            MailboxCommunicatorFrm frm = (MailboxCommunicatorFrm)sender;
            IMailboxMessagePersistor persistor = ApplicationSettings.Instance.MailboxMessagePersistor;

            // Any state without a case, including None, throws. After DownloadMessageListFinished
            // sets None to stop, the form is expected to close rather than report another finished
            // round.
            switch (_currentState)
            {
                case DownloadState.DownloadingMessageHeaders:
                    DownloadMessageListFinished(frm, persistor);
                    break;
                case DownloadState.DownloadingMessages:
                    DownloadMessagesFinished(frm, _messageRecords, persistor);
                    break;
                case DownloadState.MarkingMessagesAsDeleted:
                    MarkingMessagesAsDeletedFinished(frm, _messageInfoRecords, persistor);
                    break;
                default:
                    throw new InvalidOperationException("Unknown state");
            }
        }
		
		private void DownloadMessageListFinished (
            MailboxCommunicatorFrm frm, 
            IMailboxMessagePersistor persistor) 
        {
			// If no task got a response or an error, nothing is processed and the dialog stays as
			// it is.
			if (!frm.HasAnyResponse && !frm.HasAnyError)
				return;

            // Only HICs whose task did not fail are used. Results of failed HICs are ignored, and
            // their stored data is not reloaded or compared.
            string[] hics = frm.Tasks.FindAll(t => !t.IsInError).ConvertAll(t => t.HicCode).ToArray();

            List<PortalMailbox> returnedMailboxes = new List<PortalMailbox>();
            foreach (string hic in hics)
            {
                var mailboxes = frm.GetReturnedMailboxes(hic);
                if (mailboxes != null)
                    returnedMailboxes.AddRange(mailboxes);
            }

            List<PortalMessageHeader> returnedMessageHeaders = new List<PortalMessageHeader>();
            foreach (string hic in hics)
            {
                var msgHeaders = frm.GetReturnedMessageHeaders(hic);
                if (msgHeaders != null)
                    returnedMessageHeaders.AddRange(msgHeaders);
            }

            if (returnedMailboxes.Count > 0)
            {
                List<IMailboxRecord> oldMailboxRecords = new List<IMailboxRecord>();
                foreach (string hic in hics)
                {
                    // Stored mailboxes are loaded again, including empty ones, so that
                    // GetMailboxesToSave can tell new mailboxes from known ones.
                    var mailboxRecords = persistor.LoadMailboxes(new MailboxFilterObj() { HICCode = hic, IncludeEmptyMailboxes = true }, null);
                    oldMailboxRecords.AddRange(mailboxRecords);
                }

                // prozkoumat, které nepřijaté schránky jsou nové a doplnit je
                var newMailboxRecords = GetMailboxesToSave(oldMailboxRecords, returnedMailboxes, persistor, out var hicsWithNewMailboxesFound);
                HICsWithNewMailboxesFound = hicsWithNewMailboxesFound;

                // pokud existují nové schránky, potom uložit
                if (newMailboxRecords.Length != 0)
                {
                    persistor.SaveMailboxes(newMailboxRecords, null);
                    SavedMailboxesCount = newMailboxRecords.Length;
                }
            }

            // pokud existuje seznam zpráv, potom je zpracovat
            bool stopProcessing = false;
            if (returnedMessageHeaders.Count > 0)
            {
                MailboxMessageFilterObj filter = new MailboxMessageFilterObj();
                filter.IncludeDeleted = true;
                // The stored message list is limited to the successful HICs and includes deleted
                // messages. A message the user deleted locally is therefore still known and is not
                // downloaded again.
                filter.MailboxFilters = Array.ConvertAll(hics, hic => (IMailboxFilter)new MailboxFilterObj() { HICCode = hic });

                IMailboxMessageInfoRecord[] msgInfoRecords = persistor.LoadMessageInfos(filter, null);

                // prozkoumat a případně uložit, které stažené zprávy existují, ale mají nyní jiný příznak isNovy
                IMailboxMessageInfoRecord[] toSave = GetExistingMessagesToUpdate(msgInfoRecords, returnedMessageHeaders);
                if (toSave.Length != 0)
                    persistor.SaveMessageInfos(toSave, null);

                // vypočíst, které zprávy máme volat pro stažení
                var msgsToDownloadAndSave = GetMessagesToDownload(msgInfoRecords, returnedMessageHeaders, persistor);
                // pokud jsou nějaké zprávy k zavolání, potom do stejného frm uložit a stáhnout další request
                if (msgsToDownloadAndSave.Count > 0)
                {
                    // The prepared records are stored before new requests are sent.
                    // MailboxCommunicatorFrm_MailboxTaskProcessingFinished looks messages up in
                    // this dictionary when each download task finishes.
                    _messageRecords = msgsToDownloadAndSave;

                    // The old tasks are copied out before Clear, because the loop below needs
                    // their signing certificates after the collection has been emptied.
                    var oldTasks = new MailboxTask[frm.Tasks.Count];
                    frm.Tasks.CopyTo(oldTasks, 0);
                    frm.Tasks.Clear();

                    foreach (var msgRecord in msgsToDownloadAndSave.Values)
                    {
                        frm.AddMessageDownloadRequest(msgRecord.HICCode, msgRecord.MailboxID, int.Parse(msgRecord.MessageID));
                    }
                    // push information about signing session to the message exchanging backstage
                    foreach (var oldTask in oldTasks)
                    {
                        // When several old tasks share a HIC, each one overwrites the certificate
                        // of that HIC's new tasks, so the last old task in the list wins.
                        foreach (var newTask in frm.Tasks.FindAll(T => T.HicCode == oldTask.HicCode))
                            newTask.SigningCertificate = oldTask.SigningCertificate;
                    }

                    // The state changes before sending starts, so the next completion is handled
                    // by DownloadMessagesFinished.
                    _currentState = DownloadState.DownloadingMessages;
                    frm.SignAndStartSending();
                }
                else
                {
                    // tj. pokud jsme do stejného frm nezadávali další request na stažení zpráv
                    stopProcessing = true;
                }
            }
            else
                stopProcessing = true;

            // nevolat stažení zpráv
            if (stopProcessing)
            {
                _currentState = DownloadState.None;
                // With errors, the form stays open and its button is switched to closing, so the
                // user can read the errors before dismissing it.
                frm.NextClickAction = MailboxCommunicatorFrm.ClickAction.Close;
                
                if (!frm.HasAnyError)
                    frm.Close();
            }
        }

        /// <summary>
        /// Message bodies are saved per task in
        /// MailboxCommunicatorFrm_MailboxTaskProcessingFinished. Here the form only ends the run,
        /// closing itself automatically when no error occurred.
        /// </summary>
        private void DownloadMessagesFinished(
            MailboxCommunicatorFrm frm, 
            Dictionary<MessageIdentification, IMailboxMessageRecord> messagesToDownloadAndSave, 
            IMailboxMessagePersistor persistor)
        {
            if (!frm.HasAnyResponse && !frm.HasAnyError)
				return;

            frm.NextClickAction = MailboxCommunicatorFrm.ClickAction.Close;
            if (!frm.HasAnyError)
                frm.Close();
        }

        private void MarkingMessagesAsDeletedFinished(MailboxCommunicatorFrm frm, IMailboxMessageInfoRecord[] messagesToMarkAsRead, IMailboxMessagePersistor persistor)
        {
            if (!frm.HasAnyResponse && !frm.HasAnyError)
				return;

            frm.NextClickAction = MailboxCommunicatorFrm.ClickAction.Close;

            string[] hics = frm.Tasks.FindAll(t => !t.IsInError).ConvertAll(t => t.HicCode).ToArray();
            
            // The dictionary acts as a set of HICs whose mark-as-read task succeeded.
            Dictionary<string, string> htHics = new Dictionary<string, string>(hics.Length);
            foreach (string hic in hics)
                htHics[hic] = hic;

            messagesToMarkAsRead = Array.FindAll(messagesToMarkAsRead, m => htHics.ContainsKey(m.HICCode));

            // The flags are changed on the caller's records, then saved. Records of failed HICs
            // keep IsNew as true.
            Array.ForEach(messagesToMarkAsRead, m => m.IsNew = false);
            if (messagesToMarkAsRead.Length != 0)
                persistor.SaveMessageInfos(messagesToMarkAsRead, null);

            if (!frm.HasAnyError)
                frm.Close();
        }
		
		/// <summary>
		/// Copies a downloaded portal message into a storage record and sets the current user as
		/// creator. IsDeleted is always reset to false.
		/// </summary>
		private static void FillMessageRecord(IMailboxMessageRecord record, PortalMessage message, string userName)
		{
			record.Creator = userName;
			record.Delivered = message.Date;
			record.HasAttachments = message.Attachments.Count > 0;
			record.HICCode = message.HicCode;
			record.IsDeleted = false;
			record.IsNew = message.IsNew;
			record.MailboxID = message.MailboxId;
			record.MessageID = message.Id.ToString();
			record.Notice = message.Description;
			record.RawBytes = message.OriginalContent;
			
			// When the message has no submission id, the record's SubmissionID is left unchanged
			// rather than cleared. Invariant culture keeps the stored number free of locale
			// formatting.
			if (message.SubmissionId.HasValue)
				record.SubmissionID = message.SubmissionId.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
			
			record.Text = message.Text;
		}

        /// <summary>
        /// Returns one new record per returned header whose HIC and id are not already stored. For
        /// example, with stored ids 1 and 2 and returned headers 2 and 3, only 3 is returned. A
        /// header repeated in the list yields one entry, because the indexer overwrites it.
        /// </summary>
        private static Dictionary<MessageIdentification, IMailboxMessageRecord> GetMessagesToDownload(IMailboxMessageInfoRecord[] knownMessages, List<PortalMessageHeader> returnedMessageHeaders, IMailboxMessagePersistor persistor)
        {
            Dictionary<MessageIdentification, IMailboxMessageInfoRecord> htKnownMessages = new Dictionary<MessageIdentification, IMailboxMessageInfoRecord>(knownMessages.Length);
            foreach (IMailboxMessageInfoRecord msgInfo in knownMessages)
            {
                // Add throws if two stored records share HIC and id, and int.Parse throws on a
                // non-numeric MessageID.
                htKnownMessages.Add(new MessageIdentification(msgInfo.HICCode, int.Parse(msgInfo.MessageID)), msgInfo);
            }
        
            Dictionary<MessageIdentification, IMailboxMessageRecord> messagesToDownload = new Dictionary<MessageIdentification, IMailboxMessageRecord>();
            foreach (PortalMessageHeader returnedHeader in returnedMessageHeaders)
            {
                MessageIdentification key = new MessageIdentification(returnedHeader.HicCode, returnedHeader.Id);
                IMailboxMessageInfoRecord alreadyExisting = null;
                if (!htKnownMessages.TryGetValue(key, out alreadyExisting))
                {
                    IMailboxMessageRecord record = persistor.CreateMailboxMessageRecord();
                    record.HICCode = returnedHeader.HicCode;
                    record.MailboxID = returnedHeader.MailboxId;
                    record.MessageID = returnedHeader.Id.ToString();
                    messagesToDownload[key] = record;
                }
            }
            
            return messagesToDownload;
        }
        
        /// <summary>
        /// Returns stored messages whose new flag differs from the portal's header, after setting
        /// the flag to the portal's value. A stored message with IsNew true and a header with IsNew
        /// false gives one record with IsNew false. Headers with no stored match are skipped here
        /// and handled by GetMessagesToDownload.
        /// </summary>
        private static IMailboxMessageInfoRecord[] GetExistingMessagesToUpdate(IMailboxMessageInfoRecord[] knownMessages, List<PortalMessageHeader> returnedMessageHeaders)
        {
            Dictionary<MessageIdentification, IMailboxMessageInfoRecord> htKnownMessages = new Dictionary<MessageIdentification, IMailboxMessageInfoRecord>(knownMessages.Length);
            foreach (IMailboxMessageInfoRecord msgInfo in knownMessages)
            {
                htKnownMessages.Add(new MessageIdentification(msgInfo.HICCode, int.Parse(msgInfo.MessageID)), msgInfo);
            }
            
            List<IMailboxMessageInfoRecord> toSave = new List<IMailboxMessageInfoRecord>();
            foreach (PortalMessageHeader returnedHeader in returnedMessageHeaders)
            {
                IMailboxMessageInfoRecord record = null;
                MessageIdentification key = new MessageIdentification(returnedHeader.HicCode, returnedHeader.Id);
                if (htKnownMessages.TryGetValue(key, out record) && record.IsNew != returnedHeader.IsNew)
                {
                    record.IsNew = returnedHeader.IsNew;
                    toSave.Add(record);
                }
            }
            
            return toSave.ToArray();            
        }

		/// <summary>
		/// Returns both the records to save and, through the out array, the HICs that gained a
		/// mailbox. Known mailboxes are included only when their name or description changed.
		/// Stored A1 unchanged with returned A1, A2 and B1 yields A2 and B1 plus the HICs A and B.
		/// </summary>
		private static IMailboxRecord[] GetMailboxesToSave (
            List<IMailboxRecord> knownMailboxes,
            List<PortalMailbox> returnedMailboxes,
            IMailboxMessagePersistor persistor, out string[] hicsWithNewMailboxesFound)
        {
            Dictionary<MailboxIdentification, IMailboxRecord> htKnownMailboxes = new Dictionary<MailboxIdentification, IMailboxRecord>(knownMailboxes.Count);
            foreach (IMailboxRecord record in knownMailboxes)
            {
                htKnownMailboxes.Add(new MailboxIdentification(record.HICCode, record.MailboxID), record);
            }

            List<IMailboxRecord> newMailboxes = new List<IMailboxRecord>();
            List<string> newMailboxesHics = new List<string>();
            // Used as a set so that each HIC is listed once in hicsWithNewMailboxesFound, even
            // when it has several new mailboxes.
            Dictionary<string, string> htMailboxes = new Dictionary<string, string>();
            foreach (PortalMailbox returnedMailbox in returnedMailboxes)
            {
                MailboxIdentification key = new MailboxIdentification(returnedMailbox.HicCode, returnedMailbox.Id);
                IMailboxRecord record;
                if (htKnownMailboxes.TryGetValue(key, out record))
                {
                    if (record.Name != returnedMailbox.Name || record.Description != returnedMailbox.Description)
                    {
                        record.Name = returnedMailbox.Name;
                        record.Description = returnedMailbox.Description;
                        newMailboxes.Add(record);
                    }
                }
                else
				{
                    record = persistor.CreateMailboxRecord();
                    record.HICCode = returnedMailbox.HicCode;
                    record.MailboxID = returnedMailbox.Id;
                    record.Name = returnedMailbox.Name;
                    record.Description = returnedMailbox.Description;

                    newMailboxes.Add(record);

                    if (!htMailboxes.ContainsKey(returnedMailbox.HicCode))
                    {
                        htMailboxes[returnedMailbox.HicCode] = returnedMailbox.HicCode;
                        newMailboxesHics.Add(returnedMailbox.HicCode);
                    }
                }
            }

            hicsWithNewMailboxesFound = newMailboxesHics.ToArray();

            return newMailboxes.ToArray();
        }

		/// <summary>
		/// Must be set before DownloadMessages or MarkMessagesAsRead. Remembered signing
		/// certificates are written into it.
		/// </summary>
		public PortalZpSettings Settings { get; set; }
		
		/// <summary>
		/// Messages prepared for download, keyed by HIC and id. Set only while a download round
		/// runs and cleared when the dialog ends.
		/// </summary>
		private Dictionary<MessageIdentification, IMailboxMessageRecord> _messageRecords;
		/// <summary>
		/// The records being marked as read. Set by MarkMessagesAsRead and cleared when the dialog
		/// ends.
		/// </summary>
		private IMailboxMessageInfoRecord[] _messageInfoRecords;
	}
	
	/// <summary>
	/// Tato třída obsahuje obslužné metody pro další práci s dialogy. Asi spíše jde o Form věci.
	/// </summary>
	internal class MailboxTaskForm : FormBase
	{
        /// <summary>
        /// Designer container. Dispose releases it only when it is not null.
        /// </summary>
        private IContainer components;
		
		/// <summary>
		/// Konstruktor formu.
		/// </summary>
		public MailboxTaskForm()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Tato vlastnost reprezentuje úkol zobrazovaný v tomto dialogu.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MailboxTask Task
		{
			// The property delegates to the embedded viewer, so the form itself holds no copy of
			// the task.
			get {	return this.mailboxTaskViewer.Task;	}
			set {	this.mailboxTaskViewer.Task = value;	}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit dispose, not during finalization, and
			// the base form is always disposed after them.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.mailboxTaskViewer = new MailboxTaskViewer();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.btnClose = new System.Windows.Forms.Button();
			this.pnlBottom.SuspendLayout();
			this.SuspendLayout();

			this.mailboxTaskViewer.AutoScroll = true;
			this.mailboxTaskViewer.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (237)))), ((int) (((byte) (244)))), ((int) (((byte) (255)))));
			this.mailboxTaskViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mailboxTaskViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
			this.mailboxTaskViewer.Location = new System.Drawing.Point(8, 8);
			this.mailboxTaskViewer.Margin = new System.Windows.Forms.Padding(2);
			this.mailboxTaskViewer.MinimumSize = new System.Drawing.Size(440, 350);
			this.mailboxTaskViewer.Name = "mailboxTaskViewer";
			this.mailboxTaskViewer.Size = new System.Drawing.Size(490, 394);
			this.mailboxTaskViewer.TabIndex = 1;

			this.pnlBottom.Controls.Add(this.btnClose);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(8, 402);
			this.pnlBottom.Margin = new System.Windows.Forms.Padding(2);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(490, 40);
			this.pnlBottom.TabIndex = 0;

			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnClose.DialogResult = DialogResult.OK;
			this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
			this.btnClose.Location = new System.Drawing.Point(416, 5);
			this.btnClose.Margin = new System.Windows.Forms.Padding(2);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 24);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "&Zavřít";
			this.btnClose.UseVisualStyleBackColor = true;

			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (237)))), ((int) (((byte) (244)))), ((int) (((byte) (255)))));
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(506, 442);
			this.Controls.Add(this.mailboxTaskViewer);
			this.Controls.Add(this.pnlBottom);
			this.MinimumSize = new System.Drawing.Size(500, 450);
			this.Name = "MailboxTaskForm";
			this.Padding = new System.Windows.Forms.Padding(8, 8, 8, 0);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "eDávky - úkol schránek";
			this.pnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Viewer created in InitializeComponent. It fills the form above the bottom panel, which
		/// holds the close button.
		/// </summary>
		private MailboxTaskViewer mailboxTaskViewer;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Button btnClose;
	}
}
