using System.Net;

namespace VALVIVEX.Tools
{
	/// <summary>
	/// Kodovani textu do HTML (tisky a nahledy).
	/// </summary>
	public static class HttpUtility
	{
		public static string HtmlEncode(string s)
		{
			return WebUtility.HtmlEncode(s);
		}
	}
}
