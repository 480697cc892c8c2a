using System;

namespace DbObjectsPg
{
	/// <summary>
	/// Rozhranie na db objekty.
	/// </summary>
	public interface IGUIDDbObject: IDbObject
	{
		/// <summary>
		/// Identifikator.
		/// </summary>
		object GUID {get;}
		
		/// <summary>
		/// Nacitaj sa.
		/// </summary>
		/// <param name="t">Transakcia v ktorej si ulozeny.</param>
		/// <param name="guid">Identifikator.</param>
		void Load(ATransaction t, System.Guid guid);
	}
}
