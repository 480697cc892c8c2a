/*
 * View-side operations keyed by GUID, both run inside the caller's transaction. Delete removes the
 * row with that GUID from ServerTableName. RefreshRow re-reads that one row with the view's own
 * filter and merges it into the in-memory DataView. When the row no longer matches, RefreshRow
 * drops the local copy instead.
 */
using System;
using System.Runtime.Serialization;

using Zalnerix.Data;
using DbObjects;
using Npgsql;
using System.Data.SqlClient;

namespace DbObjectsPg
{
	[Serializable]
	public abstract class GUIDDbView : CView, IGUIDDbView
	{
		public GUIDDbView() { }

		protected GUIDDbView(SerializationInfo info, StreamingContext context)
			: base(info, context) { }

		public virtual void Delete(Guid guid, ATransaction t)
		{
			NpgsqlCommand c = AConnection.CreateSqlCommand();
			c.CommandText = "DELETE FROM " + ServerTableName + " WHERE GUID = @GUID";

			c.Parameters.AddWithValue("@GUID", guid);

			c.Connection = t.Connection;
			c.Transaction = (NpgsqlTransaction)t;

			try
			{
				c.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				// A SqlException with Number 547 is rethrown as
				// UserDbDeleteConstraintConflictException; any other SqlException is rethrown
				// unchanged.
				if (e.Number == 547)
				{
					throw new UserDbDeleteConstraintConflictException(e);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Reload řádek daného GUID
		/// </summary>
		public virtual void RefreshRow(Guid guid, ATransaction t)
		{
			// Combining InnerFilter with the GUID match means the row comes back only while it
			// still meets the view's filter.
			Filter filter = InnerFilter & new Filter(ServerTableName + ".GUID", Operator.je_rovne, guid);

			adapter.SelectCommand = CCommandBuilderSelect.Build(ServerTableName, ServerTableNameAs, Joins, SelectableFields, Modifiers, filter);
			adapter.SelectCommand.Connection = t.Connection;
			adapter.SelectCommand.Transaction = (NpgsqlTransaction)t;
			OnAfterCreateSqlCommand();


			// Clone copies only the schema, so the fetch lands in an empty scratch table of the
			// same shape.
			System.Data.DataTable tb = DataView.Table.Clone();
			adapter.Fill(tb);

			if (tb.Rows.Count > 0)
			{
				DataView.Table.BeginLoadData();
				try
				{
					// LoadDataRow with acceptChanges true updates the row that has the same
					// primary key, or adds it, and leaves no pending change.
					DataView.Table.LoadDataRow(tb.Rows[0].ItemArray, true);
				}
				finally
				{
					DataView.Table.EndLoadData();
				}
			}

			else 
			{
				// v případě fltrace mohl být guid smazán (poslední smazaný řádek nemá změněné GUID a nejde dle guidu najít v DataView). V takovém případe hledáme jen dle GUID

				System.Data.DataView dvRow = new System.Data.DataView(DataView.Table);
				// Sorting by GUID lets Find locate the local row by that value alone.
				dvRow.Sort = "GUID";
				int rowIndex = dvRow.Find(guid);
				if (rowIndex >= 0)
				{
					System.Data.DataRowView drowv = dvRow[rowIndex];
					// AcceptChanges after Delete removes the row outright, so no pending delete
					// stays in the table.
					drowv.Delete(); drowv.Row.AcceptChanges();
				}
			}
		}
	}
}
