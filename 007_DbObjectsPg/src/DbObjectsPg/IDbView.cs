/*
 * Contract for a row list that loads, optionally filtered, and deletes or refreshes single rows by
 * integer ID inside a transaction.
 */
using Zalnerix.Data;

namespace DbObjectsPg
{
	/// <summary>
	/// Summary description for IDbView.
	/// </summary>
	public interface IDbView
	{
		string CaptionText {get;}
		DbObjects.IRow[] Rows {get;}
		
		void Load(ATransaction t);
		void Load(Filter filter, ATransaction t);
		void Delete(int ID, ATransaction t);
		void RefreshRow(int ID, ATransaction t);

		DbObjects.IRow GetIRow(int index);
	}
}
