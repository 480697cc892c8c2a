/*
 * Factory contract that builds an ICgmserverInvoker from a window handle and server call data.
 */
namespace valvivex.lib.cgmserver
{
	public interface ICgmserverInvokerFactory
	{
		/// <summary>
		/// core supplies the server name, port and AIS type and URL.
		/// </summary>
		ICgmserverInvoker CreateCgmserverInvoker(int hwnd, ICgmserverInvokerCore2 core);
	}
}
