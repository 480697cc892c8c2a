namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Uloziste uzivatelskych nastaveni oken: hodnota pod klicem a nazvem.
	/// </summary>
	public interface IUserPreferencesPersistor
	{
		string this[string key, string name] { get; set; }

		void Save();

		void DeleteAll();
	}
}
