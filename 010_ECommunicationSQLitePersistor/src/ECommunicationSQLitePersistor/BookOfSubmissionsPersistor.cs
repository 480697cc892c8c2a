namespace ECommunicationSQLitePersistor
{
    using ECommunication.BookOfSubmissions;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlTypes;
    using System.Diagnostics;

    /// <summary>
    /// Persistor pro objekty v logickém rozhraní BOS.
    /// </summary>
    class BookOfSubmissionsPersistor : IBookOfSubmissionsPersistor3
    {
        /// <summary>
        /// Debugovací přepínač pro rozhranní BookOfSubmissionsPersistor.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(
            "bookofsubmissionspersistor",
            "Protokoluje rozhranni " + typeof(BookOfSubmissionsPersistor).ToString(),
            "1");

        /// <summary>
        /// Správce databáze použitý internálně tímto objektem.
        /// </summary>
        IDatabaseManager databaseManager;


        /// <summary>
        /// Objekt podporuje zadávání seznamu požadovaných Uid do filtru.
        /// </summary>
        public bool PagedGridSupport
        {
            // Returns false, so this persistor does not take a list of requested Uids in the
            // filter.
            get { return false; }
        }

        internal BookOfSubmissionsPersistor(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        #region IBookOfSubmissionsPersistor Members
        /// <summary>
        /// Načte plné informace o knize podání a připojených přílohách.
        /// </summary>
        /// <param name="uniqueID">Identifikátor požadované knihy podání.</param>
        /// <param name="dbTransactionContext">Databázový transakční kontext. Tato hodnota je dodána z volající vrstvy jako argument, který by měl být posléze předán do všech volaných metod databázové vrstvy. Pokud je <b>null</b>, databázová vrstva pracuje v takovém režimu, že si sama vytvoří databázový transakční kontext a po proběhnutí celé požadované operace jej uzavře. V této vrstvě je hodnota dbTransactionContext využívaná.</param>
        /// <returns>Vrací načtený objekt nebo null v případě, že v databázi není název podání s takovým identifikátorem.</returns>
        public IBookOfSubmissionsRecord Load(string uniqueID, object dbTransactionContext)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Load|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), uniqueID));


            // A null or empty id is rejected with ArgumentNullException before parsing is
            // attempted.
            if (string.IsNullOrEmpty(uniqueID)) { throw new System.ArgumentNullException("uniqueID"); }


            #region 1. parse the uniqueID string, throw exception if it's not in a valid format

            Guid? guid = null;
            try
            {
                // The Guid constructor reports a bad format with FormatException or
                // OverflowException. Both are caught here so that guid stays null and the caller
                // gets a single ArgumentException.
                guid = new Guid(uniqueID);
            }
            catch (System.FormatException)
            { }
            catch (System.OverflowException)
            { }

            if (!guid.HasValue) { throw new System.ArgumentException(string.Format("Format of the filter UniqueID '{0}' is invalid.", uniqueID)); }
            #endregion



            BookOfSubmissionsRecord dbVal;

            // When no record exists, the method returns null rather than throwing.
            if (!databaseManager.BookOfSubmissions_TryGetDetail(guid.Value, out dbVal))
            {
                dbVal = null;
            }

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Load", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            return dbVal;
        }

        /// <summary>
        /// Načte do pole část informací o kniahc podání z databáze (bez připojených příloh).
        /// </summary>
        /// <param name="filter">Objekt definující, která data se mají vracet.</param>
        /// <param name="dbTransactionContext">Databázový transakční kontext. Tato hodnota je dodána z volající vrstvy jako argument, který by měl být posléze předán do všech volaných metod databázové vrstvy. Pokud je <b>null</b>, databázová vrstva pracuje v takovém režimu, že si sama vytvoří databázový transakční kontext a po proběhnutí celé požadované operace jej uzavře. V této vrstvě je hodnota dbTransactionContext využívaná.</param>
        /// <returns>Pole načtených dat.</returns>
        public IBookOfSubmissionsRecordInfo[] LoadInfoRecords(IBookOfSubmissionsFilter filter, object dbTransactionContext)
        {
            // Filters of the first interface version are copied into a version 2 filter.
            // SubmissionType is set to NONE, so these callers never filter by type.
            return this.LoadInfoRecords2(
                BOSFilter.Create(filter),
                dbTransactionContext);
        }

        /// <summary>
        /// Načte do pole část informací o kniahc podání z databáze (bez připojených příloh).
        /// </summary>
        /// <param name="filter">Objekt definující, která data se mají vracet.</param>
        /// <param name="dbTransactionContext">Databázový transakční kontext. Tato hodnota je dodána z volající vrstvy jako argument, který by měl být posléze předán do všech volaných metod databázové vrstvy. Pokud je <b>null</b>, databázová vrstva pracuje v takovém režimu, že si sama vytvoří databázový transakční kontext a po proběhnutí celé požadované operace jej uzavře. V této vrstvě je hodnota dbTransactionContext využívaná.</param>
        /// <returns>Pole načtených dat.</returns>
        public IBookOfSubmissionsRecordInfo[] LoadInfoRecords2(IBookOfSubmissionsFilter2 filter, object dbTransactionContext)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+LoadInfoRecords|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), filter != null ? filter.UniqueID : null));

            #region 1. validate and parse the filter values
            Guid? uniqueID = null;
            int? year = null;
            if (filter != null)
            {
                if (!string.IsNullOrEmpty(filter.UniqueID))
                {
                    try
                    {
                        // A non-empty UniqueID that fails to parse is turned into an
                        // ArgumentException below, not ignored. A valid UniqueID replaces the full
                        // scan with a single lookup.
                        uniqueID = new Guid(filter.UniqueID);
                    }
                    catch (System.FormatException)
                    { }
                    catch (System.OverflowException)
                    { }

                    if (!uniqueID.HasValue) { throw new System.ArgumentException(string.Format("Format of the filter UniqueID '{0}' is invalid.", filter.UniqueID)); }
                }

                if (!string.IsNullOrEmpty(filter.Year))
                {
                    int itmp;
                    if (!int.TryParse(filter.Year, out itmp)) { throw new System.ArgumentException(string.Format("Format of the filter year '{0}' is invalid.", filter.Year)); }
                    // The year must fit the SQL date range, 1753 through 9999. For example, "1700"
                    // is rejected even though it parses as a number.
                    if ((itmp < SqlDateTime.MinValue.Value.Year) || (itmp > SqlDateTime.MaxValue.Value.Year)) { throw new System.ArgumentException(string.Format("Value of the filter year '{0}' is out of range.", filter.Year)); }
                    year = itmp;
                }
            }
            #endregion



            List<BookOfSubmissionsRecordInfo> dbVals = new List<BookOfSubmissionsRecordInfo>();
            BookOfSubmissionsRecordInfo dbVal;

            // With a GUID, at most one record is read. Without one, every record is loaded and
            // then filtered in memory.
            if (uniqueID.HasValue)
            {
                if (databaseManager.BookOfSubmissionsRecordInfo_TryGetDetail(uniqueID.Value, out dbVal))
                {
                    dbVals.Add(dbVal);
                }
            }
            else
            {
                dbVals.AddRange(databaseManager.BookOfSubmissionInfos_GetAll());
            }

            #region 2. remove not matching values from the collection

            if (filter != null)
            {
                // The single-record lookup above already returned only this GUID. This check keeps
                // the result restricted if the lookup path changes.
                if (uniqueID.HasValue) { dbVals.RemoveAll(X => X.GUID != uniqueID.Value); }

                // Text filters require a whole-value match and ignore case, using the current
                // culture. An empty or null filter value leaves the list unfiltered. Filters are
                // applied one after another, so their effects combine with AND.
                if (!string.IsNullOrEmpty(filter.HCPCode)) { dbVals.RemoveAll(X => string.Compare(X.HCPCode, filter.HCPCode, true) != 0); }
                if (!string.IsNullOrEmpty(filter.HICCode)) { dbVals.RemoveAll(X => string.Compare(X.HICCode, filter.HICCode, true) != 0); }
                if (!string.IsNullOrEmpty(filter.HCPPersonName)) { dbVals.RemoveAll(X => string.Compare(X.HCPPersonName, filter.HCPPersonName, true) != 0); }
                if (!string.IsNullOrEmpty(filter.Creator)) { dbVals.RemoveAll(X => string.Compare(X.Creator, filter.Creator, true) != 0); }
                if (!string.IsNullOrEmpty(filter.SubmissionID)) { dbVals.RemoveAll(X => string.Compare(X.SubmissionID, filter.SubmissionID, true) != 0); }
                // The year is compared against the calendar year of Created.
                if (year.HasValue) { dbVals.RemoveAll(X => X.Created.Year != year.Value); }


                // Each state flag is an inclusion switch. When a flag is false, records in that
                // state are removed. States that no flag covers are always kept. Note that
                // StateCancelledByUser maps to CancelledByUser and StateReadyToSend maps to ReadyToSend.
                if (!filter.StateCancelledByUser) { dbVals.RemoveAll(X => X.State == SubmissionStateEnum.CancelledByUser); }
                if (!filter.StateDeleted) { dbVals.RemoveAll(X => X.State == SubmissionStateEnum.Deleted); }
                if (!filter.StateReadyToSend) { dbVals.RemoveAll(X => X.State == SubmissionStateEnum.ReadyToSend); }
                if (!filter.StateSentOK) { dbVals.RemoveAll(X => X.State == SubmissionStateEnum.SentOK); }
                if (!filter.StateServerReturnedError) { dbVals.RemoveAll(X => X.State == SubmissionStateEnum.ServerReturnedError); }
                if (!filter.StateSendingFailed) { dbVals.RemoveAll(X => X.State == SubmissionStateEnum.SendingFailed); }
                if (!filter.StateSavedToDisk) { dbVals.RemoveAll(X => X.State == SubmissionStateEnum.SavedToDisk); }
                if (!filter.StatePartiallySentOK) { dbVals.RemoveAll(X => X.State == SubmissionStateEnum.PartiallySentOK); }
                if (!filter.StateManuallyMarkedAsSent) { dbVals.RemoveAll(X => X.State == SubmissionStateEnum.ManuallyMarkedAsSent); }

                if (filter.SubmissionType != ECommunication.SubmissionTypeFilterEnum.NONE)
                {
                    // The filter value and the record's RequestType are compared as integers. This
                    // only works while both enums use the same numeric values for the same types.
                    dbVals.RemoveAll(X => (int)X.RequestType != (int)filter.SubmissionType);
                }
            }
            #endregion


            #region 3. load dependant values
            // Dependent data is loaded in one of two ways. A single match queries its own messages
            // and attachment count directly. Several matches use two bulk loads so that the
            // database is not queried once per record.
            if (dbVals.Count == 1)
            {
                BookOfSubmissionsRecordInfo dbVal0 = dbVals[0];

                if (!string.IsNullOrEmpty(dbVal0.SubmissionID))
                {
                    // load messages
                    BookOfSubmissionMessages messages = new BookOfSubmissionMessages();
                    if (!string.IsNullOrEmpty(dbVal0.SubmissionID))
                    {
                        foreach (MessageInfo messageInfo in databaseManager.MailboxMessageInfo_GetMsgsForSubmission(dbVal0.SubmissionID))
                        {
                            messages.Add(messageInfo);
                        }
                    }
                    dbVal0.Messages = messages;
                }

                // load attachment count
                dbVal0.AttachmentsCount = databaseManager.BookOfSubmissionAttachment_GetCountForSubmission(dbVal0.GUID);
            }
            else if (dbVals.Count > 1)
            {
                /* Bulk load of messages and attachment counts is optimized because the number of
                 * messages in inbox (used a N*M search criteria which is not indexed.) */
                Dictionary<string, BookOfSubmissionMessages> messages = this.getMessages(dbTransactionContext);
                // Keys are submission GUIDs and values are attachment counts. A record missing
                // from this table keeps its AttachmentsCount unchanged.
                Dictionary<Guid, int> attachmentCounts = databaseManager.BookOfSubmissionAttachment_CreateBookOfSubmissionCountPivotTable();
                
                foreach (BookOfSubmissionsRecordInfo info in dbVals)
                {
                    if (messages.Count > 0 && info.SubmissionID != null && messages.ContainsKey(info.SubmissionID))
                    {
                        // the optimized bulk-loaded version is being used
                        info.Messages = messages[info.SubmissionID];
                    }

                    if (attachmentCounts.ContainsKey(info.GUID))
                    {
                        // the optimized bulk-loaded version is being used
                        info.AttachmentsCount = attachmentCounts[info.GUID];
                    }
                }
            }
            #endregion

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadInfoRecords", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            return dbVals.ToArray();
        }
        /// <summary>
        /// Reads every message once and groups the messages by SubmissionID. This supports the bulk
        /// path of LoadInfoRecords2.
        /// </summary>
        internal Dictionary<string, BookOfSubmissionMessages> getMessages(object dbTransactionContext)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+GetMessages", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            Dictionary<string, BookOfSubmissionMessages> messages = new Dictionary<string, BookOfSubmissionMessages>();

            foreach (MessageInfo messageInfo in databaseManager.MessagesInfos_GetAll())
            {
                addMessageInfoToDictionary(messages, messageInfo);
            }

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-GetMessages", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            return messages;
        }
        /// <summary>
        /// Appends the message to the list for its SubmissionID and creates the list on first use,
        /// so messages keep the order in which they were read. Messages without a SubmissionID are
        /// skipped.
        /// </summary>
        internal void addMessageInfoToDictionary(Dictionary<string, BookOfSubmissionMessages> messages,MessageInfo message)
        {
            if (string.IsNullOrEmpty(message.SubmissionID)) { return; }

            if (messages.ContainsKey(message.SubmissionID))
            {
                messages[message.SubmissionID].Add(message);
            }
            else
            {
                BookOfSubmissionMessages newList = new BookOfSubmissionMessages();
                newList.Add(message);
                messages.Add(message.SubmissionID, newList);
            }
        }

        /// <summary>
        /// Načte roky, ve kterých jsou v databázi nějaké podání.
        /// </summary>
        /// <returns>Pole načtených dat.</returns>
        public string[] LoadYears()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+LoadYears", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            #region 1. load all required columns
            ColumnsMap<Schema.BookOfSubmissionsColumns> colmap = new ColumnsMap<Schema.BookOfSubmissionsColumns>
                (
                    new string[]
                    {
                        Schema.BookOfSubmissionsColumns.GUID.ToString(),
                        Schema.BookOfSubmissionsColumns.Created.ToString(),
                    }
                );
            #endregion

            #region 3. resolve values
            // The dictionary is used as a set, so each year appears once, however many submissions
            // it has.
            Dictionary<int, bool> yearsPresent = new Dictionary<int, bool>();
            foreach (BookOfSubmissionsRecordInfo dbVal in databaseManager.BookOfSubmissionInfos_GetAll())
            {
                yearsPresent[dbVal.Created.Year] = true;
            }

            int[] years = new int[yearsPresent.Keys.Count];
            yearsPresent.Keys.CopyTo(years, 0);
            // Years are sorted as integers before being converted to strings, so the order stays
            // numeric. For example, 999 comes before 1000.
            Array.Sort(years);

            string[] strDbVals = Array.ConvertAll<int, string>(years, new Converter<int, string>(delegate(int X) { return X.ToString(); }));

            #endregion

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadYears", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            return strDbVals;
        }

        /// <summary>
        /// Načte HCP kódy, pro které jsou v databázi nějaké záznamy v tabulce běžných hržitelů.
        /// </summary>
        /// <returns>Pole načtených dat.</returns>
        public string[] LoadHCPCodes()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+LoadHCPCodes", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            // Distinct values are case-sensitive here: "ab" and "AB" are both listed. Null and
            // empty codes are left out. The list is sorted with the default string comparison.
            Dictionary<string, bool> distinctVals = new Dictionary<string, bool>();
            foreach (BookOfSubmissionsRecordInfo dbVal in databaseManager.BookOfSubmissionInfos_GetAll())
            {
                if (!string.IsNullOrEmpty(dbVal.HCPCode))
                {
                    distinctVals[dbVal.HCPCode] = true;
                }
            }

            string[] list = new string[distinctVals.Keys.Count];
            distinctVals.Keys.CopyTo(list, 0);
            System.Array.Sort(list);

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadHCPCodes", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            return list;
        }


        /// <summary>
        /// Načte HIC kódy, pro které jsou v databázi nějaké záznamy v tabulce běžných hržitelů.
        /// </summary>
        /// <returns>Pole načtených dat.</returns>
        public string[] LoadHICCodes()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+LoadHICCodes", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            Dictionary<string, bool> distinctVals = new Dictionary<string, bool>();
            foreach (BookOfSubmissionsRecordInfo dbVal in databaseManager.BookOfSubmissionInfos_GetAll())
            {
                if (!string.IsNullOrEmpty(dbVal.HICCode))
                {
                    distinctVals[dbVal.HICCode] = true;
                }
            }

            string[] list = new string[distinctVals.Keys.Count];
            distinctVals.Keys.CopyTo(list, 0);
            System.Array.Sort(list);

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadHICCodes", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            return list;
        }

        /// <summary>
        /// Načte jména osob, pro které jsou v databázi nějaké záznamy v tabulce běžných hržitelů.
        /// </summary>
        /// <returns>Pole načtených dat.</returns>
        public string[] LoadHCPPeople()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+LoadHCPPeople", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            Dictionary<string, bool> distinctVals = new Dictionary<string, bool>();
            foreach (BookOfSubmissionsRecordInfo dbVal in databaseManager.BookOfSubmissionInfos_GetAll())
            {
                if (!string.IsNullOrEmpty(dbVal.HCPPersonName))
                {
                    distinctVals[dbVal.HCPPersonName] = true;
                }
            }

            string[] list = new string[distinctVals.Keys.Count];
            distinctVals.Keys.CopyTo(list, 0);
            System.Array.Sort(list);

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-LoadHCPPeople", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            return list;
        }

        /// <summary>
        /// Uloží plné informace o kniznách podání a připojených přílohách.
        /// </summary>
        /// <param name="record">Ukládaný objekt.</param>
        /// <param name="dbTransactionContext">Databázový transakční kontext. Tato hodnota je dodána z volající vrstvy jako argument, který by měl být posléze předán do všech volaných metod databázové vrstvy. Pokud je <b>null</b>, databázová vrstva pracuje v takovém režimu, že si sama vytvoří databázový transakční kontext a po proběhnutí celé požadované operace jej uzavře. V této vrstvě je hodnota dbTransactionContext využívaná.</param>
        public void Save(IBookOfSubmissionsRecord record, object dbTransactionContext)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|+Save", ssIntf.DisplayName, DateTime.Now.ToString("s")));


            // The record itself is written before its attachments. The attachment step then reads
            // the stored attachments by this record's GUID.
            databaseManager.BookOfSubmissions_Set(record);

            //
            // edit attachmnets
            //
            if (!string.IsNullOrEmpty(record.UniqueID))
            {
                // The comparer first reads the stored attachments, then merges the record's
                // attachments by Order, and finally writes the kept and new ones.
                BookOfSumbissionAttachmentsComparer comparer = new BookOfSumbissionAttachmentsComparer(new Guid(record.UniqueID));
                comparer.Load(databaseManager);
                comparer.UpdateWith(record.Attachments);
                comparer.Save(databaseManager);
            }


            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|{1}|-Save", ssIntf.DisplayName, DateTime.Now.ToString("s")));
        }

        /// <summary>
        /// Metoda použitá pro vytvoření objektu BookOfSubmissionsRecord ve vrstvách používajících toto rozhraní (jsou-li v nich obsaženy prvky DataSetu).
        /// </summary>
        /// <returns>Vrací nově vytvořený objekt BookOfSubmissionsRecord.</returns>
        public IBookOfSubmissionsRecord CreateBookOfSubmissionsRecord()
        {
            return new ECommunicationSQLitePersistor.BookOfSubmissionsRecord();
        }

        #endregion

        class BOSFilter : ECommunication.BookOfSubmissions.IBookOfSubmissionsFilter2
        {
            public static BOSFilter Create(IBookOfSubmissionsFilter filter)
            {
                // Every field of the older filter is copied as it is. Only SubmissionType, which
                // the old interface lacks, is fixed to NONE. The filter argument must not be null,
                // because its properties are read without a check.
                return new BOSFilter()
                {
                    HCPPersonName = filter.HCPPersonName,
                    HCPCode = filter.HCPCode,
                    HICCode = filter.HICCode,
                    Year = filter.Year,
                    StateSentOK = filter.StateSentOK,
                    StatePartiallySentOK = filter.StatePartiallySentOK,
                    StateServerReturnedError = filter.StateServerReturnedError,
                    StateReadyToSend = filter.StateReadyToSend,
                    StateCancelledByUser = filter.StateCancelledByUser,
                    StateDeleted = filter.StateDeleted,
                    StateSendingFailed = filter.StateSendingFailed,
                    StateSavedToDisk = filter.StateSavedToDisk,
                    StateManuallyMarkedAsSent = filter.StateManuallyMarkedAsSent,
                    UniqueID = filter.UniqueID,
                    Creator = filter.Creator,
                    SubmissionID = filter.SubmissionID,
                    SubmissionType = ECommunication.SubmissionTypeFilterEnum.NONE
                };
            }

            #region IBookOfSubmissionsFilter2 Members

            public string HCPPersonName
            {
                get;
                set;
            }

            public string HCPCode
            {
                get;
                set;
            }

            public string HICCode
            {
                get;
                set;
            }

            public string Year
            {
                get;
                set;
            }

            public bool StateSentOK
            {
                get;
                set;
            }

            public bool StatePartiallySentOK
            {
                get;
                set;
            }

            public bool StateServerReturnedError
            {
                get;
                set;
            }

            public bool StateReadyToSend
            {
                get;
                set;
            }

            public bool StateCancelledByUser
            {
                get;
                set;
            }

            public bool StateDeleted
            {
                get;
                set;
            }

            public bool StateSendingFailed
            {
                get;
                set;
            }

            public bool StateSavedToDisk
            {
                get;
                set;
            }

            public bool StateManuallyMarkedAsSent
            {
                get;
                set;
            }

            public string UniqueID
            {
                get;
                set;
            }

            public string Creator
            {
                get;
                set;
            }

            public string SubmissionID
            {
                get;
                set;
            }

            public ECommunication.SubmissionTypeFilterEnum SubmissionType
            {
                get;
                set;
            }

            #endregion
        }

        public IBosInfoList LoadInfoRecords(BosListStatus2 status, ListSelector selector, object dbTransactionContext)
        {
            // The paged list overload is not supported by this persistor and always throws.
            throw new NotSupportedException();
        }
    }
}
