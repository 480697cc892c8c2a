/*
 * Values of the WM_NCHITTEST message result, naming the window part under the mouse;
 * NcMouseEventArgs carries one.
 */
namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Hodnoty WM_NCHITTEST.
	/// </summary>
	public enum FormHitTest
	{
		HTNOWHERE = 0,
		HTCLIENT = 1,
		HTCAPTION = 2,
		HTLEFT = 10,
		HTRIGHT = 11,
		HTTOP = 12,
		HTTOPLEFT = 13,
		HTTOPRIGHT = 14,
		HTBOTTOM = 15,
		HTBOTTOMLEFT = 16,
		HTBOTTOMRIGHT = 17,
		HTOBJECT = 19,
		HTCLOSE = 20,
		HTHELP = 21
	}
}
