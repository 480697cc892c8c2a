using System.Windows.Forms;

namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// TabControl, jehoz zalozky lze skryt; stranky se pak prepinaji jen z kodu.
	/// </summary>
	public class MultiViewTabControl : TabControl
	{
		private bool _hideTabs;

		public bool HideTabs
		{
			get { return _hideTabs; }
			set
			{
				_hideTabs = value;
				if (value)
				{
					Appearance = TabAppearance.FlatButtons;
					SizeMode = TabSizeMode.Fixed;
					ItemSize = new System.Drawing.Size(0, 1);
				}
			}
		}
	}
}
