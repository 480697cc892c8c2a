using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Formulář, který si sám kreslí neklientskou část (rám, hlavičku, patičku): klientská oblast podle
	/// GetClientRectangle, části okna podle NcHitTest, myš a kreslení rámu přes OnNc* metody.
	/// </summary>
	public class NcPaintFormTemplate<T> : BaseFormTemplate<T> where T : IGuiParams, new()
	{
		private const int WM_NCCALCSIZE = 0x0083;
		private const int WM_NCHITTEST = 0x0084;
		private const int WM_NCPAINT = 0x0085;
		private const int WM_NCACTIVATE = 0x0086;
		private const int WM_NCMOUSEMOVE = 0x00A0;
		private const int WM_NCLBUTTONDOWN = 0x00A1;
		private const int WM_NCLBUTTONUP = 0x00A2;
		private const int WM_NCMOUSELEAVE = 0x02A2;

		public NcPaintFormTemplate()
		{
			FormBorderStyle = FormBorderStyle.None;
		}

		/// <summary>Okno je aktivní (rám se kreslí aktivní barvou).</summary>
		protected bool IsNcActive { get; private set; } = true;

		/// <summary>Klientská oblast v rámci daných mezí okna; základ ji nechává celou.</summary>
		protected virtual Rectangle GetClientRectangle(Rectangle bounds)
		{
			return bounds;
		}

		/// <summary>Část okna pod bodem (souřadnice obrazovky).</summary>
		internal virtual FormHitTest NcHitTest(Point point)
		{
			Rectangle client = GetClientRectangle(Bounds);
			if (client.Contains(point))
			{
				return FormHitTest.HTCLIENT;
			}
			return Bounds.Contains(point) ? FormHitTest.HTCAPTION : FormHitTest.HTNOWHERE;
		}

		protected virtual void OnNcPaint(PaintEventArgs e) { }
		protected virtual void OnNcMouseDown(NcMouseEventArgs e) { }
		protected virtual void OnNcMouseUp(NcMouseEventArgs e) { }
		protected virtual void OnNcMouseMove(NcMouseEventArgs e) { }
		protected virtual void OnNcMouseLeave(HandledEventArgs e) { }

		/// <summary>Překreslí neklientskou část.</summary>
		protected void InvalidateNc()
		{
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Bez rámu systému kreslí formulář svůj rám do vlastní plochy.
			OnNcPaint(new PaintEventArgs(e.Graphics, new Rectangle(Point.Empty, Size)));
		}

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case WM_NCHITTEST:
					base.WndProc(ref m);
					if ((int)m.Result == (int)FormHitTest.HTCLIENT)
					{
						m.Result = (IntPtr)(int)NcHitTest(PointFromLParam(m.LParam));
					}
					return;
				case WM_NCACTIVATE:
					IsNcActive = m.WParam != IntPtr.Zero;
					Invalidate();
					break;
				case WM_NCMOUSEMOVE:
					OnNcMouseMove(new NcMouseEventArgs(MouseButtons.None, PointFromLParam(m.LParam), (FormHitTest)(int)m.WParam));
					break;
				case WM_NCLBUTTONDOWN:
					NcMouseEventArgs down = new NcMouseEventArgs(MouseButtons.Left, PointFromLParam(m.LParam), (FormHitTest)(int)m.WParam);
					OnNcMouseDown(down);
					if (down.Handled) return;
					break;
				case WM_NCLBUTTONUP:
					NcMouseEventArgs up = new NcMouseEventArgs(MouseButtons.Left, PointFromLParam(m.LParam), (FormHitTest)(int)m.WParam);
					OnNcMouseUp(up);
					if (up.Handled) return;
					break;
				case WM_NCMOUSELEAVE:
					OnNcMouseLeave(new HandledEventArgs());
					break;
			}
			base.WndProc(ref m);
		}

		private static Point PointFromLParam(IntPtr lParam)
		{
			int v = unchecked((int)(long)lParam);
			return new Point((short)(v & 0xFFFF), (short)((v >> 16) & 0xFFFF));
		}
	}
}
