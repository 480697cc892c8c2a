namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Zdroj zprav o prubehu dlouhe operace.
	/// </summary>
	public interface IProgressProvider
	{
		event ProgressMessageEventHandler ProgressMessage;
	}
}
