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
			// InputOutput lets the adapter write the refreshed TS back into the row; the row that
			// RETURNING gives only carries it, so the adapter takes the parameters alone.
			paramTS.Direction = ParameterDirection.InputOutput;
			retval.UpdatedRowSource = UpdateRowSource.OutputParameters;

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

			// Updates no row when the row is gone, or when @TS is given and differs from the
			// stored value, which the adapter reports as a concurrency violation. A null @TS skips
			// the check. TS = DEFAULT gives the row a new TS, and RETURNING hands it to @TS.
			string t = "UPDATE {0} SET ";

			t += colNames;

			t += ",TS = DEFAULT WHERE ID = @ID AND (@TS IS NULL OR TS = @TS) RETURNING TS;";

			t = String.Format(t, ServerTableName);

			retval.CommandText = t;

			return retval;
		}
	}
}
