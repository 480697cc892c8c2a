// Stand-in for the vendor's MSQL client class MSQL.SqlClientSharp (msqlcnet), which cannot be had here.
// Each database is a SQLite file <folder>/<dbName>.sqlite (Mono.Data.Sqlite over the system libsqlite3);
// the folder comes from the appSetting or environment variable "MSQL.Folder" (default: the user's
// local application data, msqlcnet). A missing file is made from the schema <dbName>.sql found in that
// folder or in sql/ next to the running program. The server address is traced, not used.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace MSQL
{
	public class SqlClientSharp : ISqlClient
	{
		readonly Dictionary<string, SqliteConnection> connections = new Dictionary<string, SqliteConnection>(StringComparer.OrdinalIgnoreCase);

		public static string Folder
		{
			get
			{
				string folder = ConfigurationManager.AppSettings["MSQL.Folder"];
				if (string.IsNullOrEmpty(folder)) folder = Environment.GetEnvironmentVariable("MSQL.Folder");
				if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "msqlcnet");
				return folder;
			}
		}

		public void Attach(string dbName, string server)
		{
			System.Diagnostics.Trace.WriteLine(string.Format("msqlcnet Attach {0} at {1}", dbName, server));
			Detach(dbName);
			Directory.CreateDirectory(Folder);
			string file = Path.Combine(Folder, dbName + ".sqlite");
			bool create = !File.Exists(file);
			string schema = null;
			if (create)
			{
				schema = new[] { Path.Combine(Folder, dbName + ".sql"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", dbName + ".sql") }.FirstOrDefault(File.Exists);
				if (schema == null) throw new FileNotFoundException(string.Format("Database {0} does not exist and no schema {0}.sql was found.", dbName), file);
			}
			SqliteConnection connection = new SqliteConnection("Data Source=" + file);
			connection.Open();
			if (create)
			{
				using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(schema), connection)) cmd.ExecuteNonQuery();
			}
			connections[dbName] = connection;
		}

		public void Detach(string dbName)
		{
			SqliteConnection connection;
			if (connections.TryGetValue(dbName, out connection))
			{
				connection.Dispose();
				connections.Remove(dbName);
			}
		}

		SqliteConnection Connection(string dbName)
		{
			SqliteConnection connection;
			if (!connections.TryGetValue(dbName, out connection)) throw new InvalidOperationException(string.Format("Database {0} is not attached.", dbName));
			return connection;
		}

		/// <summary>The table's primary key column.</summary>
		string Key(SqliteConnection connection, string table)
		{
			using (SqliteCommand cmd = new SqliteCommand("PRAGMA table_info(" + Name(table) + ")", connection))
			using (SqliteDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					if (Convert.ToInt32(reader["pk"]) == 1) return reader["name"].ToString();
				}
			}
			throw new InvalidOperationException(string.Format("Table {0} has no key.", table));
		}

		static string Name(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		static int KeyIndex(string[] colNames, string key)
		{
			int index = Array.FindIndex(colNames, c => string.Equals(c, key, StringComparison.OrdinalIgnoreCase));
			if (index < 0) throw new ArgumentException(string.Format("The key column {0} is not among the columns given.", key));
			return index;
		}

		static SqliteCommand Command(SqliteConnection connection, string sql, string[] names, object[] values)
		{
			SqliteCommand cmd = new SqliteCommand(sql, connection);
			// A parameter name may carry the service's type ("@pid:Guid", "@od:datetime"); SQLite binds by the name alone,
			// the value converted to that type.
			for (int i = 0; i < names.Length; i++) cmd.Parameters.AddWithValue(names[i].Split(':')[0], Typed(names[i], values[i]) ?? DBNull.Value);
			return cmd;
		}

		static object Typed(string name, object value)
		{
			int colon = name.IndexOf(':');
			if (colon < 0 || value == null) return value;
			switch (name.Substring(colon + 1).ToLowerInvariant())
			{
				case "datetime": return value is DateTime ? value : DateTime.Parse(value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
				case "int32": return Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
				case "guid": return value is Guid ? value : Guid.Parse(value.ToString());
				default: return value;
			}
		}

		public bool Get(string dbName, string table, string[] colNames, ref object[] values)
		{
			SqliteConnection connection = Connection(dbName);
			string key = Key(connection, table);
			int k = KeyIndex(colNames, key);
			string sql = string.Format("SELECT {0} FROM {1} WHERE {2} = @key", string.Join(", ", colNames.Select(Name)), Name(table), Name(key));
			using (SqliteCommand cmd = Command(connection, sql, new[] { "@key" }, new[] { values[k] }))
			using (SqliteDataReader reader = cmd.ExecuteReader())
			{
				if (!reader.Read()) return false;
				for (int i = 0; i < colNames.Length; i++) values[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
			}
			return true;
		}

		public void Set(string dbName, string table, string[] colNames, object[] values)
		{
			SqliteConnection connection = Connection(dbName);
			string key = Key(connection, table);
			KeyIndex(colNames, key);
			string[] names = colNames.Select((c, i) => "@p" + i).ToArray();
			string updates = string.Join(", ", colNames.Where(c => !string.Equals(c, key, StringComparison.OrdinalIgnoreCase)).Select(c => Name(c) + " = excluded." + Name(c)));
			string sql = string.Format("INSERT INTO {0} ({1}) VALUES ({2}) ON CONFLICT({3}) DO {4}", Name(table), string.Join(", ", colNames.Select(Name)),
				string.Join(", ", names), Name(key), updates.Length == 0 ? "NOTHING" : "UPDATE SET " + updates);
			using (SqliteCommand cmd = Command(connection, sql, names, values)) cmd.ExecuteNonQuery();
		}

		/// <summary>"WHERE a = @p0 AND ..." over the non-null values; the names and values to bind.</summary>
		static string Where(string[] colNames, object[] values, List<string> names, List<object> bound)
		{
			List<string> terms = new List<string>();
			for (int i = 0; i < colNames.Length && i < values.Length; i++)
			{
				if (values[i] == null) continue;
				names.Add("@w" + i);
				bound.Add(values[i]);
				terms.Add(Name(colNames[i]) + " = @w" + i);
			}
			return terms.Count == 0 ? "" : " WHERE " + string.Join(" AND ", terms);
		}

		public void Delete(string dbName, string table, string[] colNames, object[] values)
		{
			List<string> names = new List<string>();
			List<object> bound = new List<object>();
			string where = Where(colNames, values, names, bound);
			if (where.Length == 0) throw new ArgumentException("Delete needs at least one value.");
			using (SqliteCommand cmd = Command(Connection(dbName), "DELETE FROM " + Name(table) + where, names.ToArray(), bound.ToArray())) cmd.ExecuteNonQuery();
		}

		public object NextVFirst(string dbName, string table, string[] colNames, object[] values, int count)
		{
			SqliteConnection connection = Connection(dbName);
			List<string> names = new List<string>();
			List<object> bound = new List<object>();
			string where = Where(colNames, values, names, bound);
			return Page(connection, table, colNames, where, names, bound, count);
		}

		public object NextV(string dbName, string table, string[] colNames, object[] values, int count)
		{
			SqliteConnection connection = Connection(dbName);
			string key = Key(connection, table);
			int k = KeyIndex(colNames, key);
			return Page(connection, table, colNames, " WHERE " + Name(key) + " > @after", new List<string> { "@after" }, new List<object> { values[k] }, count);
		}

		public object NextVFirst(string dbName, string table, string[] colNames, object[] values, int count, string[] index)
		{
			return NextVIndexed(dbName, table, colNames, values, count, index, false);
		}

		public object NextV(string dbName, string table, string[] colNames, object[] values, int count, string[] index)
		{
			return NextVIndexed(dbName, table, colNames, values, count, index, true);
		}

		/// <summary>Rows whose index columns equal their values in <paramref name="values"/>; with <paramref name="after"/> only those after its key.</summary>
		object NextVIndexed(string dbName, string table, string[] colNames, object[] values, int count, string[] index, bool after)
		{
			SqliteConnection connection = Connection(dbName);
			string[] names = (index ?? new string[0]).Concat(after ? new[] { Key(connection, table) } : new string[0]).ToArray();
			object[] bound = names.Select(n => values[KeyIndex(colNames, n)]).ToArray();
			string[] terms = names.Select((n, i) => Name(n) + (after && i == names.Length - 1 ? " > @w" : " = @w") + i).ToArray();
			string where = terms.Length == 0 ? "" : " WHERE " + string.Join(" AND ", terms);
			return Page(connection, table, colNames, where, names.Select((n, i) => "@w" + i).ToList(), bound.ToList(), count);
		}

		object Page(SqliteConnection connection, string table, string[] colNames, string where, List<string> names, List<object> bound, int count)
		{
			string sql = string.Format("SELECT {0} FROM {1}{2} ORDER BY {3} LIMIT {4}", string.Join(", ", colNames.Select(Name)), Name(table), where, Name(Key(connection, table)), count);
			using (SqliteCommand cmd = Command(connection, sql, names.ToArray(), bound.ToArray())) return Rows(cmd);
		}

		public object Query(string dbName, string select, string[] sqlParams, object[] paramValues)
		{
			using (SqliteCommand cmd = Command(Connection(dbName), select, sqlParams ?? new string[0], paramValues ?? new object[0])) return Rows(cmd);
		}

		static object[,] Rows(SqliteCommand cmd)
		{
			List<object[]> rows = new List<object[]>();
			int width;
			using (SqliteDataReader reader = cmd.ExecuteReader())
			{
				width = reader.FieldCount;
				while (reader.Read())
				{
					object[] row = new object[width];
					for (int i = 0; i < width; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
					rows.Add(row);
				}
			}
			object[,] result = new object[rows.Count, width];
			for (int r = 0; r < rows.Count; r++)
				for (int c = 0; c < width; c++) result[r, c] = rows[r][c];
			return result;
		}
	}
}
