/*
 * Stores cache records and a server settings XML document in PostgreSQL for a communication
 * server. Every operation builds its connection string anew: a template from the resolved local
 * port and the PostgresPassword setting, plus a database name made from the DBID that the resolver
 * returns. It then opens its own connection and transaction, and commits before returning. The
 * load methods turn a CacheFilter into a parameterized WHERE clause and then check each row again
 * in memory with RecordMeetsFilter. That check narrows the MinCreated window, which the SQL
 * deliberately widens by a day. Two trace switches log calls and SQL text, with passwords masked.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

using ECommunicationServer.Persistence;

using Npgsql;
using NpgsqlTypes;

using cgmserverlib;

namespace ECommunicationServerNpgsqlPersistor
{
	public class ECommunicationServerNpgsqlPersistor : IEKontrolPersistor
	{
		/// <summary>
		/// Asked for the DBID on every connection-string build, so each operation uses the DBID
		/// current at that moment.
		/// </summary>
		private IDbidResolver dbidResolver;

		/// <summary>
		/// Overwritten on every read of connectionStringTemplate; until the first read it is null.
		/// </summary>
		string _connectionStringTemplate;
		/// <summary>
		/// Named after the lowercased type name; the default "1" turns call tracing on unless
		/// configuration overrides it.
		/// </summary>
		private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ECommunicationServerNpgsqlPersistor).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(ECommunicationServerNpgsqlPersistor).ToString(), "1");
		/// <summary>
		/// Same name with a "Data" suffix; it controls tracing of SQL text and payloads.
		/// </summary>
		private static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(ECommunicationServerNpgsqlPersistor).Name.ToLowerInvariant() + "Data", "Protokoluje data rozhranni " + typeof(ECommunicationServerNpgsqlPersistor).ToString(), "1");

		public ECommunicationServerNpgsqlPersistor(IDbidResolver resolver)
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+ECommunicationServerNpgsqlPersistor|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
			
			dbidResolver = resolver;

			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-ECommunicationServerNpgsqlPersistor|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
		}

		public Object DatabaseConnectionObject { get; set; }

		#region Helper methods



		/// <summary>
		/// ParseExact tries these in turn when a column comes back as text. The first matches what
		/// SaveCacheRecord writes to datecreated, and "yyyy-MM-dd" matches datum.
		/// </summary>
		private static readonly string[] DateTimeFormats = new string[] { "yyyy-MM-dd HH:mm:ss.ffffzzz",
																		 "yy-MM-dd", "yyyy-MM-dd",
																		 "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm",
																		 "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm", "yyyy-MM-ddTHH:mm:ss",
																		 "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMMddTHHmmssFFFFFFF", "yyyyMMdd" };


		/// <summary>
		/// Creates a WHERE clause using the provided filter. This method also adds parameters to the command.
		/// Returns null if filter is null.
		/// </summary>
		/// <param name="filter">Cache filter.</param>
		/// <param name="cmd">Command to which parameters will be added. Should not be null, although we don't throw exception in this case.</param>
		private static string CreateWhereClause(CacheFilter filter, NpgsqlCommand cmd)
		{
			// Null means no restriction. An empty result, when no filter field is set, makes
			// callers omit WHERE.
			if (filter == null)
				return null;

			StringBuilder result = new StringBuilder();
			if (!string.IsNullOrEmpty(filter.UniqueID))
			{
				Guid outGuid;
				if (Guid.TryParse(filter.UniqueID, out outGuid))
				{
					result.Append("ROWID = @ROWID");
					cmd.Parameters.AddWithValue("@ROWID", outGuid);
				}
				else
				{
					// An unparsable UniqueID can match no row, so a false condition is returned
					// alone; no parameter has been added yet, since UniqueID is checked first.
					return "1 = 2";
				}
			}
			if (filter.Type != null)
			{
				if (result.Length > 0)
					result.Append(" AND ");
				result.Append("typpozadavku = @typpozadavku");
				cmd.Parameters.AddWithValue("@typpozadavku", (int)filter.Type.Value);
			}
			if (!string.IsNullOrEmpty(filter.Key))
			{
				if (result.Length > 0)
					result.Append(" AND ");
				result.Append("klic = @klic");
				cmd.Parameters.AddWithValue("@klic", filter.Key);
			}
			if (filter.ValidityDate.HasValue)
			{
				if (result.Length > 0)
					result.Append(" AND ");
				result.Append("datum = @datum");
				// Sent as date text, the same form SaveCacheRecord writes.
				cmd.Parameters.AddWithValue("@datum", filter.ValidityDate.Value.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo));
			}
			if (filter.MinCreated.HasValue)
			{
				// Widened by a day so that text and timestamp conversion differences cannot drop a
				// row. RecordMeetsFilter then removes rows created before the exact normalized
				// minimum.
				DateTime dateTimeSigned = NormalizeDateTime(filter.MinCreated.Value).AddDays(-1); 
				if (result.Length > 0)
					result.Append(" AND ");
				result.Append("datecreated >= @datecreated");
				cmd.Parameters.AddWithValue("@datecreated", dateTimeSigned.ToString("yyyy-MM-dd HH:mm:ss.ffff", DateTimeFormatInfo.InvariantInfo)); //Normalize DateTime to avoid text vs DateTime conversion problems
			}
			if (!string.IsNullOrEmpty(filter.Employee))
			{
				if (result.Length > 0)
					result.Append(" AND ");
				result.Append("Employee = @Employee");
				cmd.Parameters.AddWithValue("@Employee", filter.Employee);
			}
			if (!string.IsNullOrEmpty(filter.User))
			{
				if (result.Length > 0)
					result.Append(" AND ");
				// Quoted because USER is a reserved word in PostgreSQL.
				result.Append("\"User\" = @User");
				cmd.Parameters.AddWithValue("@User", filter.User);
			}
			if (!string.IsNullOrEmpty(filter.Computer))
			{
				if (result.Length > 0)
					result.Append(" AND ");
				result.Append("Computer = @Computer");
				cmd.Parameters.AddWithValue("@Computer", filter.Computer);
			}
			return result.ToString();
		}			
		
		/// <summary>
		/// Compares DateTime values and returns null if some of them is null.
		/// </summary>
		private static bool? DatesAreEqual(DateTime? a, DateTime? b)
		{
			if (!a.HasValue || !b.HasValue)
				return null;
			// Compares the date parts only, so times on the same day are equal.
			return a.Value.Date == b.Value.Date;
		}
		/// <summary>
		/// Normalizes DateTime value to avoid comparing problems after conversion to text. This method removes 
		/// some precision from the value (by default, 3 last digits of DateTime.Ticks are removed).
		/// </summary>
		private static DateTime NormalizeDateTime(DateTime dt)
		{
			// A tick is 100 ns, so dropping the last three digits truncates to 100 µs, the four
			// fractional digits used in the text forms. For example, ticks ending 123456789 become
			// 123456000.
			return new DateTime((dt.Ticks / 1000) * 1000);
		}
		/// <summary>
		/// Tests whether the record meets the conditions of the filter
		/// </summary>
		/// <param name="rec">Cache record</param>
		/// <param name="filter">Cache filter</param>
		private static bool RecordMeetsFilter(ICacheInfoRecord rec, CacheFilter filter)
		{
			if (filter == null)
			return true;

			if (!string.IsNullOrEmpty(filter.UniqueID))
			{
				// A null on either side counts as a mismatch, through the null that
				// StringsAreEqual returns.
				if (!(StringsAreEqual(rec.UniqueID, filter.UniqueID) ?? false))
					return false;
			}
			if (filter.Type != null)
			{
				if (rec.Type != filter.Type.Value)
					return false;
			}
			if (!string.IsNullOrEmpty(filter.Key))
			{
				if (!(StringsAreEqual(rec.Key, filter.Key) ?? false))
					return false;
			}
			if (filter.ValidityDate.HasValue)
			{
				if (!(DatesAreEqual(rec.ValidityDate, filter.ValidityDate) ?? false))
					return false;
			}
			if (filter.MinCreated.HasValue)
			{
				// Exact lower bound that tightens the day-early SQL condition.
				if (rec.Created < NormalizeDateTime(filter.MinCreated.Value))
					return false;
			}
			if (!string.IsNullOrEmpty(filter.Employee))
			{
				if (!(StringsAreEqual(rec.Employee, filter.Employee) ?? false))
					return false;
			}
			if (!string.IsNullOrEmpty(filter.User))
			{
				if (!(StringsAreEqual(rec.User, filter.User) ?? false))
					return false;
			}
			if (!string.IsNullOrEmpty(filter.Computer))
			{
				if (!(StringsAreEqual(rec.Computer, filter.Computer) ?? false))
					return false;
			}
			return true;
		}
		/// <summary>
		/// Compares strings and returns null if some of them is null; does case insensitive comparison
		/// </summary>
		private static bool? StringsAreEqual(string a, string b)
		{
			if (a == null || b == null)
				return null;
			// Case-insensitive in the current culture, so the in-memory check may accept case
			// variants.
			return a.Equals(b, StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion // Helper methods

		#region DB helper methods

		/// <summary>
		/// Builds a new template on every read from the port that ValvivexServerConfig resolves and the
		/// PostgresPassword setting. The database name is not included here, and getConnectionString
		/// appends it.
		/// </summary>
		private string connectionStringTemplate
		{ get
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|ConnectionStringTemplate:get|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
			
			ValvivexServerConfig config = new ValvivexServerConfig();
			// The user name is fixed and the pool is limited to two connections per distinct
			// string. The template ends with a semicolon so that a Database key can be appended.
			_connectionStringTemplate = String.Format("Server=127.0.0.1;Port={0};User ID={1};Password={2};Encoding=UTF8;CommandTimeout=180;Pooling=True;MaxPoolSize=2;", config.ResolvePostgressPort(), "ecommunication", ConfigurationManager.AppSettings["PostgresPassword"]);

			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|ConnectionStringTemplate:get|{1}|{2}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o"), HidePassword(_connectionStringTemplate)));

			return _connectionStringTemplate;
		} //get
		} //connectionStringTemplate

		/// <summary>
		/// Returns the connection string with the password value hidden, for logging.
		/// </summary>
		private static string HidePassword(string connectionString)
		{
			if (connectionString == null)
				return null;
			// Replaces everything from "Password=" up to the next semicolon, in any letter case.
			return Regex.Replace(connectionString, "Password=[^;]*", "Password=***", RegexOptions.IgnoreCase);
		}


		/// <summary>
		/// Returns a connection string having templatePattern with substituted database name.
		/// </summary>
		private string getConnectionString()
		{
			Guid dbid;
			return getConnectionString(out dbid);
		}

		/// <summary>
		/// Returns a connection string having templatePattern with substituted database name; stores DBID value.
		/// </summary>
		private string getConnectionString(out Guid dbid)
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|getConnectionString|{1}", ssIntf.DisplayName, DateTime.Now.ToString("o")));
			
			dbid = dbidResolver.extractDBID();
			Trace.WriteLineIf(ssIntf.Enabled, "dbid|" + dbid);					

			// The "n" format gives the DBID as 32 hex digits without hyphens, prefixed with "ais"
			// to form the database name.
			string str = this.connectionStringTemplate + String.Format("Database=ais{0};", dbid.ToString("n"));

			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|getConnectionString|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), HidePassword(str)));

			return str;
		}

		/// <summary>
		/// Converts object value to DateTime.
		/// </summary>
		/// <param name="obj">Value (cannot be null or DBNull).</param>
		private DateTime GetDateTime(object obj)
		{
			if (obj == null || obj is DBNull)
				throw new ArgumentNullException("obj");
			if (obj is DateTime)
				return (DateTime)obj;

			// Throws FormatException when the text matches none of DateTimeFormats.
			return DateTime.ParseExact(obj.ToString(), DateTimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
		}
		/// <summary>
		/// Converts object value to nullable DateTime.
		/// </summary>
		/// <param name="obj">Value (can be null or DBNull).</param>
		private DateTime? GetNullableDateTime(object obj)
		{
			if (obj == null || obj is DBNull)
				return null;
			if (obj is DateTime)
				return (DateTime)obj;
			return DateTime.ParseExact(obj.ToString(), DateTimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
		}

		#endregion // DB helper methods



		#region IEKontrolPersistor members

		/// <summary>
		/// Only logs. The connection string passed in is not used, and the second trace shows the
		/// last built template, which is null if none has been built yet.
		/// </summary>
		public void Initialize(string connectionString)
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+Initialize|{1}|{2}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o"), HidePassword(connectionString)));

			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-Initialize|{1}|{2}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o"), HidePassword(_connectionStringTemplate)));
		}

		public CacheInfoRecord[] LoadCacheInfoRecords(CacheFilter filter)
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|LoadCacheInfoRecords|{1}|{2}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o"), filter));

			// Builds the connection string once for the check and again for the connection, so the
			// resolver is asked twice.
			if (string.IsNullOrEmpty(getConnectionString()))
				throw new InvalidOperationException("The persistor has not been initialized.");

			string sql = "SELECT ROWID, typpozadavku, klic, datum, datecreated, Employee, \"User\", Computer, GwUser FROM b2bklicdatumdata";

			Trace.WriteLineIf(ssIntfData.Enabled, string.Format("[{0}]|LoadCacheInfoRecords|{1}|{2}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o"), filter));

			List<CacheInfoRecord> result = new List<CacheInfoRecord>();
			using (NpgsqlConnection conn = new NpgsqlConnection(getConnectionString()))
			{
				conn.Open();
				using (NpgsqlTransaction tran = conn.BeginTransaction())
				{
					// The command must exist before CreateWhereClause, which adds its parameters;
					// the full text is then assigned to CommandText.
					using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn, tran))
					{
						string where = CreateWhereClause(filter, cmd);
						if (!string.IsNullOrEmpty(where))
							sql += " WHERE " + where;

						Trace.WriteLineIf(ssIntfData.Enabled, string.Format("[{0}]|sql|{1}", ssIntfData.DisplayName, sql));
						cmd.CommandText = sql;

						using (NpgsqlDataReader reader = cmd.ExecuteReader())
						{
							while (reader.Read())
							{
								CacheInfoRecord rec = new CacheInfoRecord();
								rec.UniqueID = reader["ROWID"].ToString();
								// Requires an integer column; any other type throws
								// InvalidCastException.
								rec.Type = (RecordType)(Int32)reader["typpozadavku"];
								rec.Key = reader["klic"].ToString();
								rec.ValidityDate = GetNullableDateTime(reader["datum"]);
								rec.Created = GetDateTime(reader["datecreated"]);
								// A SQL NULL becomes an empty string here, not null.
								rec.Employee = reader["Employee"].ToString();
								rec.User = reader["User"].ToString();
								rec.Computer = reader["Computer"].ToString();
								rec.GwUser = reader["GwUser"].ToString();
								rec.Tag = null;

								if (RecordMeetsFilter(rec, filter))
								{
									result.Add(rec);
								}
							}
						} //using NpgsqlDataReader
					} //using NpgsqlCommand
					// The transaction only reads; committing ends it before the connection is
					// disposed.
					tran.Commit();
				} //using NpgsqlTransaction
			} //using NpgsqlConnection
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|LoadCacheInfoRecords|{1}|{2}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
			return result.ToArray();
		}

		public CacheRecord[] LoadCacheRecords(CacheFilter filter)
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|LoadCacheRecords|{1}|{2}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o"), filter));

			if (string.IsNullOrEmpty(getConnectionString()))
				throw new InvalidOperationException("The persistor has not been initialized.");

			string sql = "SELECT ROWID, typpozadavku, klic, datum, datecreated, data, Employee, \"User\", Computer, GwUser FROM b2bklicdatumdata";

			Trace.WriteLineIf(ssIntfData.Enabled, string.Format("[{0}]|sql|{1}", ssIntfData.DisplayName, sql));
			
			List<CacheRecord> result = new List<CacheRecord>();
			using (NpgsqlConnection conn = new NpgsqlConnection(getConnectionString()))
			{
				conn.Open();
				using (NpgsqlTransaction tran = conn.BeginTransaction())
				{
					using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn, tran))
					{
						string where = CreateWhereClause(filter, cmd);
						if (!string.IsNullOrEmpty(where))
							sql += " WHERE " + where;

						Trace.WriteLineIf(ssIntfData.Enabled, string.Format("[{0}]|sql|{1}", ssIntfData.DisplayName, sql));
						cmd.CommandText = sql;

						using (NpgsqlDataReader reader = cmd.ExecuteReader())
						{
							while (reader.Read())
							{
								CacheRecord rec = new CacheRecord();
								rec.UniqueID = reader["ROWID"].ToString();
								rec.Type = (RecordType)(Int32)reader["typpozadavku"];
								rec.Key = reader["klic"].ToString();
								rec.ValidityDate = GetNullableDateTime(reader["datum"]);
								rec.Created = GetDateTime(reader["datecreated"]);
								// Requires non-null bytea; a NULL data column throws
								// InvalidCastException.
								rec.Data = (byte[])reader["data"];
								rec.Employee = reader["Employee"].ToString();
								rec.User = reader["User"].ToString();
								rec.Computer = reader["Computer"].ToString();
								rec.GwUser = reader["GwUser"].ToString();
								rec.Tag = null;

								if (RecordMeetsFilter(rec, filter))
								{
									result.Add(rec);
								}
							}
						} //using NpgsqlDataReader
					} //using NpgsqlCommand
					tran.Commit();
				} //using NpgsqlTransaction
			} //using NpgsqlConnection

			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|LoadCacheRecords|{1}|{2}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
			return result.ToArray();
		}

		public string LoadServerSettingsXml()
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|SaveCacheRecord|{1}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o")));

			if (string.IsNullOrEmpty(getConnectionString()))
				throw new InvalidOperationException("The persistor has not been initialized.");

			string result = null;
			string sql = "SELECT config FROM config WHERE dbid = @dbid";

			Trace.WriteLineIf(ssIntfData.Enabled, string.Format("[{0}]|sql|{1}", ssIntfData.DisplayName, sql));

			Guid dbid;
			// The same DBID names the database and serves as the config row key.
			using (NpgsqlConnection conn = new NpgsqlConnection(getConnectionString(out dbid)))
			{
				conn.Open();
				using (NpgsqlTransaction tran = conn.BeginTransaction())
				{
					using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn, tran))
					{
						cmd.Parameters.AddWithValue("@dbid", dbid);
						object tmp = cmd.ExecuteScalar();
						// ExecuteScalar returns null when no row exists, so both no row and a NULL
						// column give a null result.
						if (tmp != DBNull.Value)
							result = (string)tmp;
					}
					tran.Commit();
				}
			}

			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|SaveCacheRecord|{1}|{2}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o"), result));

			return result;

		}

		public void SaveCacheRecord(CacheRecord record)
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|SaveCacheRecord|{1}|{2}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o"), record));

			if (record == null)
				throw new ArgumentNullException("record");
			// Key, ValidityDate and Data must all be set; UniqueID is not written, so ROWID comes
			// from the table.
			if (string.IsNullOrEmpty(record.Key))
				throw new ArgumentException("Save of records with Key = null is not supported.", "record");
			if (!record.ValidityDate.HasValue)
				throw new ArgumentException("Save of records with ValidityDate = null is not supported.", "record");
			if (record.Data == null)
				throw new ArgumentException("Save of records without Data is not supported.", "record");

			if (string.IsNullOrEmpty(getConnectionString()))
				throw new InvalidOperationException("The persistor has not been initialized.");

			string sql = "INSERT INTO b2bklicdatumdata(typpozadavku, klic, datum, datecreated, data, Employee, \"User\", Computer, GwUser, dbid) VALUES(@typpozadavku, @klic, @datum, @datecreated, @data, @Employee, @User, @Computer, @GwUser, @dbid)";

			Trace.WriteLineIf(ssIntfData.Enabled, string.Format("[{0}]|sql|{1}", ssIntfData.DisplayName, sql));
		
			Guid dbid;
			using (NpgsqlConnection conn = new NpgsqlConnection(getConnectionString(out dbid)))
			{
				conn.Open();
				using (NpgsqlTransaction tran = conn.BeginTransaction())
				{
					using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn, tran))
					{
						cmd.Parameters.AddWithValue("@typpozadavku", (int)record.Type);
						cmd.Parameters.AddWithValue("@klic", record.Key);
						cmd.Parameters.AddWithValue("@datum", record.ValidityDate.Value.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo));
						// Written with its UTC offset, matching the first entry of DateTimeFormats
						// for reading back.
						cmd.Parameters.AddWithValue("@datecreated", record.Created.ToString("yyyy-MM-dd HH:mm:ss.ffffzzz", DateTimeFormatInfo.InvariantInfo));
						cmd.Parameters.AddWithValue("@data", record.Data);
						// Null strings become DBNull so that the column receives SQL NULL.
						cmd.Parameters.AddWithValue("@Employee", (object)record.Employee ?? DBNull.Value);
						cmd.Parameters.AddWithValue("@User", (object)record.User ?? DBNull.Value);
						cmd.Parameters.AddWithValue("@Computer", (object)record.Computer ?? DBNull.Value);
						cmd.Parameters.AddWithValue("@GwUser", (object)record.GwUser ?? DBNull.Value);
						cmd.Parameters.AddWithValue("@dbid", dbid);
						cmd.ExecuteNonQuery();
					}
					tran.Commit();
				}
			}
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|SaveCacheRecord|{1}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o")));
		}

		public void SaveServerSettingsXml(string xml)
		{
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|SaveServerSettingsXml|{1}|{2}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o"), xml));

			// Trims the XML in place, so whitespace-only input is rejected and stored text has no
			// outer whitespace.
			if (xml == null || (xml = xml.Trim()) == string.Empty)
				throw new ArgumentNullException("xml");

			if (string.IsNullOrEmpty(getConnectionString()))
				throw new InvalidOperationException("The persistor has not been initialized.");

			string sqlCount  = "SELECT COUNT(dbid) FROM config WHERE dbid=@dbid";
			string sqlUpdate = "UPDATE config SET config=@config WHERE dbid=@dbid";
			string sqlInsert = "INSERT INTO config (dbid, config) VALUES (@dbid, @config)";
			
			Guid dbid;
			using (NpgsqlConnection conn = new NpgsqlConnection(getConnectionString(out dbid)))
			{
				conn.Open();
				// Serializable so that the count and the following write act on one consistent
				// view. PostgreSQL aborts one of two conflicting concurrent writers instead of
				// letting both act on a stale count.
				using (NpgsqlTransaction tran = conn.BeginTransaction(System.Data.IsolationLevel.Serializable))
				{
					long count;
					using (NpgsqlCommand cmd = new NpgsqlCommand(sqlCount, conn, tran))
					{
						cmd.Parameters.AddWithValue("@dbid", dbid);
						count = Convert.ToInt64(cmd.ExecuteScalar());
					}

					string sql;
					// Updates when a row for this DBID exists and inserts otherwise, keeping at
					// most one config row per DBID through this path.
					if (count > 0)
						sql = sqlUpdate;
					else
						sql = sqlInsert;

					Trace.WriteLineIf(ssIntfData.Enabled, string.Format("[{0}]|sql|{1}", ssIntfData.DisplayName, sql));

					using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn, tran))
					{
						cmd.Parameters.AddWithValue("@dbid", dbid);
						cmd.Parameters.AddWithValue("@config", xml);
						Trace.WriteLineIf(ssIntfData.Enabled, string.Format("[{0}]|sql|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), sql, xml));
						cmd.ExecuteNonQuery();
					}

						tran.Commit();
				} //using transaction
			} //using connection
			Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|SaveServerSettingsXml|{1}"
				, ssIntf.DisplayName, DateTime.Now.ToString("o")));
		}

		#endregion // IEKontrolPersistor members
	} //ECommunicationServerNpgsqlPersistor
} //ECommunicationServerNpgsqlPersistor
