/*
 * Public contract for UI elements that can render their contents as an HTML string.
 */
namespace ECommunication.UI
{
	public interface IHtmlSupport
	{
		string GetHtml();
	}
}
