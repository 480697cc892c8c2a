namespace valvivex.lib.cgmserver
{
	/// <summary>
	/// Volání funkce serveru: POST vstupu (JSON) na {server}{context}{function}, vrací tělo odpovědi.
	/// </summary>
	public interface ICgmserverInvoker
	{
		string Invoke(int hwnd, string context, string function, string input);
	}
}
