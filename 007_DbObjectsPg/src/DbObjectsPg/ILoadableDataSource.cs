using System.ComponentModel;
using Zalnerix.Data;

namespace DbObjectsPg
{
	/// <summary>
	/// Summary description for ILoadableDataSource.
	/// </summary>
	public interface ILoadableDataSource:IListSource
	{
		/// <summary>
		/// Adds filtered loading within a transaction to an IListSource used for data binding.
		/// </summary>
		void Load(Filter filter, ATransaction t);
		
	}
}
