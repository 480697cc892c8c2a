/*
 * Keeps the label's width and sets its height to fit the word-wrapped text whenever the text, font
 * or size changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Popisek, ktery pri dane sirce zalamuje text a roste do vysky, aby se vesel cely.
	/// </summary>
	public class GrowLabel : Label
	{
		private bool _growing;

		public GrowLabel()
		{
			// Turned off so the base Label does not size itself to one line.
			AutoSize = false;
		}

		private void ResizeLabel()
		{
			// Setting Height raises SizeChanged and calls back here; the flag stops that
			// recursion, and a zero width leaves no room to measure.
			if (_growing || Width <= 0)
				return;
			try
			{
				_growing = true;
				Size size = TextRenderer.MeasureText(Text, Font, new Size(Width - Padding.Horizontal, int.MaxValue), TextFormatFlags.WordBreak);
				// Example: measured height 30 with padding 2 top and bottom gives 34, unless
				// MinimumSize.Height is larger.
				Height = Math.Max(size.Height + Padding.Vertical, MinimumSize.Height);
			}
			finally
			{
				_growing = false;
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			ResizeLabel();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			ResizeLabel();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			ResizeLabel();
		}
	}
}
