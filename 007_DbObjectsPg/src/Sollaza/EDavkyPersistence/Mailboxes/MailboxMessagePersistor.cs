/*
 * Reads and writes mailbox records, mailbox-message records and one AppConfig setting over a
 * PostgreSQL connection; most public operations either run inside a caller's ATransaction or open
 * their own through AConnection and commit it. Filter objects from callers are turned into Filter
 * trees by GetFilterForMailboxes and GetFilterForMessages, then passed to collection Load calls or
 * to the paging path. The paging path validates its arguments, then LoadMessageInfosInternal calls
 * LoadMessageInfosRaw once for the requested page and may call it again in the opposite direction
 * to top the list up to ExtendToLength. LoadMessageInfosRaw wraps the generated select and appends
 * WHERE, ORDER BY and LIMIT. The save methods loop over their records and upsert each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Zalnerix.Data;
using ECommunication.BookOfSubmissions;
using ECommunication.eDavky.Mailboxes;
using ECommunication.Mailboxes;
using ECommunicationServerPgPersistor.eDavky;
using DbObjectsPg;
using Npgsql;

namespace Sollaza.EDavkyPersistence.Mailboxes
{
	/// <summary>
	/// klasa vykonavajuca operacie s databazoou mailbox_message_record. V
	/// principe sa jedna o data access layer
	/// </summary>
	public class MailboxMessagePersistor : IMailboxMessagePersistor, IMailboxMessagePersistor2
	{
		#region LastMessagesDownloadDate

		/// <summary>
		/// Name of column in AppConfig table
		/// </summary>
		const string LAST_MESSAGES_DOWNLOAD_DATE_COLUMNNAME = @"LastMessagesDownloadDate";

		/// <summary>
		/// Delete last download time to force full download in next operation
		/// </summary>
		/// <param name="dbTransactionContext">must be <see cref="ATransaction"/> or <c>null</c></param>
		public void DeleteLastMessagesDownloadTime(object dbTransactionContext)
		{
			// Removes the AppConfig row with this name, so the next LoadLastMessageDownloadTime
			// finds no row and returns DateTime.MinValue.
			using (ATransaction t = AConnection.BeginTransaction())
			{
				// sql query
				NpgsqlCommand deleteCommand = new NpgsqlCommand(string.Format(@"DELETE FROM AppConfig WHERE [Name]='{0}'", LAST_MESSAGES_DOWNLOAD_DATE_COLUMNNAME), t.Connection, t);
				deleteCommand.ExecuteNonQuery();
				t.Commit();
			}
		}

		/// <summary>
		/// Load date of last download from AppConfig table
		/// </summary>
		public DateTime LoadLastMessageDownloadTime(object dbTransactionContext)
		{
			// result stays null unless a stored value parses; GetValueOrDefault at the end turns
			// null into default(DateTime), which is DateTime.MinValue.
			DateTime? result = null; // suppose no date in db

			object value = null;

			using (ATransaction t = AConnection.BeginTransaction())
			{
				// sql query
				NpgsqlCommand selectCommand = new NpgsqlCommand(string.Format(@"SELECT [Value] FROM AppConfig WHERE [Name]='{0}'", LAST_MESSAGES_DOWNLOAD_DATE_COLUMNNAME), t.Connection, t);
				value = selectCommand.ExecuteScalar();
				t.Commit();
			}
			// ExecuteScalar gives null when no row matches and DBNull when the column holds NULL;
			// both leave result null.
			if (value != null && !(value is DBNull))
			{
				DateTime tmp = DateTime.MinValue;
				// TryParse reads with the current culture, matching the culture-dependent ToString
				// used when saving; a value that does not parse is treated as absent instead of
				// throwing.
				if (DateTime.TryParse(value.ToString(), out tmp))
				{
					result = tmp;
				}
			}
			return result.GetValueOrDefault();
		}

		/// <summary>
		/// Save download time
		/// </summary>
		/// <param name="lastMessagesDownloadTime"></param>
		/// <param name="dbTransactionContext">must be <see cref="ATransaction"/> or <c>null</c></param>
		public void SaveLastMessagesDownloadTime(DateTime lastMessagesDownloadTime, object dbTransactionContext)
		{
			// Updates the row when the name already exists and inserts it otherwise, so repeated
			// saves keep a single row for the setting; name and value go in as parameters.
			string updateCommandText = @"
            IF EXISTS(SELECT * FROM AppConfig WHERE [Name] = @Name)
            UPDATE AppConfig SET VALUE = @Value WHERE [Name] = @Name
            ELSE
            INSERT INTO AppConfig([Name], [Value]) VALUES(@Name, @Value)";

			using (ATransaction t = AConnection.BeginTransaction())
			{
				// sql query
				NpgsqlCommand updateCommand = t.CreateCommand(updateCommandText);
				updateCommand.Parameters.AddWithValue(@"@Name", LAST_MESSAGES_DOWNLOAD_DATE_COLUMNNAME);
				// The time is stored as text in the current culture's format, which is what
				// LoadLastMessageDownloadTime parses back.
				updateCommand.Parameters.AddWithValue(@"@Value", lastMessagesDownloadTime.ToString());
				updateCommand.ExecuteNonQuery();
				t.Commit();
			}
		}

		#endregion LastMessagesDownloadDate

		#region IMailboxMessagePersistor Members

		/// <summary>
		/// vytvori vec schranky
		/// </summary>
		/// <returns></returns>
		public IMailboxMessageRecord CreateMailboxMessageRecord()
		{
			return new MailboxMessageRecordObj();
		}

		/// <summary>
		/// vytvori zaznam schranky
		/// </summary>
		/// <returns></returns>
		public IMailboxRecord CreateMailboxRecord()
		{
			return new MailboxRecordObj();
		}

		/// <summary>
		/// Load mailboxes by filter
		/// </summary>
		/// <param name="filter">filter to be applied</param>
		/// <returns></returns>
		public IMailboxRecord[] LoadMailboxes(IMailboxFilter filter, object dbTransactionContext)
		{
			// get filter object
			Filter condition = GetFilterForMailboxes(filter);

			// A caller's transaction is used as it is and not committed here, so the caller
			// decides when the load becomes part of a committed unit; only a transaction opened
			// here is committed.
			MailboxRecordCol result = new MailboxRecordCol();
			// load collection using condition
			if (dbTransactionContext is ATransaction)
			{
				// call with actual transaction
				result.Load(condition, (ATransaction)dbTransactionContext);
			}
			else if (dbTransactionContext == null)
			{
				// prepare new transaction to commit
				using (ATransaction t = AConnection.BeginTransaction())
				{
					result.Load(condition, t);
					t.Commit();
				}
			}
			else
			{
				// Any other context type is rejected without running a query.
				throw new ArgumentException(@"dbTransactionContext must be ATransaction or NULL");
			}
			// vratim pole sprav
			return result.ToArray<IMailboxRecord>();
		}

		/// <summary>
		/// Load mailbox info records
		/// </summary>
		/// <param name="filter">filter to be applied</param>
		/// <returns></returns>
		public IMailboxMessageInfoRecord[] LoadMessageInfos(IMailboxMessageFilter filter, object dbTransactionContext)
		{
			// The collection is loaded with the same transaction rules as LoadMailboxes and then
			// copied into an array.
			return LoadMessageInfosCollection(filter, dbTransactionContext).ToArray<IMailboxMessageInfoRecord>();
		}

		/// <summary>
		/// Pages message infos: status supplies the filter and the sort order, and selector
		/// supplies the reference row, the direction and the lengths. All checks run before any
		/// transaction is opened, so bad input never reaches the database.
		/// </summary>
		public IMmInfoList LoadMessageInfos(MmListStatus status, ListSelector selector, object dbTransactionContext)
		{
			if (status == null)
			{
				throw new ArgumentNullException(@"status");
			}
			if (status.Order == null)
			{
				throw new ArgumentException(@"status.Order is null");
			}
			// ORDER BY needs at least one column, and each reference value is paired with one
			// order item by index.
			if (status.Order.Length < 1)
			{
				throw new ArgumentException(@"status.Order must be non-empty array");
			}
			if (Array.Exists(status.Order, D => null == D))
			{
				throw new ArgumentException(@"status.Order contains null item");
			}
			if (selector == null)
			{
				throw new ArgumentNullException(@"selector");
			}
			if (selector.RequestedLength < 0)
			{
				throw new ArgumentException($@"Wrong value '{selector.RequestedLength}' of selector.RequestedLength");
			}
			if (selector.ExtendToLength < 0)
			{
				throw new ArgumentException($@"Wrong value '{selector.ExtendToLength}' of selector.ExtendToLength");
			}
			// ExtendToLength 0 means no extension; otherwise it must be at least RequestedLength.
			// Example: Requested 20 with Extend 10 throws, while Extend 0 or 30 passes.
			if (selector.ExtendToLength > 0 && selector.ExtendToLength < selector.RequestedLength)
			{
				throw new ArgumentException($@"selector.ExtendToLength ({selector.ExtendToLength}) must be >= selector.RequestedLength ({selector.RequestedLength})");
			}
			// A null ReferenceItemValues means no reference filter, so the page starts at the
			// beginning of the order in the chosen direction; otherwise there must be one value
			// per order column.
			if (selector.ReferenceItemValues != null && selector.ReferenceItemValues.Length != status.Order.Length)
			{
				throw new ArgumentException($@"Length of array 'selector.ReferenceItemValues' is {selector.ReferenceItemValues.Length}. It has to be the same length as status.Order, which is {status.Order.Length}.");
			}
			if (dbTransactionContext != null && !(dbTransactionContext is ATransaction))
			{
				throw new ArgumentException(@"dbTransactionContext must be ATransaction or NULL");
			}
			// generate filter
			Filter condition = GetFilterForMessages(status.Filter);

			IMmInfoList result;
			if (dbTransactionContext != null)
			{
				result = LoadMessageInfosInternal(condition, status.Order, selector, (ATransaction)dbTransactionContext);
			}
			else
			{
				using (ATransaction t = AConnection.BeginTransaction())
				{
					// Both reads in LoadMessageInfosInternal run in this one transaction, so the
					// page and its top-up see the same data.
					result = LoadMessageInfosInternal(condition, status.Order, selector, t);

					t.Commit();
				}
			}

			return result;
		}

		/// <summary>
		/// LLoad mailbox full records
		/// </summary>
		/// <param name="filter">filter to be applied</param>
		/// <returns></returns>
		public IMailboxMessageRecord[] LoadMessages(IMailboxMessageFilter filter, object dbTransactionContext)
		{
			// Null filter and a wrong context type are both rejected before any query runs.
			if (filter == null)
			{
				throw new ArgumentNullException(@"filter");
			}
			if (dbTransactionContext != null && !(dbTransactionContext is ATransaction))
			{
				throw new ArgumentException(@"dbTransactionContext must be ATransaction or NULL");
			}

			return LoadMessagesCollection(filter, dbTransactionContext).ToArray<IMailboxMessageRecord>();
		}

		#region Year Members

		public string[] LoadYears(ATransaction t)
		{
			// Distinct year parts of Created, each converted to text; the SQL has no ORDER BY, so
			// the years come in whatever order the database returns.
			string sql =
@"SELECT DISTINCT date_part('year',Created) as ROK FROM MailboxMessage"           ;
			ArrayList result = new ArrayList();
			using (NpgsqlDataReader reader = new NpgsqlCommand(sql, t.Connection, t).ExecuteReader())
			{
				while (reader.Read())
				{
					result.Add(reader[@"ROK"].ToString());
				}
			}

			return (string[])result.ToArray(typeof(string));
		}

		/// <summary>
		/// Convenience overload that opens its own transaction and commits it after the read.
		/// </summary>
		public string[] LoadYears()
		{
			string[] result;
			using (ATransaction t = AConnection.BeginTransaction())
			{
				result = LoadYears(t);
				t.Commit();
			}

			return result;
		}

		#endregion Year Members

		/// <summary>
		/// Ulozit sadu mailboxes
		/// </summary>
		/// <param name="records">zoznam mailboxes na ulozenie</param>
		/// <param name="dbTransactionContext">transakcny kontext pouzitej DB)</param>
		public void SaveMailboxes(IMailboxRecord[] records, object dbTransactionContext)
		{
			// When this method opens the transaction and any record throws, Commit is never
			// reached, so the batch is not committed.
			if (dbTransactionContext is ATransaction)
			{
				UpdateMailboxes(records, (ATransaction)dbTransactionContext);
			}
			else if (dbTransactionContext == null)
			{
				using (ATransaction t = AConnection.BeginTransaction())
				{
					UpdateMailboxes(records, t);
					t.Commit();
				}
			}
			else
			{
				throw new ArgumentException(@"dbTransactionContext must be ATransaction or NULL");
			}
		}

		/// <summary>
		/// Ulozit records
		/// </summary>
		/// <param name="records"></param>
		public void SaveMessages(IMailboxMessageRecord[] records, object dbTransactionContext)
		{
			// Same dispatch as SaveMailboxes: the caller's transaction is used as it is, or a new
			// one is opened and committed after every record is saved.
			if (dbTransactionContext is ATransaction)
			{
				UpdateMailboxMessages(records, (ATransaction)dbTransactionContext);
			}
			else if (dbTransactionContext == null)
			{
				using (ATransaction t = AConnection.BeginTransaction())
				{
					UpdateMailboxMessages(records, t);
					t.Commit();
				}
			}
			else
			{
				throw new ArgumentException(@"dbTransactionContext must be ATransaction or NULL");
			}
		}

		/// <summary>
		/// Ulozit zoznam sprav
		/// </summary>
		/// <param name="records"></param>
		public void SaveMessageInfos(IMailboxMessageInfoRecord[] records, object dbTransactionContext)
		{
			// Only the status flags are written, through UpdateMailboxMessageInfo; the same
			// transaction dispatch as the other save methods applies.
			if (dbTransactionContext is ATransaction)
			{
				UpdateMailboxMessageInfos(records, (ATransaction)dbTransactionContext);
			}
			else if (dbTransactionContext == null)
			{
				using (ATransaction t = AConnection.BeginTransaction())
				{
					UpdateMailboxMessageInfos(records, t);
					t.Commit();
				}
			}
			else
			{
				throw new ArgumentException(@"dbTransactionContext must be ATransaction or NULL");
			}
		}

		#endregion IMailboxMessagePersistor Members

		#region Other Members

		/// <summary>
		/// Builds the condition for rows after the reference row in the given order; for backward
		/// reads the caller has already flipped the directions. A DateTime equal to the OLE
		/// Automation zero date counts as null, as does DBNull.
		/// </summary>
		private static Filter CreateFilterByReferenceItem(Object[] referenceItemValues, ListSortDescriptor[] order, bool includeReferenceItem)
		{
			Filter res = null;
			if (includeReferenceItem && order.Length == 1)
			{
				// Inclusive mode with a single column: it is compared with >= or <=. It is only
				// used to top up AdditionalItems.
				for (int i = 0; i < order.Length; i += 1)
				{
					// column name
					string column = EscapeColName(order[i].PropertyName);

					// reference values
					Object val = referenceItemValues[i];

					// reference values
					if (val is DateTime)
					{
						if (DateTime.FromOADate(0).Equals(val))
						{
							val = null;
						}
					}

					// filter operator
					Operator referenceOperator;
					// Single-column inclusive mode: ascending keeps rows with values at or above
					// the reference, descending keeps rows at or below it.
					if (ListSortDirection.Ascending == order[i].SortDirection)
					{
						referenceOperator = Operator.je_vacsie_rovne;
					}
					else
					{
						referenceOperator = Operator.je_mensie_rovne;
					}

					// finally create filter and merge it with already created ones
					if ((null == val) || (val is DBNull))
					{
						// ORDER BY puts nulls first for ascending and last for descending. So with
						// a null reference every row is at or after it in ascending order
						// (Filter.All), while descending keeps only rows that pass je_nezadane.
						if (Operator.je_mensie_rovne == referenceOperator)
						{
							res &= new Filter(column, Operator.je_nezadane);
						}
						else if (Operator.je_vacsie_rovne == referenceOperator)
						{
							res &= Filter.All;
						}
						else
						{
							res &= Filter.Create(column, referenceOperator, val);
						}
					}
					else
					{
						if (Operator.je_mensie_rovne == referenceOperator)
						{
							// In descending order nulls sort last, so they come after any non-null
							// reference and are kept through the je_nezadane alternative.
							res &= new Filter(column, Operator.je_nezadane) | Filter.Create(column, referenceOperator, val);
						}
						else
						{
							res &= Filter.Create(column, referenceOperator, val);
						}
					}
				}
			}
			else /* !includeReferenceItem, or several columns */
			{
				// This builds a lexicographic "strictly after" condition as an OR of
				// prefixes. Example for order (A asc, B desc) with reference values (a, b): (A >
				// a) OR (A = a AND B < b); inclusive mode adds (A = a AND B = b).
				for (int lastItemIx = 0; lastItemIx < order.Length + (includeReferenceItem ? 1 : 0); lastItemIx += 1)
				{
					// Each pass builds one prefix term: columns before lastItemIx must equal their
					// reference values and the column at lastItemIx is compared strictly. The
					// extra pass in inclusive mode makes every column an equality, which matches
					// the reference row itself. Example with two columns, inclusive: passes 0, 1
					// and 2.
					Filter item = null;
					for (int i = 0; i < order.Length && i <= lastItemIx; i += 1)
					{
						// column name
						string column = EscapeColName(order[i].PropertyName);

						// reference value
						Object val = referenceItemValues[i];

						// reference values
						if (val is DateTime)
						{
							if (DateTime.FromOADate(0).Equals(val))
							{
								val = null;
							}
						}

						// filter operator
						Operator referenceOperator;
						if (ListSortDirection.Ascending == order[i].SortDirection)
						{
							// Strict comparison on the last column of the term, equality on
							// earlier ones.
							referenceOperator = (i < lastItemIx) ? Operator.je_rovne : Operator.je_vacsie;
						}
						else
						{
							referenceOperator = (i < lastItemIx) ? Operator.je_rovne : Operator.je_mensie;
						}

						// finally create filter and merge it with already created ones
						if ((null == val) || (val is DBNull))
						{
							// Null reference: equality becomes je_nezadane. Strictly after a null
							// in descending order (nulls last) nothing follows, so Filter.None; in
							// ascending order (nulls first) every non-null row follows, so
							// je_zadane.
							if (Operator.je_rovne == referenceOperator)
							{
								item &= new Filter(column, Operator.je_nezadane);
							}
							else if (Operator.je_mensie == referenceOperator)
							{
								item &= Filter.None;
							}
							else if (Operator.je_vacsie == referenceOperator)
							{
								item &= new Filter(column, Operator.je_zadane);
							}
							else
							{
								item &= Filter.Create(column, referenceOperator, val);
							}
						}
						else
						{
							if (Operator.je_mensie == referenceOperator)
							{
								// Non-null reference in descending order: null rows sort after it,
								// so they are added to the strict comparison with OR.
								item &= new Filter(column, Operator.je_nezadane) | Filter.Create(column, referenceOperator, val);
							}
							else
							{
								item &= Filter.Create(column, referenceOperator, val);
							}
						}
					}
					// Prefix terms are joined with OR, giving the lexicographic "after" condition.
					res |= item;
				}
			}
			return res;
		}

		/// <summary>
		/// sanitizes column name from SQL injection
		/// </summary>
		/// <param name="colName"></param>
		/// <returns></returns>
		private static string EscapeColName(string colName)
		{
			// UniqueID maps to the GUID column.
			if (string.Equals(colName, @"UniqueID"))
			{
				colName = @"GUID";
			}
			colName = colName.Replace(@"'", null);
			colName = colName.Replace(@"""", null);
			colName = colName.Replace(@"[", null);
			colName = colName.Replace(@"]", null);
			colName = colName.Replace(@"(", null);
			colName = colName.Replace(@")", null);
			var identifier = new StringBuilder(colName.Length);
			foreach (char c in colName)
			{
				// Only letters (including Unicode ones), digits, underscore and dot survive, so
				// quotes, brackets, spaces and operators are dropped. Example: "Is Read;" becomes
				// "IsRead".
				if (char.IsLetterOrDigit(c) || c == '_' || c == '.')
				{
					identifier.Append(c);
				}
			}
			colName = identifier.ToString();
			// Dots become "].[", so "Read.Code" turns into "Read].[Code".
			colName = colName.Replace(@".", @"].[");
			// for case "Read.Code"
			colName = colName.Replace(@"[]", null);
			return colName;
		}

		/// <summary>
		/// get ORDER BY clause translated to SQL language
		/// </summary>
		/// <param name="order"></param>
		/// <returns></returns>
		private static string GetOrderByClause(ListSortDescriptor[] order, NpgsqlCommand cmd)
		{
			// Ascending columns use NULLS FIRST and descending ones NULLS LAST; the null handling
			// in CreateFilterByReferenceItem assumes this placement, so the two must change
			// together. Example: (Created desc, UniqueID asc) gives "Created DESC NULLS LAST, GUID
			// ASC NULLS FIRST".
			var sb = new StringBuilder();
			foreach (var orderItem in order)
			{
				if (0 < sb.Length)
				{
					sb.Append(@", ");
				}
				string colName = orderItem.PropertyName;
				if (string.Equals(colName, @"UniqueID"))
				{
					colName = @"GUID";
				}
				sb.Append(EscapeColName(colName));
				if (ListSortDirection.Descending == orderItem.SortDirection)
				{
					sb.Append(@" DESC NULLS LAST");
				}
				else
				{
					sb.Append(@" ASC NULLS FIRST");
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// vygeneruje spravny filter pre danu schranku pomocou jej filtra
		/// </summary>
		/// <param name="filter"></param>
		/// <returns></returns>
		private Filter GetFilterForMailboxes(IMailboxFilter filter)
		{
			// A null filter gives a null condition; each set field is ANDed in, and mailboxes with
			// CountOfMessages 0 are excluded unless IncludeEmptyMailboxes is set.
			Filter result = null;
			if (null != filter)
			{
				// HICCode
				if (!string.IsNullOrEmpty(filter.HICCode))
				{
					result &= new Filter(@"HICCode", Operator.je_rovne, filter.HICCode);
				}
				if (!string.IsNullOrEmpty(filter.MailboxID))
				{
					result &= new Filter(@"MailboxID", Operator.je_rovne, filter.MailboxID);
				}
				// IncludeEmptyMailboxes
				if (!filter.IncludeEmptyMailboxes)
				{
					result &= new Filter(@"CountOfMessages", Operator.je_vacsie, 0);
				}
			}
			return result;
		}

		private Filter GetFilterForMessages(IMailboxMessageFilter filter)
		{
			Filter result = null;
			if (null != filter)
			{
				// GUID
				if (!string.IsNullOrEmpty(filter.UniqueID))
				{
					// new Guid throws FormatException when UniqueID is not in GUID form.
					result &= new Filter(@"GUID", Operator.je_rovne, new Guid(filter.UniqueID));
				}
				// SubmissionID
				if (!string.IsNullOrEmpty(filter.SubmissionID))
				{
					result &= new Filter(@"SubmissionID", Operator.je_rovne, filter.SubmissionID);
				}
				// Message.ID
				if (!string.IsNullOrEmpty(filter.MessageID))
				{
					result &= new Filter(@"MessageID", Operator.je_rovne, filter.MessageID);
				}
				// Message.Created
				if (!string.IsNullOrEmpty(filter.Year))
				{
					int val = 0;
					// A non-numeric Year throws ArgumentException; a number outside 1..9999 makes
					// the DateTime constructor throw ArgumentOutOfRangeException.
					if (!int.TryParse(filter.Year, out val))
					{
						throw new ArgumentException(@"filter.Year");
					}
					result &= new Filter(@"Created", Operator.datum_je_medzi, new DateTime(val, 1, 1), new DateTime(val, 12, 31));
				}
				// Attachments
				if (AttachmentFilteringEnum.All != filter.Attachments)
				{
					// Only WithAttachment and WithoutAttachment add a condition; any other non-All
					// value throws NotImplementedException. Read and New below follow the same
					// pattern.
					switch (filter.Attachments)
					{
						case AttachmentFilteringEnum.WithAttachment:
							result &= new Filter("HasAttachments", Operator.je_rovne, true);
							break;

						case AttachmentFilteringEnum.WithoutAttachment:
							result &= new Filter("HasAttachments", Operator.je_rovne, false);
							break;

						default:
							throw new NotImplementedException(string.Format("filter.Attachments='{0}'", filter.Attachments.ToString()));
					}
				}
				// Read
				if (ReadFilteringEnum.All != filter.Read)
				{
					switch (filter.Read)
					{
						case ReadFilteringEnum.Read:
							result &= new Filter("IsRead", Operator.je_rovne, true);
							break;

						case ReadFilteringEnum.Unread:
							result &= new Filter("IsRead", Operator.je_rovne, false);
							break;

						default:
							throw new NotImplementedException(string.Format("filter.Read='{0}'", filter.Read.ToString()));
					}
				}
				// New
				if (NewFilteringEnum.All != filter.New)
				{
					switch (filter.New)
					{
						case NewFilteringEnum.NewOnly:
							result &= new Filter("IsNew", Operator.je_rovne, true);
							break;

						case NewFilteringEnum.OldOnly:
							result &= new Filter("IsNew", Operator.je_rovne, false);
							break;

						default:
							throw new NotImplementedException(string.Format("filter.New='{0}'", filter.New));
					}
				}
				// IncludeDeleted
				if (!filter.IncludeDeleted)
				{
					// Deleted messages are excluded unless IncludeDeleted is set.
					result &= new Filter("IsDeleted", Operator.je_rovne, false);
				}
				// MailboxFilters
				if (null != filter.MailboxFilters)
				{
					// A message matches if it matches any one of the listed mailbox filters; that
					// OR group is then ANDed with the other conditions.
					Filter subresult = null;
					foreach (IMailboxFilter mailboxFilter in filter.MailboxFilters)
					{
						subresult |= GetFilterForMailboxes(mailboxFilter);
					}
					result &= subresult;
				}
			}
			return result;
		}

		/// <summary>
		/// Same transaction dispatch as LoadMailboxes, but it returns the collection so the caller
		/// can convert it.
		/// </summary>
		private MailboxMessageRecordInfoCol LoadMessageInfosCollection(IMailboxMessageFilter filter, object dbTransactionContext)
		{
			// get filter object
			Filter condition = GetFilterForMessages(filter);

			MailboxMessageRecordInfoCol result = new MailboxMessageRecordInfoCol();
			// load collection using condition
			if (dbTransactionContext is ATransaction)
			{
				// call with actual transaction
				result.Load(condition, (ATransaction)dbTransactionContext);
			}
			else if (dbTransactionContext == null)
			{
				// prepare new transaction to commit
				using (ATransaction t = AConnection.BeginTransaction())
				{
					result.Load(condition, t);
					t.Commit();
				}
			}
			else
			{
				throw new ArgumentException(@"dbTransactionContext must be ATransaction or NULL");
			}
			return result;
		}

		/// <summary>
		/// The main page excludes the reference row. If it is shorter than ExtendToLength and a
		/// reference exists, the missing rows are read in the opposite direction including the
		/// reference row. Example: Requested 20, Extend 30, Forward, 12 found, so a Backward read
		/// of 18 follows. With ExtendToLength 0 the top-up never runs.
		/// </summary>
		private IMmInfoList LoadMessageInfosInternal(Filter filter, ListSortDescriptor[] order, ListSelector selector, ATransaction t)
		{
			// nacitani polozek rady
			MailboxMessageRecordInfoObj[] items = LoadMessageInfosRaw(filter, order, selector.ReferenceItemValues, selector.Direction, selector.RequestedLength, false, t);

			// zajistovani dodatecnych polozek
			MailboxMessageRecordInfoObj[] additionalItems;
			if ((items.Length < selector.ExtendToLength) && (null != selector.ReferenceItemValues))
			{
				RecordsetDirection dir = (RecordsetDirection.Forward == selector.Direction) ? RecordsetDirection.Backward : RecordsetDirection.Forward;
				additionalItems = LoadMessageInfosRaw(filter, order, selector.ReferenceItemValues, dir, selector.ExtendToLength - items.Length, true, t);
			}
			else
			{
				additionalItems = new MailboxMessageRecordInfoObj[0];
			}

			MnInfoListDto result = new MnInfoListDto()
			{
				Items = MailboxesDtoBuilder2.CreateMailboxMessageInfoRecordDtos(items),
				AdditionalItems = MailboxesDtoBuilder2.CreateMailboxMessageInfoRecordDtos(additionalItems)
			};
			return result;
		}

		private MailboxMessageRecordInfoObj[] LoadMessageInfosRaw(Filter filter, ListSortDescriptor[] order, Object[] referenceItemValues, RecordsetDirection direction, int requestedLength, bool includeReferenceItem, ATransaction t)
		{
			// direction applied to order
			ListSortDescriptor[] ord = order;
			// Backward flips every sort direction, so LIMIT takes the rows nearest the reference;
			// the rows are then reversed into the original order. Example: Created ascending,
			// backward, 5 rows gives Created DESC with Created below the reference, the first 5,
			// then reversed.
			if (RecordsetDirection.Backward == direction)
			{
				ord = new ListSortDescriptor[order.Length];
				for (int i = 0; i < ord.Length; i += 1)
				{
					ord[i] = new ListSortDescriptor(order[i].PropertyName, (ListSortDirection.Ascending == order[i].SortDirection) ? ListSortDirection.Descending : ListSortDirection.Ascending);
				}
			}

			// apply filter by referenceItemValues
			if (null != referenceItemValues && 0 != referenceItemValues.Length)
			{
				filter &= CreateFilterByReferenceItem(referenceItemValues, ord, includeReferenceItem);
			}

			// generate sql query
			NpgsqlCommand cmd = new MailboxMessageRecordInfoObj().GenerateSelectCommand(null);
			// The generated select becomes a subquery, so WHERE and ORDER BY can name its output
			// columns.
			cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT * FROM ({0}) AS xxxxx", cmd.CommandText);
			if (null != filter)
			{
				cmd.CommandText += " WHERE " + CCommandBuilderSelect.GetWhereClause(filter, cmd);
			}
			cmd.CommandText += " ORDER BY " + GetOrderByClause(ord, cmd);
			// LIMIT uses requestedLength formatted in the invariant culture; a value of 0 returns
			// no rows.
			cmd.CommandText += " LIMIT " + requestedLength.ToString(System.Globalization.CultureInfo.InvariantCulture);
			cmd.Connection = t.Connection;
			cmd.Transaction = t;

			// read informations
			List<MailboxMessageRecordInfoObj> items = new List<MailboxMessageRecordInfoObj>();
			using (NpgsqlDataReader rdr = cmd.ExecuteReader())
			{
				while (rdr.Read())
				{
					MailboxMessageRecordInfoObj item = new MailboxMessageRecordInfoObj();
					item.Fill(rdr);
					items.Add(item);
				}
			}

			// reverse if trying to get backward
			if (RecordsetDirection.Backward == direction)
			{
				// Restores the caller's order after the flipped query.
				items.Reverse();
			}

			return items.ToArray();
		}

		private MailboxMessageRecordCol LoadMessagesCollection(IMailboxMessageFilter filter, object dbTransactionContext)
		{
			// get filter object
			Filter condition = GetFilterForMessages(filter);

			MailboxMessageRecordCol result = new MailboxMessageRecordCol();
			// load collection using condition
			if (dbTransactionContext is ATransaction)
			{
				// call with actual transaction
				result.Load(condition, (ATransaction)dbTransactionContext);
			}
			else if (dbTransactionContext == null)
			{
				// prepare new transaction to commit
				using (ATransaction t = AConnection.BeginTransaction())
				{
					result.Load(condition, t);
					t.Commit();
				}
			}
			else
			{
				throw new ArgumentException(@"dbTransactionContext must be ATransaction or NULL");
			}
			return result;
		}

		/// <summary>
		/// The record is found or created by MailboxID and HICCode, given the incoming values, then
		/// saved.
		/// </summary>
		private void UpdateMailbox(IMailboxRecord mr, ATransaction t)
		{
			// load or create record
			MailboxRecordObj mrObj = MailboxRecordObj.LoadOrCreate(mr.MailboxID, mr.HICCode, t);

			// fill with values
			mrObj.Fill(mr);

			// upsert
			mrObj.Save(t);
		}

		private void UpdateMailboxes(IMailboxRecord[] records, ATransaction t)
		{
			// An empty array is rejected like null, so a save always covers at least one record.
			if (records == null || records.Length == 0)
			{
				throw new ArgumentNullException(@"records");
			}
			foreach (IMailboxRecord r in records)
			{
				UpdateMailbox(r, t);
			}
		}

		private void UpdateMailboxMessage(IMailboxMessageRecord record, ATransaction t)
		{
			// convert record.UID to GUID
			Guid guid = Guid.Empty;
			// Any failure to parse UniqueID, null included, is rethrown as ArgumentException
			// carrying the value.
			try
			{
				guid = new Guid(record.UniqueID);
			}
			catch (Exception)
			{
				throw new ArgumentException(string.Format("record.UniqueID='{0}' must be GUID type.", record.UniqueID));
			}

			// load record
			MailboxMessageRecordObj obj = new MailboxMessageRecordObj();
			obj.Load(t, guid);

			// fill with values
			obj.Fill(record);

			// upsert
			obj.Save(t);
		}

		private void UpdateMailboxMessageInfo(IMailboxMessageInfoRecord record, ATransaction t)
		{
			// convert record.UID to GUID
			Guid guid = Guid.Empty;
			try
			{
				guid = new Guid(record.UniqueID);
			}
			catch (Exception)
			{
				throw new ArgumentException(string.Format("record.UniqueID='{0}' must be GUID type.", record.UniqueID));
			}

			// load record
			MailboxMessageRecordObj obj = new MailboxMessageRecordObj();
			obj.Load(t, guid);

			// fill with values
			obj.IsNew = record.IsNew;
			obj.IsRead = record.IsRead;
			obj.IsDeleted = record.IsDeleted;

			// upsert
			obj.Save(t);
		}

		private void UpdateMailboxMessageInfos(IMailboxMessageInfoRecord[] records, ATransaction t)
		{
			if (records == null || records.Length == 0)
			{
				throw new ArgumentNullException(@"records");
			}
			foreach (IMailboxMessageInfoRecord r in records)
			{
				UpdateMailboxMessageInfo(r, t);
			}
		}

		private void UpdateMailboxMessages(IMailboxMessageRecord[] records, ATransaction t)
		{
			if (records == null || records.Length == 0)
			{
				throw new ArgumentNullException(@"records");
			}
			foreach (IMailboxMessageRecord r in records)
			{
				UpdateMailboxMessage(r, t);
			}
		}

		#endregion Other Members
	}

	/// <summary>
	/// summary description for MailboxMessageRecordCol.
	/// </summary>
	internal class MailboxMessageRecordCol : GUIDDbObjectCollection<MailboxMessageRecordObj>
	{
		/// <summary>
		/// Collection used by LoadMessages; its default sort column is Created.
		/// </summary>
		public MailboxMessageRecordCol() : base()
		{
			DefaultSort = ("Created");
		}

		#region CaptionText Property

		public string CaptionText
		{
			get
			{
				return ((Zalnerix.Text.ToApp)(@"Mailbox messages"));
			}
		}

		#endregion CaptionText Property
	}

	/// <summary>
	/// Kolekcia informaci o sprave schranky
	/// </summary>
	internal class MailboxMessageRecordInfoCol : GUIDDbObjectCollection<MailboxMessageRecordInfoObj>
	{
		/// <summary>
		/// Collection used by the filter-based LoadMessageInfos; its default sort column is
		/// Created.
		/// </summary>
		public MailboxMessageRecordInfoCol()
		{
			DefaultSort = ("Created");
		}

		#region CaptionText Property

		public string CaptionText
		{
			get
			{
				return ((Zalnerix.Text.ToApp)(@"Mailbox messages"));
			}
		}

		#endregion CaptionText Property
	}
}
