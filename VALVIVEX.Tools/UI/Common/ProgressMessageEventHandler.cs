/*
 * Handler type for IProgressProvider.ProgressMessage progress reports.
 */
namespace VALVIVEX.Tools.UI.Common
{
	public delegate void ProgressMessageEventHandler(object sender, ProgressMessageEventArgs e);
}
