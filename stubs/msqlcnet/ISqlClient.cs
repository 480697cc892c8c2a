// Stand-in for the vendor's MSQL client interface (msqlcnet), which cannot be had here: the members the
// modules call. A database is named by its file name (e.g. "eparafa.pg"); rows are given as column names
// plus values in the same order.
namespace MSQL
{
	public interface ISqlClient : ISqlContract
	{
		/// <summary>Opens database <paramref name="dbName"/> on <paramref name="server"/>.</summary>
		void Attach(string dbName, string server);

		void Detach(string dbName);

		/// <summary>Fills <paramref name="values"/> from the row whose key equals the key column's value; false when there is none.</summary>
		bool Get(string dbName, string table, string[] colNames, ref object[] values);

		/// <summary>Inserts the row or updates the given columns of the row with the same key.</summary>
		void Set(string dbName, string table, string[] colNames, object[] values);

		/// <summary>Deletes the rows matching every non-null value.</summary>
		void Delete(string dbName, string table, string[] colNames, object[] values);

		/// <summary>First page (object[rows, colNames.Length]) of the rows matching every non-null value, in key order.</summary>
		object NextVFirst(string dbName, string table, string[] colNames, object[] values, int count);

		/// <summary>Next page: the rows whose key follows the key in <paramref name="values"/> (the last row read).</summary>
		object NextV(string dbName, string table, string[] colNames, object[] values, int count);

		/// <summary>First page of all rows (index null) or of those whose <paramref name="index"/> columns equal their values.</summary>
		object NextVFirst(string dbName, string table, string[] colNames, object[] values, int count, string[] index);

		/// <summary>Next page after the key in <paramref name="values"/>, of all rows or of those matching the index columns.</summary>
		object NextV(string dbName, string table, string[] colNames, object[] values, int count, string[] index);

		/// <summary>Runs a select with named parameters; object[rows, columns].</summary>
		object Query(string dbName, string select, string[] sqlParams, object[] paramValues);
	}
}
