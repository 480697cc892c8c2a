using System.Windows.Forms;

namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Udalost mysi nad neklientskou casti okna; HitTest rika nad kterou.
	/// </summary>
	public class NcMouseEventArgs : MouseEventArgs
	{
		public NcMouseEventArgs(FormHitTest hitTest, MouseButtons button, int clicks, int x, int y, int delta)
			: base(button, clicks, x, y, delta)
		{
			HitTest = hitTest;
		}

		public FormHitTest HitTest { get; private set; }

		/// <summary>
		/// Udalost byla obslouzena; vychozi zpracovani zpravy se neprovede.
		/// </summary>
		public bool Handled { get; set; }
	}
}
