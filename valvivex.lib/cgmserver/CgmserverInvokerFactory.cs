/*
 * Creates a CgmserverInvoker bound to the given core; each call returns a new instance.
 */
namespace valvivex.lib.cgmserver
{
	/// <summary>
	/// Vydává CgmserverInvoker (přes ValvivexContainer.Resolve&lt;ICgmserverInvokerFactory&gt;).
	/// </summary>
	public class CgmserverInvokerFactory : ICgmserverInvokerFactory
	{
		public ICgmserverInvoker CreateCgmserverInvoker(int hwnd, ICgmserverInvokerCore2 core)
		{
			return new CgmserverInvoker(core);
		}
	}
}
