// Stand-in for the vendor's MSQL data contract (msqlcnet's MSQL.ISqlContract), which cannot be had here: the
// row and query members of the client that callers reach through this interface (008's EpnSqlClient).
namespace MSQL
{
	public interface ISqlContract
	{
		bool Get(string dbName, string table, string[] colNames, ref object[] values);

		void Set(string dbName, string table, string[] colNames, object[] values);

		void Delete(string dbName, string table, string[] colNames, object[] values);

		object NextVFirst(string dbName, string table, string[] colNames, object[] values, int count);

		object NextV(string dbName, string table, string[] colNames, object[] values, int count);

		object Query(string dbName, string select, string[] sqlParams, object[] paramValues);
	}
}
