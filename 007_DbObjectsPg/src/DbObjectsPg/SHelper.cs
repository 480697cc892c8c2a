/*
 * DataRow and DataTable utilities, plus parsing a date and a sex flag from a code of six date
 * digits, an optional slash and three or four digits.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Data.SqlTypes;

namespace DbObjectsPg
{
	public class SHelper
	{
		#region Statické metody

		public static bool IsDesignTime
		{
			get
			{
				// With no entry assembly, as inside a designer host, this is true.
				return Assembly.GetEntryAssembly() == null;
			}
		}

		public static void CopyRow(DataRow drDestination, DataRow drSource, bool CopyHiddenColumns)
		{
			// bride agregacnim polim (bez DefaultValue)
			foreach (DataColumn dc in drDestination.Table.Columns)
			{
				// Columns are matched by the destination's column names, so the source must have
				// each copied name; hidden columns are copied only when asked.
				if (CopyHiddenColumns || dc.ColumnMapping != MappingType.Hidden) drDestination[dc] = drSource[dc.ColumnName];
			}
		}

		public static void CopyRow(DataRow drDestination, DataRow drSource)
		{
			CopyRow(drDestination, drSource, false);
		}

		/// <summary>
		/// Returns a DateTime or DBNull. jeMuz is true or false, or DBNull when the text does not
		/// match the pattern.
		/// </summary>
		public static object GetDatumFromRC(string rc, out object jeMuz)
		{
			jeMuz = DBNull.Value;
			if (rc == null) return DBNull.Value;

			Regex r = new Regex(@"^(?<rok>\d\d)(?<mes>\d\d)(?<den>\d\d)/?(?<cislo>\d\d\d\d?)$");
			Match m = r.Match(rc);

			if (!m.Success) return DBNull.Value;

			string rok = m.Result("${rok}");
			string mesec = m.Result("${mes}");
			string den = m.Result("${den}");

			int iRok = int.Parse(rok);
			int iMesec = int.Parse(mesec);
			int iDen = int.Parse(den);

			// A month of 50 or more sets false and subtracts 50, then months above 12 drop by 10
			// until they fit, e.g. 72 becomes 22 and then 12.
			if (iMesec < 50)
			{
				jeMuz = true;
			}
			else
			{
				jeMuz = false;
				iMesec = iMesec - 50;
			}

			while (iMesec > 12)
			{
				iMesec = iMesec - 10;
			}

			// The day check is coarse; impossible dates such as 30 February are rejected by the
			// DateTime constructor below.
			if (iMesec < 1 || iMesec > 12 || iDen < 1 || iDen > 31)
			{
				return DBNull.Value;
			}

			DateTime d;

			try
			{
				// The 2000s are tried first; a future date, or a value with a 3-digit suffix (with or
				// without slash), falls back to the 1900s.
				d = new DateTime(iRok + 2000, iMesec, iDen);
			}
			catch (ArgumentOutOfRangeException)
			{
				return DBNull.Value;
			}

			// E.g. "855212/1234" gives month 2 and false, first 2085-02-12, which lies in the
			// future, so the result is 1985-02-12.
			if (d > DateTime.Now || m.Result("${cislo}").Length == 3)
			{
				d = new DateTime(iRok + 1900, iMesec, iDen); // nez sem roce 2000 nebyli, tak necpat
			}

			if (d < SqlDateTime.MinValue.Value || d > SqlDateTime.MaxValue.Value)
			{
				return DBNull.Value;
			}

			return d;
		}

		public static Nullable<T> GetNullable<T>(object obj) where T : struct
		{
			if (obj == null || obj is DBNull)
			{
				return null;
			}
			else
			{
				// Unboxes directly, so obj must hold exactly T, or an InvalidCastException
				// follows.
				return (T)obj;
			}
		}

		public static void ImportRows(DataTable table, DataTable toImport)
		{
			// BeginLoadData turns off notifications and constraint checks for the import; the
			// finally turns them back on even when an import fails.
			table.BeginLoadData();
			try
			{
				foreach (DataRow dr in toImport.Rows)
				{
					table.ImportRow(dr);
				}
			}
			finally
			{
				table.EndLoadData();
			}
		}

		public static bool IsColumnNameInDataTable(DataTable dataTable, string columnName)
		{
			if (dataTable == null)
			{
				return false;
			}
			else if (columnName == null)
			{
				return false;
			}
			else
			{
				return dataTable.Columns.Contains(columnName);
			}
		}

		public static void MergeTables(DataTable table, DataTable toAdd)
		{
			DataSet ds = null;
			string toAddTableName = toAdd.TableName;
			string tableTableName = table.TableName;
			bool changedToAddTableName = false;
			bool changedTableTableName = false;

			// Merge works through a DataSet, so a table without one gets a temporary DataSet that
			// is removed again in finally.
			if (table.DataSet == null)
			{
				ds = new DataSet();
				ds.Tables.Add(table);
			}

			try
			{
				// toAdd takes the target table's name so Merge maps its rows into table; the old
				// name is restored in finally.
				if (toAdd.TableName != table.TableName)
				{
					toAdd.TableName = table.TableName;
					changedToAddTableName = true;
				}

				table.DataSet.Merge(toAdd);
			}
			finally
			{
				if (ds != null)
				{
					ds.Tables.Remove(table);
				}

				if (changedTableTableName)
				{
					table.TableName = tableTableName;
				}

				if (changedToAddTableName)
				{
					toAdd.TableName = toAddTableName;
				}
			}
		}
		#endregion
	}
}
