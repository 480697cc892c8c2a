/*
 * Builds a delete command for one table, keyed on ID, with a TS parameter used for an optimistic
 * check. The text locks and reads the row's ts, raises an error when @ts is given and differs from
 * it, and otherwise deletes the row, all inside one begin/commit block.
 */
using Npgsql;
using NpgsqlTypes;

namespace DbObjectsPg
{
	public class CCommandBuilderDelete
	{
		public static NpgsqlCommand Build(string ServerTableName)
		{
			NpgsqlCommand retval = AConnection.CreateSqlCommand();

			retval.CommandText = GenerateText(ServerTableName);

			retval.Parameters.Add("@ID", NpgsqlDbType.Integer, 0, "ID");
			retval.Parameters.Add("@TS", NpgsqlDbType.Bytea, 0, "TS");

			return retval;
		}

		private static string GenerateText(string ServerTableName)
		{
			return string.Format("begin tran;" +

"declare @tsA as timestamp;" +

"SELECT @tsA = ts " +
	"FROM [{0}] WITH(HOLDLOCK, ROWLOCK) WHERE [ID] = @ID;" +

"if @tsA is not null " +
  "  begin " +
  "      if @ts is not null and @tsA <> @ts " +
	"          raiserror('Dáta v tabuľke boli zmenené iným používateľom', 16, 1);" +
	"      else " +
	"          DELETE FROM [{0}] WHERE [ID] = @ID;" +
  "  end;" +

"commit;", ServerTableName);
		}
	}
}
