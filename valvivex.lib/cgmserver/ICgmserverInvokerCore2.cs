namespace valvivex.lib.cgmserver
{
	/// <summary>
	/// Volající serveru s typem a adresou svého AIS.
	/// </summary>
	public interface ICgmserverInvokerCore2 : ICgmserverInvokerCore
	{
		string AisType { get; }
		string AisUrl { get; }
	}
}
