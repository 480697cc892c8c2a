namespace valvivex.lib.cgmserver
{
	/// <summary>
	/// Údaje pro volání serveru: kam (ServerName, ServerPort) a za který AIS (hlavičky X-VALVIVEX-AISTYPE/AISURL).
	/// </summary>
	public interface ICgmserverInvokerCore2 : ICgmserverInvokerCore
	{
		string AisType { get; }
		string AisUrl { get; }
		string ServerName { get; }
		string ServerPort { get; }
	}
}
