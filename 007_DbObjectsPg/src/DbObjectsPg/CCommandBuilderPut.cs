/*
 * Builds an insert-if-absent command for one table from its insertable columns and its key
 * columns. GenerateCommand adds one typed parameter for each column other than ID and TS. It then
 * composes text that first looks for a row whose key columns match the parameters and inserts only
 * when no such row is found. Build adds @ID and @TS as output parameters, which carry back the ID
 * and TS of either the found row or the new row. When every key parameter is null, both the lookup
 * and the insert are skipped and @ID stays null.
 */
using System;
using System.Data;
using System.Data.Common;

using Npgsql;
using NpgsqlTypes;

namespace DbObjectsPg
{
	public class CCommandBuilderPut
	{
		public static NpgsqlCommand Build(string ServerTableName, DataColumn[] InsertableServerCols, DataColumn[] ServerPrimaryKey)
		{
			NpgsqlCommand retval = GenerateCommand(ServerTableName, InsertableServerCols, ServerPrimaryKey);

			var paramID = retval.Parameters.Add("@ID", NpgsqlDbType.Integer, 4, "ID");
			paramID.Direction = ParameterDirection.Output;
			var paramTS = retval.Parameters.Add("@TS", NpgsqlDbType.Bytea, 8, "TS");
			paramTS.Direction = ParameterDirection.Output;

			return retval;
		}

		private static NpgsqlCommand GenerateCommand(string ServerTableName, DataColumn[] InsertableServerCols, DataColumn[] ServerPrimaryKey)
		{
			NpgsqlCommand retval = AConnection.CreateSqlCommand();
			string recordNotExistsCondition = "";
			string recordExistsCondition = "";
			string colNames = "";
			string values = "";
			// Without a key, every insertable column except ID and TS serves as the key. The ID
			// and TS slots are left null, and the loop below skips them.
			if (ServerPrimaryKey == null || ServerPrimaryKey.Length < 1)
			{ //aspon jeden primarny kluc nutny vzdy !!!
				int len = InsertableServerCols.Length;
				ServerPrimaryKey = new DataColumn[len];
				for (int i = 0; i < len; i++)
				{
					if (InsertableServerCols[i].ColumnName != "ID" && InsertableServerCols[i].ColumnName != "TS")
					{
						ServerPrimaryKey[i] = InsertableServerCols[i];
					}
				}
			}
			foreach (DataColumn col in InsertableServerCols)
			{
				if (col != null && col.ColumnName != "ID" && col.ColumnName != "TS")
				{
					NpgsqlParameter pr = retval.CreateParameter();
					pr.ParameterName = "@" + col.ColumnName;
					pr.SourceColumn = col.ColumnName;
					pr.NpgsqlDbType = STypeMap.App2Db(col.DataType);
					retval.Parameters.Add(pr);
					colNames += col.ColumnName + ",";
					values += "@" + col.ColumnName + ",";
				}
			}
			colNames = colNames.TrimEnd(new char[] { ',' });
			values = values.TrimEnd(new char[] { ',' });

			foreach (DataColumn pkcol in ServerPrimaryKey)
			{
				if (pkcol != null && pkcol.ColumnName != "ID" && pkcol.ColumnName != "TS")
				{
					// For key columns A (nullable) and B this yields "@A is null and @B is null"
					// and "(A = @A or (A is null and @A is null)) and (B = @B)". The trailing
					// five-character " and " is cut off below.
					recordNotExistsCondition += "@" + pkcol.ColumnName + " is null and ";
					recordExistsCondition += "(" + pkcol.ColumnName + " = @" + pkcol.ColumnName;
					if (pkcol.AllowDBNull)
					{
						recordExistsCondition += " or (" + pkcol.ColumnName + " is null and @" + pkcol.ColumnName + " is null)";
					}
					recordExistsCondition += ") and ";
				}
			}
			if (recordExistsCondition.EndsWith(" and ")) recordExistsCondition = recordExistsCondition.Substring(0, recordExistsCondition.Length - 5);
			if (recordNotExistsCondition.EndsWith(" and ")) recordNotExistsCondition = recordNotExistsCondition.Substring(0, recordNotExistsCondition.Length - 5);

			// The insert runs in its own transaction. Only when it reports no error does the text
			// read back the new identity and that row's TS and commit.
			string t = "select @ID = null " +
					"if not (" + recordNotExistsCondition + ") " +
					"  begin " +
					"    SELECT @ID = [ID], @TS = TS " +
					"FROM [" + ServerTableName + "] " +
					"WHERE " + recordExistsCondition + ";" +
					"    if @ID is null " +
					"      begin " +
					"        begin tran;" +
					"        INSERT INTO [" + ServerTableName + "](" + colNames + ") " +
					"VALUES (" + values + ");" +
					"        if @@ERROR = 0 " +
					"          begin " +
					"            SELECT @ID = @@IDENTITY;" +
					"            SELECT @TS = TS FROM [" + ServerTableName + "] WHERE [ID] = @ID;" +
					"            commit " +
					"          end " +
					"        else " +
					"          rollback " +
					"      end " +
					"  end;";


			retval.CommandText = t;

			return retval;
		}
	}
}
