using System;

namespace DbObjectsPg
{
	/// <summary>
	/// Summary description for IDbView.
	/// </summary>
	public interface IGUIDDbView:IDbView
	{
		/// <summary>
		/// Guid-keyed counterparts of the integer-ID Delete and RefreshRow inherited from IDbView.
		/// </summary>
		void Delete(Guid guid, ATransaction t);
		void RefreshRow(Guid guid, ATransaction t);
	}
}
