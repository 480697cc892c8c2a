/*
 * Tells whether any row in another table refers to a given ID. It first asks the server for the
 * foreign keys that point at tableName, and returns false when there are none. Then it runs one
 * count query per key that joins the referencing table on all of that key's columns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Zalnerix.Data;
using Npgsql;

namespace DbObjectsPg
{
	public class SqlHelper
	{
		public static bool IsRecordUsed(ATransaction t, string tableName, int id)
		{
			string sqlComm = "exec sp_fkeys @pktable_name = @tableName";
			// "]" is doubled because the table name is later placed inside square brackets.
			string quotedTableName = (tableName ?? string.Empty).Replace("]", "]]");

			DataTable pksInfo = new DataTable();
			NpgsqlDataAdapter a = new NpgsqlDataAdapter();
			a.SelectCommand = AConnection.CreateSqlCommand(sqlComm, t);
			a.SelectCommand.Parameters.AddWithValue("@tableName", (object)tableName ?? DBNull.Value);
			a.Fill(pksInfo);

			if (pksInfo.Rows.Count < 1)
			{
				return false;
			}

			sqlComm = "select count(*) from [{0}] inner join [{1}] on {2} where [{0}].[ID] = " + id.ToString();

			DataView dw = new DataView(pksInfo);
			// Sorting by FK_NAME, then KEY_SEQ descending, keeps each key's columns together with
			// the highest sequence first.
			dw.Sort = "FK_NAME, KEY_SEQ DESC";

			string joinCondition;
			DataRowView dr;
			for (int i = 0; i < dw.Count; i++)
			{
				dr = dw[i];
				joinCondition = string.Empty;

				while(true)
				{
					joinCondition += "[" + dr["FKTABLE_NAME"]?.ToString() + "].[" + dr["FKCOLUMN_NAME"]?.ToString() + "] = [" + quotedTableName + "].[" + dr["PKCOLUMN_NAME"]?.ToString() + "]";

					// The inner loop consumes rows and advances the outer i until KEY_SEQ 1, so a
					// two-column key yields "a = x AND b = y" in one condition.
					if ((Int16)dr["KEY_SEQ"] <= 1)
					{
						break;
					}

					joinCondition += " AND ";
					i++;
					dr = dw[i];
				}
                
				NpgsqlCommand c = AConnection.CreateSqlCommand();
				c.CommandText = string.Format(sqlComm, quotedTableName, "" + dr["FKTABLE_NAME"], joinCondition);
				c.Connection = t.Connection;
				c.Transaction = (NpgsqlTransaction)t;
				
				// The first key with a positive count returns true at once.
				if ((System.Int32)c.ExecuteScalar() > 0)
				{
					return true;
				}
			}

			return false;
		}
	}
}
