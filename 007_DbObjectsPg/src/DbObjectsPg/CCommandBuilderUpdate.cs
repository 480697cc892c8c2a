using System;
using System.Data;
using System.Data.Common;

using Npgsql;
using NpgsqlTypes;

namespace DbObjectsPg
{
	public class CCommandBuilderUpdate
	{
		public static NpgsqlCommand Build(string ServerTableName, DataColumn[] UpdatableServerCols)
		{
			NpgsqlCommand retval = GenerateCommand(ServerTableName, UpdatableServerCols);

			retval.Parameters.Add("@ID", NpgsqlDbType.Integer, 0, "ID");
			var paramTS = retval.Parameters.Add("@TS", NpgsqlDbType.Bytea, 8, "TS");
			// InputOutput lets the adapter write the refreshed TS back into the row.
			paramTS.Direction = ParameterDirection.InputOutput;

			return retval;
		}

		private static NpgsqlCommand GenerateCommand(String ServerTableName, DataColumn[] UpdatableServerCols)
		{
			NpgsqlCommand retval = AConnection.CreateSqlCommand();
			string colNames = "";
			foreach (DataColumn col in UpdatableServerCols)
			{
				// ID and TS never appear in the SET list.
				if (col != null && col.ColumnName != "ID" && col.ColumnName != "TS")
				{
					NpgsqlParameter pr = retval.CreateParameter();
					pr.ParameterName = "@" + col.ColumnName;
					pr.SourceColumn = col.ColumnName;
					pr.NpgsqlDbType = STypeMap.App2Db(col.DataType);
					retval.Parameters.Add(pr);
					colNames += col.ColumnName;
					colNames += " = ";
					colNames += "@";
					colNames += col.ColumnName;
					colNames += ",";
				}
			}
			colNames = colNames.TrimEnd(new char[] { ',' });

			// Raises an error when the row is gone, or when @ts is given and differs from the
			// stored value. A null @ts skips the check.
			string t = "begin tran;" +

"declare @tsA as timestamp;" +

"SELECT @tsA = ts " +
	"FROM [{0}] WITH(HOLDLOCK, ROWLOCK) WHERE [ID] = @ID;" +

"if @tsA is null " +
  "    raiserror('Záznam už v tabuľke neexistuje', 16, 1) " +
  "else " +
  "if @ts is not null and @tsA <> @ts " +
  "    raiserror('Dáta boli zmenené iným používateľom', 16, 1) " +
  "else " +
	"    UPDATE [{0}] SET ";

			t += colNames;

			t += " WHERE [ID] = @ID;" +
				"if @@ERROR = 0 " +
				"    select @TS = TS from [{0}] WHERE [ID] = @ID;" +
				"commit;";

			t = String.Format(t, ServerTableName);

			retval.CommandText = t;

			return retval;
		}
	}
}
