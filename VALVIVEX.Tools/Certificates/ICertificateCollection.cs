using valvivex.lib.Certificates;

namespace VALVIVEX.Tools.Certificates
{
	/// <summary>
	/// Kolekce certifikatu s hledanim podle vydavatele a serioveho cisla.
	/// </summary>
	public interface ICertificateCollection
	{
		int Count { get; }

		bool Contains(ICertificateInfo certificate);

		int IndexOf(ICertificateInfo certificate);
	}
}
