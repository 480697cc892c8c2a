/*
 * Loads Book of Submissions records from the ecommunication schema in PostgreSQL one page at a
 * time, along with the distinct lookup values and years used for filtering. LoadInfoRecords checks
 * the request and turns the caller's filter into a Filter with ConvertFilter. It then runs
 * LoadInfoRecordsInternal in the supplied ATransaction, or in one it opens and commits itself.
 * LoadInfoRecordsInternal fetches a page with LoadInfoRecordsRaw, which limits the query to rows
 * past a reference item via CreateFilterByReferenceItem and sorts with GetOrderByClause; it may
 * pad a short page from the opposite direction, then attaches mailbox messages grouped by
 * SubmissionID from LoadMessages. Generated SQL is traced through the static ssIntf switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Data;
using System.Globalization;   // InvariantCulture
using Npgsql;
using DbObjectsPg;
using ECommunication;
using ECommunication.BookOfSubmissions;
using Zalnerix.Data;
using Zalnerix;

namespace Sollaza.EDavkyPersistence.BookOfSubmissions
{
    /// <summary>
    /// Holds no instance fields, only the static ssIntf switch; every query runs on the
    /// ATransaction passed to it.
    /// </summary>
    internal class BookOfSubmissionsPersistor
    {
        /// <summary>
        /// Distinct hcpcode values in database sort order, read within the caller's transaction;
        /// see LoadDistinctList for how missing values appear.
        /// </summary>
        public string[] LoadHCPCodes(ATransaction t)
        {
            return LoadDistinctList(t, "hcpcode");
        }

        /// <summary>
        /// Distinct username values; LoadMessages' subquery exposes the same column as
        /// HCPPersonName for filtering.
        /// </summary>
        public string[] LoadHCPPeople(ATransaction t)
        {
            return LoadDistinctList(t, "username");
        }

        /// <summary>
        /// Distinct hiccode values, read within the caller's transaction t.
        /// </summary>
        public string[] LoadHICCodes(ATransaction t)
        {
            return LoadDistinctList(t, "hiccode");
        }

        /// <summary>
        /// Paged loading: validates status and selector, converts status.Filter, and returns Items
        /// for the requested page plus AdditionalItems that pad a short page. The page, the padding
        /// and the message lookup all run in one transaction.
        /// </summary>
        public IBosInfoList LoadInfoRecords(BosListStatus2 status, ListSelector selector, Object dbTransactionContext)
        {
            // argument checking:
            if (status == null) throw new ArgumentNullException("status");
            // Order drives both ORDER BY and the keyset condition, so it needs at least one
            // non-null sort key.
            if (status.Order == null) throw new ArgumentException("status.Order is null");
            if (status.Order.Length < 1) throw new ArgumentException("status.Order must be non-empty array");

            if (Array.Exists(status.Order, D => D == null)) throw new ArgumentException("status.Order contains null item");

            if (selector == null) throw new ArgumentNullException("selector");
            // RequestedLength becomes the SQL LIMIT; zero is accepted and yields an empty page.
            if (selector.RequestedLength < 0) throw new ArgumentException(string.Format("Wrong value '{0}' of selector.RequestedLength", selector.RequestedLength));
            // An ExtendToLength of zero turns padding off, because LoadInfoRecordsInternal pads
            // only when the page is shorter than ExtendToLength.
            if (selector.ExtendToLength < 0)  throw new ArgumentException(string.Format("Wrong value '{0}' of selector.ExtendToLength", selector.ExtendToLength));
            // Example: RequestedLength 20 with ExtendToLength 10 is rejected; 20 with 50 allows up
            // to 30 padding rows.
            if (selector.ExtendToLength > 0 && selector.ExtendToLength < selector.RequestedLength) throw new ArgumentException(string.Format("selector.ExtendToLength ({0}) must be >= selector.RequestedLength ({1})", selector.ExtendToLength, selector.RequestedLength));
            // CreateFilterByReferenceItem pairs ReferenceItemValues[i] with Order[i], so the
            // arrays must line up; a null array means paging from the start with no keyset
            // condition.
            if (selector.ReferenceItemValues != null && selector.ReferenceItemValues.Length != status.Order.Length)  throw new ArgumentException(string.Format("Length of array 'selector.ReferenceItemValues' is {0}. It has to be the same length as status.Order, which is {1}.", selector.ReferenceItemValues.Length, status.Order.Length));
            // The context is typed object; only null or an ATransaction is accepted, and a
            // supplied transaction is used without being committed here.
            if (dbTransactionContext != null && !(dbTransactionContext is ATransaction)) throw new ArgumentException("dbTransactionContext must be ATransaction or NULL");

            // final filter:
            Filter filter = ConvertFilter(status.Filter);

            // load records:
            IBosInfoList resList;
            if (dbTransactionContext != null) {
                // use existing transaction
                resList = LoadInfoRecordsInternal(filter, status.Order, selector, (ATransaction)dbTransactionContext);
            } else {
                // start (and finish) new transaction
                using (ATransaction t = AConnection.BeginTransaction()) {
                    resList = LoadInfoRecordsInternal(filter, status.Order, selector, t);
                    // Commit runs only after a successful load; an exception leaves the using
                    // block without reaching Commit.
                    t.Commit();
                }
            }

            // return results:
            return resList;
        }

        /// <summary>
        /// Returns the calendar years found in Created or SentDate, ascending; UNION already drops
        /// years present in both columns, and null dates give null years, which are skipped.
        /// </summary>
        public string[] LoadYears(ATransaction t)
        {
            string sql = @"
            SELECT DISTINCT date_part('year',Created) as rok FROM ecommunication.BookOfSubmissions
            union
            SELECT DISTINCT date_part('year',SentDate) as rok FROM ecommunication.BookOfSubmissions
            ";

            List<Object> res = new List<Object>();
            using (NpgsqlDataReader dr = new NpgsqlCommand(sql, t.Connection, (Npgsql.NpgsqlTransaction)t).ExecuteReader())
            {
                while (dr.Read())
                    if (!(dr["rok"] is DBNull)) res.Add(dr["rok"]);
            }
            // All boxed values come from one SQL column, so the default comparer can order them;
            // sorting before ToString keeps the order numeric rather than textual.
            res.Sort();

            return res.Select(o => o.ToString()).ToArray();
        }

        /// <summary>
        /// Groups messages by SubmissionID and creates the list the first time an ID appears;
        /// messages with a null or empty SubmissionID are dropped because no submission could be
        /// matched to them.
        /// </summary>
        static void AddMessageInfoToDictionary(Dictionary<string, BookOfSubmissionMessages> messages, MessageInfo message)
        {
            if (!string.IsNullOrEmpty(message.SubmissionID))
            {
                BookOfSubmissionMessages existingValue;
                if (messages.TryGetValue(message.SubmissionID, out existingValue))
                {
                    existingValue.Add(message);
                }
                else
                {
                    BookOfSubmissionMessages list = new BookOfSubmissionMessages();
                    list.Add(message);

                    messages.Add(message.SubmissionID, list);
                }
            }
        }

        /// <summary>
        /// Translates the UI filter into a Filter. Each non-empty text field, the year and UniqueID
        /// are ANDed together, the state flags form their own condition, and a SubmissionType other
        /// than NONE adds a RequestType check. A null input returns null, which LoadInfoRecordsRaw
        /// treats as no WHERE clause.
        /// </summary>
        private static Filter ConvertFilter(IBookOfSubmissionsFilter2 filter)
        {
            Filter resultFilter = null;
            if (filter != null)
            {
                if (!string.IsNullOrEmpty(filter.Creator))
                {
                    resultFilter &= new Filter("Creator", Operator.je_rovne, filter.Creator);
                }

                if (!string.IsNullOrEmpty(filter.HCPPersonName))
                {
                    resultFilter &= new Filter("HCPPersonName", Operator.je_rovne, filter.HCPPersonName);
                }

                if (!string.IsNullOrEmpty(filter.HICCode))
                {
                    resultFilter &= new Filter("HICCode", Operator.je_rovne, filter.HICCode);
                }

                if (!string.IsNullOrEmpty(filter.HCPCode))
                {
                    resultFilter &= new Filter("HCPCode", Operator.je_rovne, filter.HCPCode);
                }

                if (!string.IsNullOrEmpty(filter.Year))
                {
                    int yearValue = 0;
                    // A Year that is not an integer makes the whole load fail with
                    // ArgumentException rather than being ignored.
                    if (!int.TryParse(filter.Year, out yearValue))
                    {
                        throw new ArgumentException("filter.Year");
                    }

                    // Restricts Created to the range from 1 January to 31 December of the parsed
                    // year.
                    resultFilter &= new Filter("Created", Operator.datum_je_medzi,
                        new DateTime(yearValue, 1, 1),
                        new DateTime(yearValue, 12, 31));
                }

                if (!string.IsNullOrEmpty(filter.UniqueID))
                {
                    // new Guid throws FormatException when UniqueID is not a GUID string; the
                    // column is GUID, the same renaming EscapeColName applies to UniqueID.
                    resultFilter &= new Filter("GUID", Operator.je_rovne, new Guid(filter.UniqueID));
                }

                if (!string.IsNullOrEmpty(filter.SubmissionID))
                {
                    resultFilter &= new Filter("SubmissionID", Operator.je_rovne, filter.SubmissionID);
                }

                // filter4 ORs one Operator.je_rovne test for each selected state.
                Filter filter4 = null;
                if (filter.StateSentOK)
                {
                    filter4 |= new Filter("State", Operator.je_rovne, (int)SubmissionStateEnum.SentOK);
                }

                if (filter.StateServerReturnedError)
                {
                    filter4 |= new Filter("State", Operator.je_rovne, (int)SubmissionStateEnum.ServerReturnedError);
                }

                if (filter.StateReadyToSend)
                {
                    filter4 |= new Filter("State", Operator.je_rovne, (int)SubmissionStateEnum.ReadyToSend);
                }

                if (filter.StateCancelledByUser)
                {
                    filter4 |= new Filter("State", Operator.je_rovne, (int)SubmissionStateEnum.CancelledByUser);
                }

                if (filter.StateDeleted)
                {
                    filter4 |= new Filter("State", Operator.je_rovne, (int)SubmissionStateEnum.Deleted);
                }

                if (filter.StateSendingFailed)
                {
                    filter4 |= new Filter("State", Operator.je_rovne, (int)SubmissionStateEnum.SendingFailed);
                }

                if (filter.StateSavedToDisk)
                {
                    filter4 |= new Filter("State", Operator.je_rovne, (int)SubmissionStateEnum.SavedToDisk);
                }

                if (filter.StatePartiallySentOK)
                {
                    filter4 |= new Filter("State", Operator.je_rovne, (int)SubmissionStateEnum.PartiallySentOK);
                }

                if (filter.StateManuallyMarkedAsSent)
                {
                    filter4 |= new Filter("State", Operator.je_rovne, (int)SubmissionStateEnum.ManuallyMarkedAsSent);
                }

                // filter5 ANDs one Operator.je_rozne test for each unselected state. Example: with
                // only StateSentOK and StateDeleted set, filter4 holds two je_rovne tests (SentOK,
                // Deleted) and filter5 holds seven je_rozne tests, one for each other state.
                Filter filter5 = null;
                if (!filter.StateSentOK)
                {
                    filter5 &= new Filter("State", Operator.je_rozne, (int)SubmissionStateEnum.SentOK);
                }

                if (!filter.StateServerReturnedError)
                {
                    filter5 &= new Filter("State", Operator.je_rozne, (int)SubmissionStateEnum.ServerReturnedError);
                }

                if (!filter.StateReadyToSend)
                {
                    filter5 &= new Filter("State", Operator.je_rozne, (int)SubmissionStateEnum.ReadyToSend);
                }

                if (!filter.StateCancelledByUser)
                {
                    filter5 &= new Filter("State", Operator.je_rozne, (int)SubmissionStateEnum.CancelledByUser);
                }

                if (!filter.StateDeleted)
                {
                    filter5 &= new Filter("State", Operator.je_rozne, (int)SubmissionStateEnum.Deleted);
                }

                if (!filter.StateSendingFailed)
                {
                    filter5 &= new Filter("State", Operator.je_rozne, (int)SubmissionStateEnum.SendingFailed);
                }

                if (!filter.StateSavedToDisk)
                {
                    filter5 &= new Filter("State", Operator.je_rozne, (int)SubmissionStateEnum.SavedToDisk);
                }

                if (!filter.StatePartiallySentOK)
                {
                    filter5 &= new Filter("State", Operator.je_rozne, (int)SubmissionStateEnum.PartiallySentOK);
                }

                if (!filter.StateManuallyMarkedAsSent)
                {
                    filter5 &= new Filter("State", Operator.je_rozne, (int)SubmissionStateEnum.ManuallyMarkedAsSent);
                }

                // Both state conditions are ANDed into the result even when every flag is false;
                // filter4 then stays null and filter5 holds all nine je_rozne tests.
                resultFilter &= (filter4 & filter5);
                if (filter.SubmissionType != SubmissionTypeFilterEnum.NONE)
                {
                    // The SubmissionTypeFilterEnum value is compared as its integer against the
                    // RequestType column.
                    resultFilter &= new Filter("RequestType", Operator.je_rovne, (int)filter.SubmissionType);
                }
            }

            return resultFilter;
        }

        /// <summary>
        /// Builds the keyset condition that selects rows after the reference item in the given
        /// order. With includeReferenceItem and a single key, that key is compared with &gt;= or
        /// &lt;= against its reference value; otherwise it builds the lexicographic OR of (k1 = v1
        /// AND ... AND ki &gt; vi) for each i, plus the all-keys-equal alternative when the
        /// reference item is included. The order must already be reversed for backward loads, and
        /// referenceItemValues must have one value per sort key.
        /// </summary>
        private static Filter CreateFilterByReferenceItem(object[] referenceItemValues, ListSortDescriptor[] order, bool includeReferenceItem)
        {
            Filter res = null;

            // With a single key and the reference item included, one non-strict comparison is
            // enough, so the lexicographic expansion in the else branch is skipped.
            if (includeReferenceItem && order.Length == 1)
            {
                // generate e.g. (Name > 'John' OR (Name = 'John' AND Surname >= 'Doe')):
                for (int i = 0; i < order.Length; i++)
                {
                    string propName = order[i].PropertyName;
                    object val = referenceItemValues[i];
                    // A Messages key holds the reference's message list. It is compared in its
                    // ToString form against the MessageIDs column; for BookOfSubmissionMessages
                    // that form is the MessageIDs joined by ', '.
                    if (propName == "Messages") {
                        val = val == null ? (object)null : val.ToString();
                    } else if (propName == "TotalSum" && val is decimal && (decimal)val < 0) {
                        // submission without provided TotalAmountSum gets 'decimal.MinValue' from DB persistor,
                        // but we need to treat that as DBNull
                        val = null;
                    } else if (val is DateTime) {
                        // FromOADate(0) is the value stored for a missing date, so a reference
                        // holding it is treated as having no value.
                        if (DateTime.FromOADate(0).Equals(val)) {
                            // submission without SentDate gets 'DateTime.MinValue' from DB persistor,
                            // but we need to treat that as DBNull
                            val = null;
                        }
                    }

                    // Renaming happens after the special cases because they test the property
                    // name, not the column name.
                    propName = EscapeColName(propName);

                    Operator compareOperator;
                    // Ascending keys take Operator.je_vacsie_rovne and descending ones
                    // Operator.je_mensie_rovne; for backward loads the order was already flipped,
                    // so the same rule walks the other way.
                    if (order[i].SortDirection == System.ComponentModel.ListSortDirection.Ascending)
                    {
                        compareOperator = Operator.je_vacsie_rovne;
                    }
                    else
                    {
                        compareOperator = Operator.je_mensie_rovne;
                    }

                    // With no reference value, an ascending step keeps every row (Filter.All) and
                    // a descending step keeps only rows matched by Operator.je_nezadane, mirroring
                    // the NULLS FIRST / NULLS LAST placement in GetOrderByClause.
                    if (val == null || val is DBNull)
                    {
                        if (compareOperator == Operator.je_mensie_rovne)
                        {
                            res &= new Filter(propName, Operator.je_nezadane);
                        }
                        else if (compareOperator == Operator.je_vacsie_rovne)
                        {
                            res &= Filter.All;
                        }
                        else
                        {
                            throw new InvalidOperationException(string.Format("Unexpected operator '{0}'. Column name '{1}', value '{2}'.", compareOperator, propName, val == null ? "<null>" : val));
                        }
                    }
                    else if (string.Empty.Equals(val))
                    {
                        // For an empty-string reference, a descending step accepts
                        // Operator.je_nezadane or the je_mensie_rovne comparison with the empty
                        // string; an ascending step keeps every row.
                        if (compareOperator == Operator.je_mensie_rovne)
                        {
                            res &= new Filter(propName, Operator.je_nezadane) | Filter.Create(propName, compareOperator, val, null);
                        }
                        else if (compareOperator == Operator.je_vacsie_rovne)
                        {
                            res &= Filter.All;
                        }
                        else
                        {
                            throw new InvalidOperationException(string.Format("Unexpected operator '{0}'. Column name '{1}', value '{2}'.", compareOperator, propName, val == null ? "<null>" : val));
                        }
                    }
                    else
                    {
                        // A descending step ORs an Operator.je_nezadane test with the comparison,
                        // matching the NULLS LAST placement that GetOrderByClause gives descending
                        // keys.
                        if (compareOperator == Operator.je_mensie_rovne)
                        {
                            res &= new Filter(propName, Operator.je_nezadane) | Filter.Create(propName, compareOperator, val, null);
                        }
                        else
                        {
                            res &= Filter.Create(propName, compareOperator, val, null);
                        }
                    }
                }
            }
            else
            {
                // generate e.g. (Name > 'John' OR (Name = 'John' AND Surname > 'Doe')):
                for (int i = 0; i < order.Length + (includeReferenceItem ? 1 : 0); i++)
                {
                    // Pass i is one alternative: keys before i must match their reference values,
                    // and key i must lie strictly past its value. When the reference item is
                    // included, the extra pass i == order.Length makes every key match, which
                    // selects the reference row itself. Example: order (Name ASC, Surname DESC)
                    // with reference ('a', 'b'). Pass 0 gives Name je_vacsie 'a'. Pass 1 gives
                    // Name je_rovne 'a' AND (Surname je_mensie 'b' or je_nezadane).
                    Filter innerCycleFilter = null;
                    // j <= i stops at the key compared strictly; j < order.Length keeps the
                    // inclusive extra pass from indexing past the last key.
                    for (int j = 0; j < order.Length && j <= i; j++)
                    {
                        string propName = order[j].PropertyName;
                        object val = referenceItemValues[j];
                        // The SentDate test comes before the generic DateTime test, so a SentDate
                        // reference is never turned into null here, unlike other date keys that
                        // hold FromOADate(0).
                        if (propName == "Messages") {
                            val = val == null ? (object)null : val.ToString();
                        } else if (propName == "TotalSum" && val is decimal && (decimal)val < 0) {
                            // submission without provided TotalAmountSum gets 'decimal.MinValue' from DB persistor,
                            // but we need to treat that as DBNull
                            val = null;
                        } else if (propName == "SentDate" && (val == null || DateTime.MinValue.Equals(val))) {
                            // submission without SentDate gets 'DateTime.MinValue' from DB persistor,
                            // but we need to treat that as if it'd be DateTime.FromOADate(0) (which is the value we have in DB),
                            // so that we can also take into consideration its 'LINE' col value
                            val = DateTime.FromOADate(0);
                        } else if (val is DateTime) {
                            if (DateTime.FromOADate(0).Equals(val)) {
                                // submission without SentDate gets 'DateTime.MinValue' from DB persistor,
                                // but we need to treat that as DBNull
                                val = null;
                            }
                        }
                        propName = EscapeColName(propName);

                        Operator compareOperator;
                        // j < i gives Operator.je_rovne for the prefix; only the key at position i
                        // uses je_vacsie (ascending) or je_mensie (descending).
                        if (order[j].SortDirection == System.ComponentModel.ListSortDirection.Ascending)
                        {
                            compareOperator = j < i ? Operator.je_rovne : Operator.je_vacsie;
                        }
                        else
                        {
                            compareOperator = j < i ? Operator.je_rovne : Operator.je_mensie;
                        }

                        // For a null reference, a prefix key needs Operator.je_nezadane. A
                        // descending step selects nothing (Filter.None). An ascending step selects
                        // the rows matched by Operator.je_zadane, which fits the nulls-first
                        // ascending order in GetOrderByClause.
                        if (val == null || val is DBNull)
                        {
                            if (compareOperator == Operator.je_rovne)
                            {
                                innerCycleFilter &= new Filter(propName, Operator.je_nezadane);
                            }
                            else if(compareOperator == Operator.je_mensie)
                            {
                                innerCycleFilter &= Filter.None;
                            }
                            else if (compareOperator == Operator.je_vacsie)
                            {
                                innerCycleFilter &= new Filter(propName, Operator.je_zadane);
                            }
                            else
                            {
                                throw new InvalidOperationException(string.Format("Unexpected operator '{0}'. Column name '{1}', value '{2}'.", compareOperator, propName, val == null ? "<null>" : val));
                            }
                        }
                        else if (string.Empty.Equals(val))
                        {
                            // For an empty-string reference, a prefix key matches je_nezadane or
                            // je_rovne with ''. A descending step selects nothing (Filter.None),
                            // and an ascending step uses the plain je_vacsie comparison.
                            if (compareOperator == Operator.je_rovne)
                            {
                                innerCycleFilter &= new Filter(propName, Operator.je_nezadane) | Filter.Create(propName, compareOperator, val, null);
                            }
                            else if (compareOperator == Operator.je_mensie)
                            {
                                innerCycleFilter &= Filter.None;
                            }
                            else if (compareOperator == Operator.je_vacsie)
                            {
                                innerCycleFilter &= Filter.Create(propName, compareOperator, val, null);
                            }
                            else
                            {
                                throw new InvalidOperationException(string.Format("Unexpected operator '{0}'. Column name '{1}', value '{2}'.", compareOperator, propName, val == null ? "<null>" : val));
                            }
                        }
                        else
                        {
                            // For a non-empty value, the descending strict step also admits
                            // Operator.je_nezadane rows, matching NULLS LAST for descending keys;
                            // every other case uses the plain comparison.
                            if (compareOperator == Operator.je_mensie)
                            {
                                innerCycleFilter &= new Filter(propName, Operator.je_nezadane) | Filter.Create(propName, compareOperator, val, null);
                            }
                            else
                            {
                                innerCycleFilter &= Filter.Create(propName, compareOperator, val, null);
                            }
                        }
                    }
                    // Each pass adds one alternative to the lexicographic OR; a pass that contains
                    // Filter.None contributes no rows.
                    res |= innerCycleFilter;
                }
            }
            return res;
        }

        /// <summary>
        /// Maps UniqueID to GUID and Messages to MessageIDs, strips single and double quotes,
        /// brackets and parentheses, then rewrites '.' as '].[' and drops any '[]'. Example:
        /// "Created" passes unchanged and "x(y)" becomes "xy". GetOrderByClause inserts the result
        /// as raw SQL text, and CreateFilterByReferenceItem uses it as the Filter column name.
        /// </summary>
        private static string EscapeColName(string colName)
        {
            if (string.Equals(colName, "UniqueID")) {
                colName = "GUID";
            } else if (string.Equals(colName, "Messages")) {
                colName = "MessageIDs";
            }

            colName = colName.Replace("'", null);
            colName = colName.Replace("\"", null);
            colName = colName.Replace("[", null);
            colName = colName.Replace("]", null);
            colName = colName.Replace("(", null);
            colName = colName.Replace(")", null);
            colName = colName.Replace(".", "].[");
            colName = colName.Replace("[]", null);

            return colName;
        }

        /// <summary>
        /// Builds the ORDER BY list from the possibly flipped order. Nulls go first for ascending
        /// keys and last for descending keys, so a missing value always sorts as the lowest.
        /// CreateFilterByReferenceItem depends on this when it decides which side of a null
        /// reference a row lies on.
        /// </summary>
        private static string GetOrderByClause(ListSortDescriptor[] order, NpgsqlCommand cmd)
        {
            StringBuilder res = new StringBuilder();
            foreach (ListSortDescriptor item in order)
            {
                if (res.Length > 0) {res.Append(", ");}
                string propName = item.PropertyName;
                if (string.Equals(propName, "UniqueID")) {
                    propName = "GUID";
                } else if (string.Equals(propName, "Messages")) {
                    propName = "MessageIDs";
                }
                res.Append(EscapeColName(propName));
                if (item.SortDirection == System.ComponentModel.ListSortDirection.Descending)
                {
                    res.Append(" DESC NULLS LAST");
                }
                else
                {
                    res.Append(" ASC NULLS FIRST");
                }
            }
            return res.ToString();
        }

        /// <summary>
        /// Reads one column's distinct values, sorted by the database, under the caller's
        /// transaction. columnName is placed into the SQL text unquoted, and the three callers here
        /// pass fixed names; a null value becomes an empty string through DBNull.ToString.
        /// </summary>
        private static string[] LoadDistinctList(ATransaction t, string columnName)
        {
            List<string> res = new List<string>();

            using (NpgsqlDataReader dr = new NpgsqlCommand(string.Format("SELECT DISTINCT {0} FROM ecommunication.BookOfSubmissions ORDER BY {0}", columnName), t.Connection, (Npgsql.NpgsqlTransaction)t).ExecuteReader())
            {
                while (dr.Read())
                    res.Add(dr[columnName].ToString());
            }

            return res.ToArray();
        }

        /// <summary>
        /// Loads the mailbox messages of every submission matched by submissionsFilter and groups
        /// them by SubmissionID. The filter is applied inside a subquery over BookOfSubmissions
        /// whose aliases expose UserName as HCPPersonName, so the filter's column names resolve
        /// against that subquery.
        /// </summary>
        private static Dictionary<string, BookOfSubmissionMessages> LoadMessages(ATransaction t, Filter submissionsFilter)
        {
            const string cELECTEDBOS_WHERECLAUSE = "SELECT SubmissionID FROM (SELECT *, hcpcode AS HCPCode, hiccode AS HICCode, UserName AS HCPPersonName FROM ecommunication.BookOfSubmissions) AS FilterableBOS WHERE {0}";
            const string cSELMSG = "SELECT GUID, MessageID, Delivered, IsRead, SubmissionID FROM ecommunication.MailboxMessage WHERE SubmissionID IN (" + cELECTEDBOS_WHERECLAUSE + ") ORDER BY MessageID, GUID";

            Dictionary<string, BookOfSubmissionMessages> res = new Dictionary<string, BookOfSubmissionMessages>();

            using (NpgsqlCommand cmd = t.CreateCommand())
            {
                // The WHERE text comes from the same builder LoadInfoRecordsRaw uses and is placed
                // inside the IN subquery.
                string whereClause = CCommandBuilderSelect.GetWhereClause(submissionsFilter, cmd);

                cmd.CommandText = string.Format(cSELMSG, whereClause);

                // Logs only the SQL text when ssIntf is enabled; the switch's default value "1"
                // leaves it on unless configuration overrides it.
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|sql|{1}", ssIntf.DisplayName, cmd.CommandText));

                using (NpgsqlDataReader dr = cmd.ExecuteReader())
                {
                    MessageInfo mi = null;
                    while (dr.Read())
                    {
                        mi = new MessageInfo();
                        // Only MessageID, IsRead and SubmissionID are copied, each read by its
                        // position in the SELECT list; an IsRead value that is not a boolean, such
                        // as DBNull, reads as false.
                        mi.MessageID = dr[1].ToString();
                        mi.IsRead = dr[3] is bool ? (bool)dr[3] : false;
                        mi.SubmissionID = dr[4].ToString();
                        AddMessageInfoToDictionary(res, mi);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Loads the page, pads it from the other side of the reference item when it falls short of
        /// ExtendToLength, then attaches messages to both arrays.
        /// </summary>
        private IBosInfoList LoadInfoRecordsInternal(Filter filter, ListSortDescriptor[] order, ListSelector selector, ATransaction t)
        {
            // includeReferenceItem is false, so the page starts strictly after the reference item
            // and the reference row can appear only in the padding.
            BookOfSubmissionsInfoObjEx[] matchingItems = LoadInfoRecordsRaw(filter, order, selector.ReferenceItemValues, selector.Direction, selector.RequestedLength, false, t);

            BookOfSubmissionsInfoObjEx[] additionalItems;
            // Padding needs a reference item to turn around at. Example: Forward, RequestedLength
            // 20, ExtendToLength 50 and 12 rows found; up to 38 rows are then loaded backward,
            // starting with the reference row itself.
            if (matchingItems.Length < selector.ExtendToLength && selector.ReferenceItemValues != null)
            {
                // load additional records:
                additionalItems = LoadInfoRecordsRaw(filter, order, selector.ReferenceItemValues, selector.Direction == RecordsetDirection.Backward ? RecordsetDirection.Forward : RecordsetDirection.Backward, selector.ExtendToLength - matchingItems.Length, true, t);
            }
            else
            {
                // extension not required, we got all records at once
                additionalItems = new BookOfSubmissionsInfoObjEx[0];
            }

            // With no rows, messagesFilter would stay null; this branch keeps LoadMessages from
            // being called in that case.
            if (matchingItems.Length > 0 || additionalItems.Length > 0)
            {
                // load mailbox message infos:
                Filter messagesFilter = null;
                // One Filter.OnGuid is ORed in per loaded submission, so a single query fetches
                // the messages for both the page and the padding.
                foreach (BookOfSubmissionsInfoObjEx item in matchingItems)
                    messagesFilter |= Filter.OnGuid((Guid)item.GUID);
                foreach (BookOfSubmissionsInfoObjEx item in additionalItems)
                    messagesFilter |= Filter.OnGuid((Guid)item.GUID);

                // submission unique ID to mesage collection:
                Dictionary<string, BookOfSubmissionMessages> messagesDic = LoadMessages(t, messagesFilter);
                BookOfSubmissionMessages messages;

                // assign messages to matching items:
                foreach (BookOfSubmissionsInfoObjEx item in matchingItems)
                {
                    // Items with an empty SubmissionID or without messages are left unchanged.
                    if (!string.IsNullOrEmpty(item.SubmissionID) && messagesDic.TryGetValue(item.SubmissionID, out messages))
                    {
                        item.Messages = messages;
                    }
                }

                // assign messages to additional items:
                foreach (BookOfSubmissionsInfoObjEx item in additionalItems)
                {
                    if (!string.IsNullOrEmpty(item.SubmissionID) && messagesDic.TryGetValue(item.SubmissionID, out messages))
                    {
                        item.Messages = messages;
                    }
                }
            }  // if (matchingItems.Length > 0 || additionalItems.Length > 0)

            // Items is in the caller's sort order. AdditionalItems is in that order too, because
            // LoadInfoRecordsRaw reverses backward loads before returning.
            return new BosInfoList { Items = matchingItems, AdditionalItems = additionalItems };
        }

        /// <summary>
        /// Runs one keyset query. It flips every sort direction for backward loads, adds the
        /// reference-item condition, wraps the generated SELECT, appends WHERE, ORDER BY and LIMIT,
        /// and fills one BookOfSubmissionsInfoObjEx per row. Example: order Created ascending,
        /// Backward and limit 3 queries Created descending past the reference, then reverses the
        /// three rows, giving the three rows just before the reference in ascending order.
        /// </summary>
        private BookOfSubmissionsInfoObjEx[] LoadInfoRecordsRaw(Filter filter, ListSortDescriptor[] order, object[] referenceItemValues, RecordsetDirection direction, int requestedLength, bool includeReferenceItem, ATransaction t)
        {
            // argument checking:
            /* note: we suppose that all checks have been done before calling this method */

            // reverse order in case we'll need to load records backwards:
            ListSortDescriptor[] actualOrder = order;
            if (direction == RecordsetDirection.Backward)
            {
                // A new array is built so the caller's order, which the padding query reuses, is
                // not changed.
                actualOrder = new ListSortDescriptor[order.Length];
                for (int i = 0; i < actualOrder.Length; i++)
                {
                    actualOrder[i] = new ListSortDescriptor(order[i].PropertyName, order[i].SortDirection == System.ComponentModel.ListSortDirection.Ascending ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending);
                }
            }

            // inner filter:
            if (referenceItemValues != null && referenceItemValues.Length > 0)
            {
                // The condition is built on actualOrder, so "after the reference" means in the
                // direction being loaded.
                filter &= CreateFilterByReferenceItem(referenceItemValues, actualOrder, includeReferenceItem);
            }

            // command:
            NpgsqlCommand cmd = new BookOfSubmissionsInfoObjEx().GenerateSelectCommand(null);

            // Wrapping the generated SELECT as a subquery lets the appended WHERE and ORDER BY
            // refer to its output column names.
            cmd.CommandText = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM ({0}) AS xxxxx", cmd.CommandText);

            // FILTER part of the WHERE clause:
            if (filter != null)
            {
                cmd.CommandText += @" WHERE " + CCommandBuilderSelect.GetWhereClause(filter, cmd);
            }

            // ORDER part of the WHERE clause:
            cmd.CommandText += @" ORDER BY " + GetOrderByClause(actualOrder, cmd);

            // InvariantCulture writes the limit in plain digits whatever the current culture is.
            cmd.CommandText += string.Format(CultureInfo.InvariantCulture, " LIMIT {0}", requestedLength);

            // The command from GenerateSelectCommand is bound to the caller's connection and
            // transaction before it runs.
            cmd.Connection = t.Connection;
            cmd.Transaction = (Npgsql.NpgsqlTransaction)t;

            List<BookOfSubmissionsInfoObjEx> itemList = new List<BookOfSubmissionsInfoObjEx>();

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|sql|{1}", ssIntf.DisplayName, cmd.CommandText));

            // execute:
            using (NpgsqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    BookOfSubmissionsInfoObjEx item = new BookOfSubmissionsInfoObjEx();
                    item.Fill(dr);
                    itemList.Add(item);
                }
            }

            // reverse order:
            if (direction == RecordsetDirection.Backward)
            {
                // Restores the caller's sort order, since the query read the rows in the flipped
                // order.
                itemList.Reverse();
            }

            // done:
            return itemList.ToArray();
        }

        // switch (static):
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(BookOfSubmissionsPersistor).Name.ToLowerInvariant(), "Protokoluje rozhrani " + typeof(BookOfSubmissionsPersistor).ToString(), "1");

        #region helpers

        // result of loadInfos:
        private class BosInfoList : IBosInfoList
        {
            /// <summary>
            /// Padding rows from the opposite side of the reference item; an empty array when no
            /// padding was needed.
            /// </summary>
            public IBookOfSubmissionsRecordInfo[] AdditionalItems { get; set; }
            /// <summary>
            /// The requested page, in the caller's sort order.
            /// </summary>
            public IBookOfSubmissionsRecordInfo[] Items { get; set; }
        }

        #endregion  // helpers
    }

    /// <summary>
    /// Message list of one submission, kept sorted by MessageID after every Add.
    /// </summary>
    internal class BookOfSubmissionMessages : IBookOfSubmissionMessages
    {
        public int Count
        {
            get { return _messages.Count; }
        }

        public MessageInfo this[int index]
        {
            get { return _messages[index]; }
        }

        /// <summary>
        /// Explicit interface indexer that forwards to the typed indexer, so access through
        /// IBookOfSubmissionMessages returns the same items.
        /// </summary>
        IMessageInfo IBookOfSubmissionMessages.this[int index]
        {
            get { return this[index]; }
        }

        /// <summary>
        /// Sorting after each Add keeps the indexer and ToString in MessageID order whatever the
        /// insertion order; string.Compare here is culture-sensitive.
        /// </summary>
        public void Add(MessageInfo message)
        {
            _messages.Add(message);
            _messages.Sort((X, Y) => string.Compare(X.MessageID, Y.MessageID));
        }

        /// <summary>
        /// Joins the MessageIDs with ", "; CreateFilterByReferenceItem compares this text with the
        /// MessageIDs column when Messages is a sort key.
        /// </summary>
        public override string ToString()
        {
            StringBuilder res = new StringBuilder();
            foreach (MessageInfo message in _messages)
            {
                if (res.Length > 0)
                {
                    res.Append(", ");
                }
                res.Append(message.MessageID);
            }
            return res.ToString();
        }


        private List<MessageInfo> _messages = new List<MessageInfo>();
    }

    /// <summary>
    /// Collection of BookOfSubmissionsInfoObj whose default sort is the Created column.
    /// </summary>
    internal class BookOfSubmissionsInfoCol : GUIDDbObjectCollection<BookOfSubmissionsInfoObj>
    {
        public BookOfSubmissionsInfoCol() { this.DefaultSort = "Created"; }

        /// <summary>
        /// Caption text passed through the Zalnerix.Text.ToApp conversion.
        /// </summary>
        public string CaptionText { get { return (Zalnerix.Text.ToApp)"Book of submissions"; } }
    }
}
