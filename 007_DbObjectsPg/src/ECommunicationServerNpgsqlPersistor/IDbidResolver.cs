using System;

namespace ECommunicationServerNpgsqlPersistor
{
	/// <summary>
	/// Summary description for IDbidResolver.
	/// </summary>
	public interface IDbidResolver
	{
		/// <summary>
		/// Returns the database identifier as a Guid.
		/// </summary>
		Guid extractDBID();
	}
}
