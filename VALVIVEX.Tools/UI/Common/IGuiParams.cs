namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Parametry oken modulu (meritko, napoveda, resolver kritickych chyb, uloziste nastaveni).
	/// </summary>
	public interface IGuiParams
	{
		float CustomScalingFactor { get; }

		string DefaultHelpUrl { get; }

		ICriticalExceptionResolver CriticalExceptionResolver { get; }

		IUserPreferencesPersistor UserPreferencesPersistor { get; }
	}
}
