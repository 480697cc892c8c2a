/*
 * Keeps every setting in one static DataTable shared by all callers, keyed by object name and
 * config name, with values held as Base64-serialized strings. The static constructor builds the
 * table and the adapter's SQL commands, then loads all rows inside a transaction. Getters, setters
 * and the Clear methods work on the in-memory rows under a single lock. Changes reach the database
 * right away through Save(DataRow) or a one-off transaction, or later when a caller passes its own
 * transaction to Save. Load replaces the table contents with what the select returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zalnerix;
using Npgsql;
using NpgsqlTypes;

namespace DbObjectsPg {
	public class ConfigurationBase {
		#region Static

		/// <summary>
		/// Shared by all threads, and its commands get a new connection and transaction before each
		/// use. For that reason every caller in this class holds sync while using it.
		/// </summary>
		static NpgsqlDataAdapter da = new NpgsqlDataAdapter();
		static DataTable dt = new DataTable("Configuration");
		static object sync = new object();

		static ConfigurationBase() {
			dt.Columns.Add("ID", typeof(Int32));
			dt.Columns["ID"].AutoIncrement = true;
			// New in-memory rows get local IDs counting up from this seed until the database
			// returns the stored ID.
			dt.Columns["ID"].AutoIncrementSeed = 1073741824L;
			dt.Columns["ID"].AutoIncrementStep = 1L;

			dt.Columns.Add("ObjectName", typeof(string));
			dt.Columns.Add("ConfigName", typeof(string));
			dt.Columns.Add("ConfigValue", typeof(string));

			dt.PrimaryKey = new DataColumn[] { dt.Columns["ID"] };

			// Selects only the rows tied to the user name returned by suser_sname(), and flattens
			// object and setting names into the table's columns.
			da.SelectCommand = new NpgsqlCommand("SELECT SConfig.ID,SObject.Name AS ObjectName,SConfig.Name AS ConfigName,SConfig.Value AS ConfigValue " +
				"FROM SConfig INNER JOIN SUser on SConfig.ID_SUser = SUser.ID " +
				"INNER JOIN SObject on SConfig.ID_SObject = SObject.ID " +
				"WHERE SUser.Name = suser_sname();");

			da.DeleteCommand = new NpgsqlCommand("if(EXISTS(SELECT * FROM SConfig WITH (UPDLOCK,HOLDLOCK) WHERE ID = @ID))   DELETE FROM SConfig WHERE ID = @ID");
			da.DeleteCommand.Parameters.Add("@ID", NpgsqlDbType.Integer, 0, "ID");

			// Acts as an upsert. It finds or creates the user and object rows, then updates the
			// setting if one exists for that user, object and name, otherwise inserts it, and
			// returns its ID.
			da.InsertCommand = new NpgsqlCommand(
				"declare @ID_SUser as int " +
				"select @ID_SUser = ID from SUser where Name = suser_sname() " +
				"if(@ID_SUser is null) " +
				"  begin " +
				"    insert into SUser(Popis) values(null) " +
				"    select @ID_SUser = @@IDENTITY " +
				"  end " +
				"declare @ID_SObject as int " +
				"select @ID_SObject = ID from SObject where Name = @ObjectName " +
				"if(@ID_SObject is null) " +
				"  begin " +
				"    insert into SObject(Name) values(@ObjectName) " +
				"    select @ID_SObject = @@IDENTITY " +
				"  end " +
				"select @ID = ID from SConfig with(UPDLOCK,HOLDLOCK) where ID_SUser = @ID_SUser and ID_SObject = @ID_SObject and [Name] = @ConfigName " +
				"if(@ID is null) " +
				"  begin " +
				"    insert into SConfig(ID_SUser, ID_SObject, Name, Value) values(@ID_SUser, @ID_SObject, @ConfigName, @ConfigValue) " +
				"    select @ID = @@IDENTITY " +
				"  end " +
				"else " +
				"  begin " +
				"    update SConfig set Value = @ConfigValue where ID = @ID " +
				"  end; ");

			da.InsertCommand.Parameters.Add("@ID", NpgsqlDbType.Integer, 0, "ID");
			// Output direction plus the ID source column let the adapter write the returned key
			// back into the row.
			da.InsertCommand.Parameters["@ID"].Direction = ParameterDirection.Output;
			da.InsertCommand.Parameters.Add("@ObjectName", NpgsqlDbType.Varchar, 255, "ObjectName");
			da.InsertCommand.Parameters.Add("@ConfigName", NpgsqlDbType.Varchar, 255, "ConfigName");
			da.InsertCommand.Parameters.Add("@ConfigValue", NpgsqlDbType.Text, 0, "ConfigValue");

			// Modified rows go through the same upsert script as new ones.
			da.UpdateCommand = da.InsertCommand;

			// Runs on first use of the class, so a load failure here means the class cannot
			// initialize.
			using (ATransaction t = AConnection.BeginTransaction()) {
				Load(t);
				t.Commit();
			}
		}


		public static void ClearAll(bool saveImmediately) {
			lock (sync) {
				// Rows are collected first and deleted afterwards, because deleting an added row
				// removes it from dt.Rows and would break the running enumeration.
				List<DataRow> toDelete = new List<DataRow>();
				foreach (DataRow dr in dt.Rows) {
					if ((dr.RowState & DataRowState.Deleted) == 0) {
						toDelete.Add(dr);
					}
				}
				foreach (DataRow dr in toDelete) {
					dr.Delete();
				}
				if (saveImmediately) {
					using (ATransaction t = AConnection.BeginTransaction()) {
						Save(t);
						t.Commit();
					}
				}
			}
		}

		public static void ClearConfig(string configName, bool saveImmediately) {
			lock (sync) {
				List<DataRow> toDelete = new List<DataRow>();
				foreach (DataRow dr in dt.Rows) {
					// The state test comes first because reading a column of a deleted row throws.
					if ((dr.RowState & DataRowState.Deleted) == 0
						&& dr["ConfigName"].ToString() == configName) {

						toDelete.Add(dr);
					}
				}
				foreach (DataRow dr in toDelete) {
					dr.Delete();
				}
				if (saveImmediately) {
					using (ATransaction t = AConnection.BeginTransaction()) {
						Save(t);
						t.Commit();
					}
				}
			}
		}

		public static void ClearConfigLike(string configName, bool saveImmediately) {
			lock (sync) {
				List<DataRow> toDelete = new List<DataRow>();
				foreach (DataRow dr in dt.Rows) {
					if ((dr.RowState & DataRowState.Deleted) == 0
						&& dr["ConfigName"].ToString().Contains(configName)) {

						toDelete.Add(dr);
					}
				}
				foreach (DataRow dr in toDelete) {
					dr.Delete();
				}
				if (saveImmediately) {
					using (ATransaction t = AConnection.BeginTransaction()) {
						Save(t);
						t.Commit();
					}
				}
			}
		}

		public static void ClearObject(string objectName, bool saveImmediately) {
			lock (sync) {
				List<DataRow> toDelete = new List<DataRow>();
				foreach (DataRow dr in dt.Rows) {
					if ((dr.RowState & DataRowState.Deleted) == 0
						&& dr["ObjectName"].ToString() == objectName) {

						toDelete.Add(dr);
					}
				}
				foreach (DataRow dr in toDelete) {
					dr.Delete();
				}
				if (saveImmediately) {
					using (ATransaction t = AConnection.BeginTransaction()) {
						Save(t);
						t.Commit();
					}
				}
			}
		}

		public static void Load(ATransaction t) {
			lock (sync) {
				// Clearing first drops any unsaved local changes, so the table then holds only
				// what the select returns.
				dt.Clear();
				da.SelectCommand.Connection = t.Connection;
				da.SelectCommand.Transaction = (NpgsqlTransaction)t;
				da.Fill(dt);
			}
		}

		public static void Save(ATransaction t) {
			lock (sync) {
				da.InsertCommand.Connection = t.Connection;
				da.InsertCommand.Transaction = (NpgsqlTransaction)t;
				da.UpdateCommand.Connection = t.Connection;
				da.UpdateCommand.Transaction = (NpgsqlTransaction)t;
				da.DeleteCommand.Connection = t.Connection;
				da.DeleteCommand.Transaction = (NpgsqlTransaction)t;
				// Sends every pending insert, update and delete inside the caller's transaction;
				// the caller must commit it.
				da.Update(dt);
			}
		}

		#endregion

		#region Protected

		/// <summary>
		/// Smaze control do configurace
		/// </summary>
		protected static void DeleteValue(string objectName, string configName, bool saveImmediately) {
			lock (sync) {
				// FindRow sees only rows that are not deleted, so a second delete of the same
				// setting does nothing.
				DataRow dr = FindRow(objectName, configName);
				if (dr != null) {
					dr.Delete();
					if (saveImmediately) {
						Save(dr);
					}
				}
			}
		}



		/// <summary>
		/// vraci objekt do configu
		/// </summary>
		protected static object GetValue(string objectName, string configName) {
			string s = null;
			// Only the string is read under the lock; deserializing happens after the lock is
			// released.
			lock (sync) {
				DataRow dr = FindRow(objectName, configName);
				if (dr != null) {
					s = dr["ConfigValue"].ToString();
				}
			}
			if (s != null) {
				return Zalnerix.Base64Serializer.DeserializeObject(s);
			} else {
				return null;
			}
		}


		/// <summary>
		/// uklada objekt do configu
		/// </summary>
		protected static void SetValue(string objectName, string configName, object configValue, bool saveImmediately) {
			// Serializing happens before the lock is taken, so a failing serializer leaves the
			// table untouched.
			string svalue = Zalnerix.Base64Serializer.SerializeObject(configValue);
			lock (sync) {
				DataRow dr = FindRow(objectName, configName);
				if (dr != null) {
					dr["ConfigValue"] = svalue;
				} else {
					dr = dt.NewRow();
					dr["ObjectName"] = objectName;
					dr["ConfigName"] = configName;
					dr["ConfigValue"] = svalue;
					dt.Rows.Add(dr);
				}
				if (saveImmediately) {
					Save(dr);
				}
			}
		}

		#endregion

		#region Private

		private static DataRow FindRow(string objectName, string configName) {
			// Single quotes are doubled so that a value like it's becomes it''s inside the filter
			// literal. When several rows match, the first one wins.
			DataRow[] drs = dt.Select(string.Format("ObjectName = '{0}' AND ConfigName = '{1}'", EscapeFilterValue(objectName), EscapeFilterValue(configName)));
			if (drs.Length < 1) {
				return null;
			}
			return drs[0];
		}

		private static string EscapeFilterValue(string value) {
			return value == null ? null : value.Replace("'", "''");
		}

		private static void Save(DataRow dr) {
			// Opens its own transaction for this one row and commits it; a row with no pending
			// change causes no database work.
			if (dr.RowState != DataRowState.Unchanged) {
				using (ATransaction t = AConnection.BeginTransaction()) {
					da.InsertCommand.Connection = t.Connection;
					da.InsertCommand.Transaction = (NpgsqlTransaction)t;
					da.UpdateCommand.Connection = t.Connection;
					da.UpdateCommand.Transaction = (NpgsqlTransaction)t;
					da.DeleteCommand.Connection = t.Connection;
					da.DeleteCommand.Transaction = (NpgsqlTransaction)t;
					da.Update(new DataRow[] { dr });
					t.Commit();
				}
			}

		}

		#endregion
	}
}
