using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ECommunication.UI
{
	/// <summary>
	/// Panel s rámečkem se zaoblenými rohy v barvě BorderColor.
	/// </summary>
	internal class RoundCornerPanel : Panel
	{
		private Color _borderColor = Color.Gray;

		public RoundCornerPanel()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		[DefaultValue(typeof(Color), "Gray")]
		public Color BorderColor
		{
			get { return _borderColor; }
			set { _borderColor = value; Invalidate(); }
		}

		public int CornerRadius { get; set; } = 6;

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
			if (r.Width <= 2 * CornerRadius || r.Height <= 2 * CornerRadius)
			{
				return;
			}
			int d = CornerRadius * 2;
			using (GraphicsPath path = new GraphicsPath())
			using (Pen pen = new Pen(BorderColor))
			{
				path.AddArc(r.X, r.Y, d, d, 180, 90);
				path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
				path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
				path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
				path.CloseFigure();
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				e.Graphics.DrawPath(pen, path);
			}
		}
	}
}
