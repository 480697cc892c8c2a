using System.ComponentModel;
using DbObjects;

namespace DbObjectsPg
{
	/// <summary>
	/// Rozhranie na db objekty.
	/// </summary>
	public interface IDbObject: IDirty, INotifyPropertyChanged
	{
		/// <summary>
		/// Identifikator.
		/// </summary>
		object ID {get;}
		
		/// <summary>
		/// Uloz sa.
		/// </summary>
		/// <param name="t">Transakcia v ktorej si ulozeny.</param>
		void Save(ATransaction t);

		/// <summary>
		/// Zmaz sa.
		/// </summary>
		/// <param name="t">Transakcia v ktorej si ulozeny.</param>
		void Delete(ATransaction t);
		
		/// <summary>
		/// Nacitaj sa.
		/// </summary>
		/// <param name="t">Transakcia v ktorej si ulozeny.</param>
		/// <param name="ID">Identifikator.</param>
		void Load(ATransaction t, int ID);
	}
}
