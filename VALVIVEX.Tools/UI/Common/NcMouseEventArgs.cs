using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Myš v neklientské části okna: tlačítko, bod na obrazovce a část okna pod ním.
	/// </summary>
	public class NcMouseEventArgs : HandledEventArgs
	{
		public NcMouseEventArgs(MouseButtons button, Point location, FormHitTest hitTest)
		{
			Button = button;
			Location = location;
			HitTest = hitTest;
		}

		public MouseButtons Button { get; private set; }
		public Point Location { get; private set; }
		public FormHitTest HitTest { get; private set; }
	}
}
