namespace valvivex.lib.cgmserver
{
	/// <summary>
	/// Přihlašovací údaje volání serveru, které modul předává MSQL klientovi (DbTools.CreateDb).
	/// </summary>
	public interface ICgmserverInvokerCore
	{
	}
}
