/*
 * A borderless wizard window whose frame is painted entirely by this code: a one-pixel border, a
 * bitmap header with a close button and an optional demo notice with a hyperlink, and a gradient
 * footer with text, a clock, a help button and an optional settings button. NcHitTest turns these
 * drawn regions into hit-test codes. The non-client mouse handlers consume a left press on a
 * clickable spot and act on the release. OnNcPaint records the hyperlink rectangle that the click
 * tests later read. A one-second timer repaints the footer only when the formatted clock text has
 * changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using ECommunication.Properties;
using VALVIVEX.Tools.UI.Common;

namespace ECommunication.UI
{
	/// <summary>
	/// Derives from NcPaintForm, whose overridable hooks (NcHitTest, OnNcPaint, GetClientRectangle,
	/// the OnNc* mouse events and PaintNcArea) let this class draw and handle its whole non-client
	/// frame.
	/// </summary>
	internal class WizzardBaseForm2 : NcPaintForm
	{
		// layout measurements
		private const int LEFT_SPACE = 16;
		private const int RIGHT_SPACE = 16;
		/// <summary>
		/// Height in pixels of the header strip. It is also the height to which the header and
		/// close bitmaps are scaled, and the band that hit-testing treats as caption.
		/// </summary>
		private const int HEADER_HEIGHT = 87;
		private const int TOP_SPACE = 8;
		private const int BOTTOM_SPACE = 8;
		private const int FOOTER_HEIGHT = 32;
		private const int FOOTER_RIGHT_PADDING = 12;
		/// <summary>
		/// Pixel size of the bold demo notice font, passed with GraphicsUnit.Pixel.
		/// </summary>
		private const int DEMO_WARNING_HEIGHT = 12;
		private const int DEMO_HYPERLINK_HEIGHT = 12;
		private const string DEMO_WARNING_HYPERLINK_SEPARATOR = " |";

		// other constants
		private const int FOOTER_BUTTONS_SPACING = 5;
		private const int FOOTER_BUTTONS_LEFT_PADDING = 5;
		private static readonly int BORDER_SIZE = 1;
		/// <summary>
		/// Hit-test area of the close button, anchored inside the top-right border corner; this
		/// size is independent of the painted close bitmap's width.
		/// </summary>
		private static readonly Size CLOSE_BUTTON_SIZE = new Size(64, 64);
		private static readonly Color DARK_BLUE_COLOR = Color.FromArgb(7, 124, 192);
		private static readonly Color LIGHT_BLUE_COLOR = Color.FromArgb(223, 236, 251);
		private static readonly Color DEFAULT_BACK_COLOR = Color.White;
		/// <summary>
		/// Window-relative position, inside the header, where the demo notice text starts.
		/// </summary>
		private static readonly Point DEMO_WARNING_LOCATION = new Point(374, 69);
		/// <summary>
		/// Only WS_MAXIMIZEBOX is applied, in CreateParams.
		/// </summary>
		private const int WS_MAXIMIZEBOX = 0x00010000;
		private const int WS_MINIMIZEBOX = 0x00020000;
		private const int WS_THICKFRAME = 0x00040000;
		private const int WS_SIZEBOX = 0x00040000;
		private const int WS_SYSMENU = 0x00080000;
		private const int WS_BORDER = 0x00800000;

		/// <summary>
		/// Hyperlink area in window-relative coordinates, rewritten each time the header is painted
		/// with demo text; while it is still an empty rectangle, the hyperlink click tests never
		/// match.
		/// </summary>
		private Rectangle _demoHyperlinkRectangle = new Rectangle();
		private bool _settingsButtonVisible;
		/// <summary>
		/// Clock text drawn by the last footer paint; timer_Tick compares against it to decide
		/// whether a repaint is needed.
		/// </summary>
		private string _lastDrawnDateTime = null;

		public WizzardBaseForm2()
		{
			InitializeComponent();
			this.Icon = UIHelper.GetDefaultIcon();
			this.BackColor = DEFAULT_BACK_COLOR;
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				// Clearing the maximize-box style removes the window's maximize button.
				createParams.Style &= ~WS_MAXIMIZEBOX;				
				return createParams;
			}
		}

		[DefaultValue(false)]
		public bool SettingsButtonVisible
		{
			get { return _settingsButtonVisible; }
			// When the handle exists, only the footer cell of the settings button is repainted, so
			// the button appears or disappears without redrawing the whole frame.
			set
			{
				if (SettingsButtonVisible != value)
				{
					_settingsButtonVisible = value;
					if (this.Handle != IntPtr.Zero)
					{
						Rectangle settingsButtonRectangle = GetSettingsButtonRectangle();
						// GetSettingsButtonRectangle works in screen coordinates, but PaintNcArea
						// takes window-relative ones, hence subtracting Location.
						settingsButtonRectangle.Offset(-this.Location.X, -this.Location.Y);
						PaintNcArea(settingsButtonRectangle);
					}
				}
			}
		}

		public event HandledEventHandler SettingsClick;

		/// <summary>
		/// The handler runs inside OnNcMouseUp, which catches any exception it throws and reports
		/// it through ShowError.
		/// </summary>
		protected virtual void OnSettingsClick(HandledEventArgs e)
		{
			if (SettingsClick != null)
			{
				SettingsClick(this, e);
			}
		}

		protected override void OnNcMouseDown(NcMouseEventArgs e)
		{
			base.OnNcMouseDown(e);
			// Presses on the close, help, hyperlink and settings spots are only marked handled
			// here; the matching release in OnNcMouseUp performs the action.
			if (!e.Handled && e.Button == MouseButtons.Left)
			{
				if (e.HitTest == FormHitTest.HTCLOSE)
				{
					e.Handled = true;
					return;
				}

				if (e.HitTest == FormHitTest.HTHELP)
				{
					e.Handled = true;
					return;
				}

				// e.Location is in screen coordinates, matching what the hit-test helpers expect.
				if (PointIsWithinDemoHyperlink(e.Location))
				{
					e.Handled = true;
					return;
				}

				if (SettingsButtonVisible && PointIsWithinSettingsButton(e.Location))
				{
					e.Handled = true;
					return;
				}
			}
		}

		/// <summary>
		/// Actions fire on release of the left button, in this order: close, help, demo hyperlink,
		/// settings. The first spot that matches returns.
		/// </summary>
		protected override void OnNcMouseUp(NcMouseEventArgs e)
		{
			base.OnNcMouseUp(e);
			if (!e.Handled && e.Button == MouseButtons.Left)
			{
				if (e.HitTest == FormHitTest.HTCLOSE)
				{
					e.Handled = true;
					this.Close();
					return;
				}

				if (e.HitTest == FormHitTest.HTHELP)
				{
					e.Handled = true;
					try
					{
						this.ShowHelp();
					}
					catch (Exception ex)
					{
						this.ShowError(ex);
					}
					return;
				}

				if (PointIsWithinDemoHyperlink(e.Location))
				{
					e.Handled = true;
					PerformDemoUrlClick();
					return;
				}

				if (SettingsButtonVisible && PointIsWithinSettingsButton(e.Location))
				{
					e.Handled = true;
					// The wait cursor stays up while the handler runs and is reset afterwards;
					// because every exception is caught, the reset is always reached.
					Cursor.Current = Cursors.WaitCursor;
					try
					{
						OnSettingsClick(new HandledEventArgs());
					}
					catch (Exception ex)
					{
						this.ShowError(ex);
					}
					Cursor.Current = Cursors.Default;
					return;
				}
			}
		}

		/// <summary>
		/// Shows a hand cursor over every spot that OnNcMouseUp reacts to; elsewhere the cursor is
		/// left to the base class.
		/// </summary>
		protected override void OnNcMouseMove(NcMouseEventArgs e)
		{
			base.OnNcMouseMove(e);
			if (e.HitTest == FormHitTest.HTCLOSE
				|| e.HitTest == FormHitTest.HTHELP
				|| PointIsWithinDemoHyperlink(e.Location)
				|| (SettingsButtonVisible && PointIsWithinSettingsButton(e.Location)))
			{
				Cursor.Current = Cursors.Hand;
			}
		}

		protected override void OnNcMouseLeave(HandledEventArgs e)
		{
			base.OnNcMouseLeave(e);
		}

		/// <summary>
		/// Opens the configured demo URL through the shell with Process.Start; any failure is shown
		/// to the user instead of being thrown.
		/// </summary>
		private void PerformDemoUrlClick()
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				System.Diagnostics.Process.Start(ApplicationSettings.Instance.DemoHyperlinkUrl);
			}
			catch (Exception ex)
			{
				this.ShowError(ex);
			}
			Cursor.Current = Cursors.Default;
		}		


		/// <summary>
		/// Runs once per second. The footer is repainted only when the formatted time differs from
		/// the text last drawn, so with a format that omits seconds most ticks paint nothing.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			string dateTime = GetDateTimeToDraw();
			if (_lastDrawnDateTime != dateTime)
			{
				// Moving Bounds to origin (0,0) and keeping its bottom FOOTER_HEIGHT rows gives
				// the footer strip in window-relative coordinates; for a 700-pixel-high window
				// that is Y 668, height 32.
				Rectangle footerRectangle = this.Bounds;
				footerRectangle.Offset(-footerRectangle.X, -footerRectangle.Y);
				footerRectangle.Y += footerRectangle.Height - FOOTER_HEIGHT;
				footerRectangle.Height = FOOTER_HEIGHT;
				PaintNcArea(footerRectangle);
			}
		}

		/// <summary>
		/// The format comes from resources, so the clock's precision, and with it how often
		/// timer_Tick repaints, depends on that resource string.
		/// </summary>
		private static string GetDateTimeToDraw()
		{
			return DateTime.Now.ToString(Resources.WIZARD_FOOTER_TIME_FORMAT);
		}

		/// <summary>
		/// Shrinks the window bounds by the border and all frame margins. For bounds
		/// (0,0,1000,700): after the border it is (1,1,998,698); X becomes 17 and width 998-32=966;
		/// Y becomes 1+87+8=96 and height 698-87-8-8-32=563.
		/// </summary>
		protected override Rectangle GetClientRectangle(Rectangle bounds)
		{
			bounds.Inflate(-BORDER_SIZE, -BORDER_SIZE);
			bounds.X += LEFT_SPACE;
			bounds.Width -= LEFT_SPACE;
			bounds.Width -= RIGHT_SPACE;
			bounds.Y += HEADER_HEIGHT;
			bounds.Height -= HEADER_HEIGHT;
			bounds.Y += TOP_SPACE;
			bounds.Height -= TOP_SPACE;
			bounds.Height -= BOTTOM_SPACE;
			bounds.Height -= FOOTER_HEIGHT;
			return bounds;
		}

		/// <summary>
		/// Works in screen coordinates, comparing the point against Bounds-based rectangles.
		/// </summary>
		internal override FormHitTest NcHitTest(Point point)
		{
			FormHitTest ht = base.NcHitTest(point);

			if (ht == FormHitTest.HTCLIENT)
			{
				// Any client point in the top 88 pixels (header plus border) is reported as
				// caption, so the header drags the window.
				if (point.Y < this.Bounds.Y + HEADER_HEIGHT + BORDER_SIZE)
				{
					// handle header as a window caption
					ht = FormHitTest.HTCAPTION;
				}
				else if (PointIsWithinSettingsButton(point))
				{
					// HTOBJECT only marks the spot; the mouse handlers recognise the settings
					// button by position rather than by this code.
					ht = FormHitTest.HTOBJECT;
				}
				else
				{
					Rectangle helpButtonRectangle = GetHelpButtonRectangle();
					if (helpButtonRectangle.Contains(point))
					{
						ht = FormHitTest.HTHELP;
					}
				}
			}

			// The close test runs after the header conversion, so a point in the close square
			// counts as close whether the base or the header rule produced HTCAPTION.
			if (ht == FormHitTest.HTCAPTION)
			{
				Rectangle closeButtonRectangle = GetCloseButtonRectangle();
				if (closeButtonRectangle.Contains(point))
				{
					ht = FormHitTest.HTCLOSE;
				}
			}

			return ht;
		}

		private Rectangle GetCloseButtonRectangle()
		{
			Rectangle bounds = this.Bounds;
			// Right-aligns the 64×64 square inside the one-pixel border: for Bounds.X 100 and
			// width 1000, X = 100+1000-64-1 = 1035.
			bounds.X += bounds.Width - CLOSE_BUTTON_SIZE.Width - BORDER_SIZE;
			bounds.Y += BORDER_SIZE;
			bounds.Size = CLOSE_BUTTON_SIZE;
			return bounds;
		}

		/// <summary>
		/// A 32×32 square in the bottom-left corner of the footer, 1+5 pixels in from the window's
		/// left edge, in screen coordinates.
		/// </summary>
		private Rectangle GetHelpButtonRectangle()
		{
			Size size = new Size(FOOTER_HEIGHT, FOOTER_HEIGHT);
			Rectangle bounds = this.Bounds;
			bounds.X += BORDER_SIZE + FOOTER_BUTTONS_LEFT_PADDING;
			bounds.Y += bounds.Height - size.Height - BORDER_SIZE;
			bounds.Size = size;
			return bounds;
		}

		private Rectangle GetSettingsButtonRectangle()
		{
			Rectangle bounds = GetHelpButtonRectangle();
			// Places the settings button immediately right of help: 32 pixels of button plus 5 of
			// spacing, so a help button at X 106 puts settings at X 143.
			bounds.Offset(bounds.Width + FOOTER_BUTTONS_SPACING, 0);
			return bounds;
		}

		private bool PointIsWithinDemoHyperlink(Point ptScreen)
		{
			Rectangle rcDemoHplScreen = _demoHyperlinkRectangle;
			// The stored rectangle is window-relative; adding Location converts it to screen
			// coordinates so it can be compared with the mouse position.
			rcDemoHplScreen.Offset(this.Location);
			return rcDemoHplScreen.Contains(ptScreen);
		}

		private bool PointIsWithinSettingsButton(Point ptScreen)
		{
			return GetSettingsButtonRectangle().Contains(ptScreen);
		}

		/// <summary>
		/// Paints in layers and excludes each finished area from the clip, so the final background
		/// fill covers only what remains; order is border, close button, header, demo text, footer
		/// and its buttons, then background.
		/// </summary>
		protected override void OnNcPaint(PaintEventArgs e)
		{
			Rectangle bounds = this.Bounds;
			// Window-relative frame rectangle; every rectangle drawn below is derived from it.
			bounds.Offset(-this.Location.X, -this.Location.Y);
			if (!bounds.IntersectsWith(e.ClipRectangle))
			{
				return;
			}

			// draw border
			if (BORDER_SIZE > 0)
			{
				// The border colour follows the non-client active state: black when active, gray
				// otherwise.
				using (Brush brush = new SolidBrush(IsNcActive ? Color.Black : Color.Gray))
				{
					Rectangle rc;
					// top edge
					rc = new Rectangle(bounds.X, bounds.Y, bounds.Width, BORDER_SIZE);
					e.Graphics.FillRectangle(brush, rc);
					e.Graphics.ExcludeClip(rc);
					// right edge
					rc = new Rectangle(bounds.Right - BORDER_SIZE, bounds.Y, BORDER_SIZE, bounds.Height);
					e.Graphics.FillRectangle(brush, rc);
					e.Graphics.ExcludeClip(rc);
					// bottom edge
					rc = new Rectangle(bounds.X, bounds.Bottom - BORDER_SIZE, bounds.Width, BORDER_SIZE);
					e.Graphics.FillRectangle(brush, rc);
					e.Graphics.ExcludeClip(rc);
					// left edge
					rc = new Rectangle(bounds.X, bounds.Y, BORDER_SIZE, bounds.Height);
					e.Graphics.FillRectangle(brush, rc);
					e.Graphics.ExcludeClip(rc);
				}

				// Later parts are laid out inside the border.
				bounds.Inflate(-BORDER_SIZE, -BORDER_SIZE);
			}

			// paint close button
			Rectangle closeRectangle;
			using (Bitmap closeBitmap = Resources.close)
			{
				float closeBitmapWidthRatio = (float)closeBitmap.Width / (float)closeBitmap.Height;
				// Scales the bitmap to HEADER_HEIGHT while keeping its aspect ratio, rounding to
				// the nearest pixel: a 40×87 bitmap gives width (int)(87×0.4598+0.5) = 40.
				Size csize = new Size((int)((float)HEADER_HEIGHT * closeBitmapWidthRatio + 0.5f), HEADER_HEIGHT);
				closeRectangle = new Rectangle(bounds.Location, csize);
				closeRectangle.X = bounds.Right - closeRectangle.Width;
				if (closeRectangle.IntersectsWith(e.ClipRectangle))
				{
					DrawImage(e.Graphics, closeBitmap, closeRectangle);
				}
				// Excluded even when not redrawn, so nothing painted afterwards covers the close
				// button.
				e.Graphics.ExcludeClip(closeRectangle);
			}

			// paint header bitmap
			Rectangle headerRectangle;
			using (Bitmap headerBitmap = Resources.header)
			{
				float headerBitmapWidthRatio = (float)headerBitmap.Width / (float)headerBitmap.Height;
				Size bsize = new Size((int)((float)HEADER_HEIGHT * headerBitmapWidthRatio + 0.5f), HEADER_HEIGHT);
				headerRectangle = new Rectangle(bounds.Location, bsize);

				if (headerRectangle.IntersectsWith(e.ClipRectangle))
				{
					DrawImage(e.Graphics, headerBitmap, headerRectangle);
				}
			}

			// paint header background
			Rectangle headerColorRectangle = Rectangle.FromLTRB(
				headerRectangle.Right,
				headerRectangle.Top,
				closeRectangle.Left,
				headerRectangle.Bottom);
			// The colour fill between the header bitmap and the close button is drawn only when
			// there is a gap; otherwise FromLTRB yields a zero or negative width.
			if (headerRectangle.Right < closeRectangle.Left)
			{
				using (Bitmap headerColorBitmap = Resources.HeaderColor)
				{
					if (headerColorRectangle.IntersectsWith(e.ClipRectangle))
					{
						DrawImage(e.Graphics, headerColorBitmap, headerColorRectangle);
					}
				}
			}

			// The demo text is redrawn, and _demoHyperlinkRectangle refreshed, only when the
			// header area is part of the clip.
			Rectangle headerRectangleUnion = Rectangle.Union(headerRectangle, headerColorRectangle);
			if (headerRectangleUnion.IntersectsWith(e.ClipRectangle))
			{
				// paint Demo text
				string demoText = ApplicationSettings.Instance.DemoWarningText;
				if (!string.IsNullOrEmpty(demoText))
				{
					TextRenderingHint oldTextHint = e.Graphics.TextRenderingHint;
					// ClearType is used only for the demo text; the previous hint is restored once
					// that text is drawn.
					e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
					using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(0, 64, 113)))
					{
						Point demoTextLocation = DEMO_WARNING_LOCATION;
						using (Font demoFont = new Font(FontFamily.GenericSansSerif, DEMO_WARNING_HEIGHT, FontStyle.Bold, GraphicsUnit.Pixel))
						{
							e.Graphics.DrawString(demoText, demoFont, textBrush, DEMO_WARNING_LOCATION);
							// Advances past the measured notice text, rounded to whole pixels, so
							// the separator and then the hyperlink follow it on the same line.
							demoTextLocation.X += (int)(e.Graphics.MeasureString(demoText, demoFont).Width + 0.5f);
							e.Graphics.DrawString(DEMO_WARNING_HYPERLINK_SEPARATOR, demoFont, textBrush, demoTextLocation);
							demoTextLocation.X += (int)(e.Graphics.MeasureString(DEMO_WARNING_HYPERLINK_SEPARATOR, demoFont).Width + 0.5f);
						}

						string demoDisplayText = ApplicationSettings.Instance.DemoHyperlinkText;
						using (Font demoHplFont = new Font(FontFamily.GenericSansSerif, DEMO_HYPERLINK_HEIGHT, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Pixel))
						{
							e.Graphics.DrawString(demoDisplayText, demoHplFont, textBrush, demoTextLocation);
							SizeF demoDisplayTextSize = e.Graphics.MeasureString(demoDisplayText, demoHplFont);
							Rectangle demoHplRectangle = new Rectangle(demoTextLocation, Size.Ceiling(demoDisplayTextSize));
							// Trims the clickable area so it never reaches under the close button:
							// with Right 900 and close Left 880, the width shrinks by 20.
							if (demoHplRectangle.Right > closeRectangle.Left)
							{
								demoHplRectangle.Width -= (demoHplRectangle.Right - closeRectangle.Left);
							}
							// When the link starts beyond the close button's left edge the trim
							// goes negative, so the width is clamped to 0, which makes the
							// hyperlink unclickable.
							if (demoHplRectangle.Width < 0)
							{
								demoHplRectangle.Width = 0;
							}
							// Stored for PointIsWithinDemoHyperlink, which reads it on each mouse
							// event until the next header paint.
							_demoHyperlinkRectangle = demoHplRectangle;
						}
					}

					e.Graphics.TextRenderingHint = oldTextHint;
				}
			}

			// exclude header bitmap and background from painting
			e.Graphics.ExcludeClip(headerRectangle);
			e.Graphics.ExcludeClip(headerColorRectangle);

			// paint footer
			Rectangle footerRectangle = bounds;
			// The footer is the bottom 32 pixels inside the border.
			footerRectangle.Height = FOOTER_HEIGHT;
			footerRectangle.Y = bounds.Bottom - footerRectangle.Height;
			if (footerRectangle.IntersectsWith(e.ClipRectangle))
			{
				Rectangle excessFooterRectangle = footerRectangle;
				// hack for GDI+: gradient brush created for one pixel more in vertical dimension (prevents thin border from artifacts)
				excessFooterRectangle.Y--;
				excessFooterRectangle.Height++;
				// A vertical gradient from light blue at the top to dark blue at the bottom.
				using (LinearGradientBrush brush = new LinearGradientBrush(excessFooterRectangle, LIGHT_BLUE_COLOR, DARK_BLUE_COLOR, LinearGradientMode.Vertical))
				{
					e.Graphics.FillRectangle(brush, footerRectangle);
				}

				// paint footer text
				DrawFooterText(e.Graphics, Resources.WIZARD_FOOTER_TEXT, footerRectangle, ContentAlignment.MiddleCenter);

				// Right-aligned clock text stays 12 pixels clear of the right edge.
				Rectangle rectangleAvailableForDateTimeText = footerRectangle;
				rectangleAvailableForDateTimeText.Width -= FOOTER_RIGHT_PADDING;
				string textDateTime = GetDateTimeToDraw();
				DrawFooterText(e.Graphics, textDateTime, rectangleAvailableForDateTimeText, ContentAlignment.MiddleRight);
				// update variables for timer
				_lastDrawnDateTime = textDateTime;

				// paint help button
				Rectangle helpButtonRectangle = GetHelpButtonRectangle();
				// GetHelpButtonRectangle is in screen coordinates; subtracting Location brings it
				// into this paint's window-relative space, and the intersect keeps it inside the
				// footer.
				helpButtonRectangle.Offset(-this.Location.X, -this.Location.Y);
				using (Bitmap helpButtonBitmap = Resources.otaznik)
				{
					helpButtonRectangle.Intersect(footerRectangle);
					if (helpButtonRectangle.IntersectsWith(e.ClipRectangle))
					{
						DrawImage(e.Graphics, helpButtonBitmap, helpButtonRectangle);
					}
					// Excluding the button keeps the final background fill from covering it.
					e.Graphics.ExcludeClip(helpButtonRectangle);
				}

				// paint settings button
				if (SettingsButtonVisible)
				{
					Rectangle settingsButtonRectangle = GetSettingsButtonRectangle();
					settingsButtonRectangle.Offset(-this.Location.X, -this.Location.Y);
					using (Bitmap settingsButtonBitmap = Resources.Settings)
					{
						settingsButtonRectangle.Intersect(footerRectangle);
						if (settingsButtonRectangle.IntersectsWith(e.ClipRectangle))
						{
							DrawImage(e.Graphics, settingsButtonBitmap, settingsButtonRectangle);
						}
						e.Graphics.ExcludeClip(settingsButtonRectangle);
					}
				}

				// exclude footer background from painting
				e.Graphics.ExcludeClip(footerRectangle);
			}

			// paint background
			if (!e.Graphics.IsClipEmpty)
			{
				// Whatever the clip still holds, mainly the client margins around the content
				// panel, is filled with BackColor.
				using (SolidBrush backgroundBrush = new SolidBrush(this.BackColor))
				{
					e.Graphics.FillRectangle(backgroundBrush, bounds);
				}
			}
		}

		/// <summary>
		/// TileFlipXY makes scaling sample mirrored edge pixels rather than blending with empty
		/// space, which avoids faint edges around stretched bitmaps.
		/// </summary>
		private void DrawImage(Graphics g, Image image, Rectangle destRect)
		{
			using (ImageAttributes ia = new ImageAttributes())
			{
				ia.SetWrapMode(WrapMode.TileFlipXY);
				g.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ia);
			}
		}

		/// <summary>
		/// Draws white, bold, single-line text in the given rectangle, translating a
		/// ContentAlignment into StringFormat alignments.
		/// </summary>
		private void DrawFooterText(Graphics g, string text, Rectangle destRect, ContentAlignment textAlign)
		{
			StringAlignment alignmentH = StringAlignment.Near;
			StringAlignment alignmentV = StringAlignment.Near;
			// Top alignments keep Near in both directions; for example, MiddleRight maps to
			// vertical Center and horizontal Far.
			switch (textAlign)
			{
			case ContentAlignment.MiddleLeft:
			case ContentAlignment.MiddleCenter:
			case ContentAlignment.MiddleRight:
				alignmentV = StringAlignment.Center;
				break;
			case ContentAlignment.BottomLeft:
			case ContentAlignment.BottomCenter:
			case ContentAlignment.BottomRight:
				alignmentV = StringAlignment.Far;
				break;
			}
			switch (textAlign)
			{
			case ContentAlignment.TopCenter:
			case ContentAlignment.MiddleCenter:
			case ContentAlignment.BottomCenter:
				alignmentH = StringAlignment.Center;
				break;
			case ContentAlignment.TopRight:
			case ContentAlignment.MiddleRight:
			case ContentAlignment.BottomRight:
				alignmentH = StringAlignment.Far;
				break;
			}

			// The caller's rendering hint is restored in finally, so footer text using AntiAlias
			// does not change later drawing on the same Graphics.
			TextRenderingHint oldTextHint = g.TextRenderingHint;
			try
			{
				g.TextRenderingHint = TextRenderingHint.AntiAlias;
				using (StringFormat textFormat = new StringFormat())
				{
					textFormat.Alignment = alignmentH;
					textFormat.LineAlignment = alignmentV;
					// NoWrap keeps text on one line even when it is wider than the rectangle.
					textFormat.FormatFlags = StringFormatFlags.NoWrap;
					using (Font footerFont = new Font(FontFamily.GenericSansSerif, 9.0f, FontStyle.Bold))
					{
						using (SolidBrush textBrush = new SolidBrush(Color.White))
						{
							g.DrawString(text, footerFont, textBrush, destRect, textFormat);
						}
					}
				}
			}
			finally
			{
				g.TextRenderingHint = oldTextHint;
			}
		}

		/// <summary>
		/// Disposing the components container also disposes the timer created inside it, which
		/// stops the ticks.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Stays null when the form is disposed before InitializeComponent has run.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timer;
		protected System.Windows.Forms.Panel pnlContainer;

		/// <summary>
		/// Starts the one-second timer and docks pnlContainer to fill the client area, whose size
		/// GetClientRectangle reduces by the frame margins.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.pnlContainer = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// timer
			// 
			this.timer.Enabled = true;
			this.timer.Interval = 1000;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// pnlContainer
			// 
			this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContainer.Location = new System.Drawing.Point(0, 0);
			this.pnlContainer.Name = "pnlContainer";
			this.pnlContainer.Size = new System.Drawing.Size(1125, 660);
			this.pnlContainer.TabIndex = 0;
			// 
			// WizzardBaseForm2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(1125, 660);
			this.Controls.Add(this.pnlContainer);
			this.Name = "WizzardBaseForm2";
			this.Text = "eDávky";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
