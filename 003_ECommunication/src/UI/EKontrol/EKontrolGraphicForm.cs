/*
 * Draws a custom eKontrol window frame in the non-client area: a one-pixel border, a header band
 * of scaled bitmaps with logo, caption and close image, an optional trial-version notice with an
 * order link, and a gradient footer with fixed text. GetClientRectangle shrinks the bounds by the
 * border, margins, header and footer, so child controls sit inside the frame. NcHitTest turns
 * header points into caption or close hits. The mouse overrides use those hit codes and the link
 * rectangle that OnNcPaint stores, so the link can be clicked only after a paint has laid it out.
 */
using VALVIVEX.Tools.UI.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ECommunication.UI.EKontrol
{
    internal class EKontrolGraphicForm : EKontrolNcPaintForm
    {
        #region Constants
        /// <summary>
        /// Horizontal margins, in pixels, between the inner border and the client area;
        /// GetClientRectangle removes both.
        /// </summary>
        private const int LEFT_SPACE = 16;
        private const int RIGHT_SPACE = 16;

        /// <summary>
        /// Height of the header band. The header, logo and close bitmaps are scaled to it, and
        /// NcHitTest treats points above it (plus the border) as caption.
        /// </summary>
        private const int HEADER_HEIGHT = 70;

        /// <summary>
        /// Vertical gaps between the header and the client area, and between the client area and
        /// the footer.
        /// </summary>
        private const int TOP_SPACE = 8;
        private const int BOTTOM_SPACE = 8;

        /// <summary>
        /// Height of the footer band, which is painted at the bottom inside the border and
        /// subtracted from the client area.
        /// </summary>
        private const int FOOTER_HEIGHT = 30;
        private const int FOOTER_RIGHT_PADDING = 12;

        private const int DEMO_WARNING_HEIGHT = 12;
        private const int DEMO_HYPERLINK_HEIGHT = 12;

        /// <summary>
        /// Frame thickness on each side. It is painted in OnNcPaint and removed from both the
        /// client rectangle and the header hit area.
        /// </summary>
        private static readonly int BORDER_SIZE = 1;
        /// <summary>
        /// Close hit area anchored at the top right inside the border. It is set separately from
        /// the painted close bitmap's scaled size.
        /// </summary>
        private static readonly Size CLOSE_BUTTON_SIZE = new Size(50, 40);
        private static readonly Color DARK_BLUE_COLOR = Color.FromArgb(7, 124, 192);
        private static readonly Color LIGHT_BLUE_COLOR = Color.FromArgb(223, 236, 251);
        private static readonly Color DEFAULT_BACK_COLOR = Color.White;
        /// <summary>
        /// Window-relative point where the trial notice text starts; the separator and the link
        /// follow to its right.
        /// </summary>
        private static readonly Point DEMO_WARNING_LOCATION = new Point( 250, 50 );
        private const string DEMO_WARNING_HYPERLINK_SEPARATOR = " |";

        private const int WS_MAXIMIZEBOX = 0x00010000;
        private const int WS_MINIMIZEBOX = 0x00020000;
        private const int WS_THICKFRAME = 0x00040000;
        private const int WS_SIZEBOX = 0x00040000;
        private const int WS_SYSMENU = 0x00080000;
        private const int WS_BORDER = 0x00800000;

        /// <summary>
        /// Caption text starts at this x offset, and CAPTION_HEIGHT is used as the text height for
        /// vertical centering.
        /// </summary>
        private const int CAPTION_LEFT = 250;
        private const int CAPTION_HEIGHT = 15;
        #endregion

        #region Fields
        /// <summary>
        /// Window-relative rectangle of the order link. OnNcPaint sets it and
        /// PointIsWithinDemoHyperlink tests against it; it stays empty until a notice with a link
        /// has been painted.
        /// </summary>
        private Rectangle _demoHyperlinkRectangle;
        #endregion

        #region Designer
        private System.ComponentModel.IContainer components = null;

        public EKontrolGraphicForm()
        {
            InitializeComponent();
            
            this.BackColor = DEFAULT_BACK_COLOR;
        }
        /// <summary>
        /// Clears only the maximize-box bit; every other style bit stays as the base class sets it.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.Style &= ~(WS_MAXIMIZEBOX);
                return cp;

            }
        }
        #endregion

        #region NcPaint stuff
        /// <summary>
        /// Takes a left press on the close area or the link, so no other handling acts on it; the
        /// action itself runs on release in OnNcMouseUp.
        /// </summary>
        protected override void OnNcMouseDown(NcMouseEventArgs e)
        {
            base.OnNcMouseDown(e);
            if ( !e.Handled && e.Button == MouseButtons.Left ) {
                if ( e.HitTest == FormHitTest.HTCLOSE ) {
                    e.Handled = true;
                }
                else if ( PointIsWithinDemoHyperlink( e.Location ) ) {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Completes the click on release: the close area closes the form and the link opens the
        /// order URL. The Handled check lets the base handler take the event first.
        /// </summary>
        protected override void OnNcMouseUp(NcMouseEventArgs e)
        {
            base.OnNcMouseUp(e);
            if ( !e.Handled && e.Button == MouseButtons.Left ) {
                if ( e.HitTest == FormHitTest.HTCLOSE ) {
                    e.Handled = true;
                    Close();
                }
                else if ( PointIsWithinDemoHyperlink( e.Location ) ) {
                    e.Handled = true;
                    PerformDemoUrlClick();
                }
            }
        }

        /// <summary>
        /// Shows a hand cursor over the close area and the link; other areas keep whatever cursor
        /// the base sets.
        /// </summary>
        protected override void OnNcMouseMove(NcMouseEventArgs e)
        {
            base.OnNcMouseMove(e);
            if ( e.HitTest == FormHitTest.HTCLOSE || PointIsWithinDemoHyperlink( e.Location ) ) {
                Cursor.Current = Cursors.Hand;
            }
        }

        protected override void OnNcMouseLeave(HandledEventArgs e)
        {
            base.OnNcMouseLeave(e);
        }

        /// <summary>
        /// Opens the order URL through the shell while a wait cursor is shown. Any exception is
        /// shown with ShowError and is not rethrown.
        /// </summary>
        private void PerformDemoUrlClick()
        {
            Cursor.Current = Cursors.WaitCursor;
            try {
                System.Diagnostics.Process.Start( ECommunication.EKontrol.EKontrolModuleSettings.Instance.TrialVersion.OrderUrl );
            }
            catch ( Exception ex ) {
                ShowError( ex );
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Worked example for bounds at 0,0 sized 900x528: deflating by the border gives x=1 and
        /// width 898, and removing 16+16 gives x=17 and width 866. The height becomes 526 minus 70,
        /// 8, 8 and 30, which is 410, starting at y=79.
        /// </summary>
        protected override Rectangle GetClientRectangle( Rectangle bounds )
        {
            bounds.Inflate(-BORDER_SIZE, -BORDER_SIZE);

            // Add left and right space.
            bounds.X += LEFT_SPACE;
            bounds.Width -= LEFT_SPACE;
            bounds.Width -= RIGHT_SPACE;

            // Skip header.
            bounds.Y += HEADER_HEIGHT;
            bounds.Height -= HEADER_HEIGHT;

            // Add top and bottom space.
            bounds.Y += TOP_SPACE;
            bounds.Height -= TOP_SPACE;
            bounds.Height -= BOTTOM_SPACE;

            // Skip bottom bar.
            bounds.Height -= FOOTER_HEIGHT;

            return bounds;
        }

        /// <summary>
        /// Client-area points within the top HEADER_HEIGHT+BORDER_SIZE pixels become caption, so
        /// the header drags the window. Caption points inside the close rectangle become HTCLOSE.
        /// The point is compared with Bounds, so both are in the same coordinates.
        /// </summary>
        internal override FormHitTest NcHitTest(Point point)
        {
            FormHitTest hitTest = base.NcHitTest(point);
            
            if (hitTest == FormHitTest.HTCLIENT) {
                if (point.Y < (this.Bounds.Y + HEADER_HEIGHT + BORDER_SIZE)) {
                    hitTest = FormHitTest.HTCAPTION;
                }
            }

            if (hitTest == FormHitTest.HTCAPTION) {
                var closeRect = this.GetCloseButtonRectangle();
                if (closeRect.Contains(point)) {
                    hitTest = FormHitTest.HTCLOSE;
                }
            }

            return hitTest;
        }

        /// <summary>
        /// Example: Bounds at x=100 with width 900 gives x = 100+900-50-1 = 949, one pixel below
        /// the top, sized 50x40.
        /// </summary>
        private Rectangle GetCloseButtonRectangle()
        {
            Rectangle closeRect = this.Bounds;
            closeRect.X += (closeRect.Width - CLOSE_BUTTON_SIZE.Width - BORDER_SIZE);
            closeRect.Y += (BORDER_SIZE);
            closeRect.Size = CLOSE_BUTTON_SIZE;
            return closeRect;
        }

        /// <summary>
        /// The stored link rectangle is window-relative, so it is shifted by the form's Location
        /// before the screen point is tested.
        /// </summary>
        private bool PointIsWithinDemoHyperlink(Point ptScreen)
        {
            Rectangle rectOffset = _demoHyperlinkRectangle;
            rectOffset.Offset(Location);
            return rectOffset.Contains(ptScreen);
        }

        /// <summary>
        /// Each finished piece is excluded from the clip so later fills cannot paint over it. The
        /// final BackColor fill then covers only what is left.
        /// </summary>
        protected override void OnNcPaint(PaintEventArgs e)
        {
            Rectangle bounds = this.Bounds;
            
            // Moves bounds to origin 0,0, which puts it in the window-relative space used by every
            // rectangle below.
            bounds.Offset(-Location.X, -Location.Y);

            // Optimize - return if WindowRect does not intersect the ClipRect.
            if ( !bounds.IntersectsWith( e.ClipRectangle ) ) return;

            // Paint Border.
            if ( BORDER_SIZE > 0 ) {
                Rectangle border;
                // The border is black while the non-client area is active and gray otherwise.
                using (Brush borderBrush = new SolidBrush(this.IsNcActive ? Color.Black : Color.Gray))
                {
                    // Top.
                    border = new Rectangle(bounds.X, bounds.Y,
                        bounds.Width, BORDER_SIZE);
                    e.Graphics.FillRectangle(borderBrush, border);
                    e.Graphics.ExcludeClip(border);

                    // Right.
                    border = new Rectangle(bounds.Right - BORDER_SIZE, bounds.Y,
                        BORDER_SIZE, bounds.Height);
                    e.Graphics.FillRectangle(borderBrush, border);
                    e.Graphics.ExcludeClip(border);

                    // Bottom.
                    border = new Rectangle(bounds.X, bounds.Bottom - BORDER_SIZE,
                        bounds.Width, BORDER_SIZE);
                    e.Graphics.FillRectangle(borderBrush, border);
                    e.Graphics.ExcludeClip(border);

                    // Left.
                    border = new Rectangle(bounds.X, bounds.Y,
                        BORDER_SIZE, bounds.Height);
                    e.Graphics.FillRectangle(borderBrush, border);
                    e.Graphics.ExcludeClip(border);
                }

                // Deflate to remove border
                bounds.Inflate(-BORDER_SIZE, -BORDER_SIZE);
            }

            // Paint close button.
            Rectangle rcClose;
            using (Bitmap bmpClose = Properties.Resources.close)
            {
                // The width-to-height ratio scales the close bitmap to the header height while
                // keeping its aspect, and +0.5 rounds the width. For example, a 100x70 image gives
                // 1.43*70+0.5, which truncates to 100.
                float closeScaling = (float)bmpClose.Width / bmpClose.Height;
                Size sizeRect = new Size((int)(HEADER_HEIGHT * closeScaling + 0.5), HEADER_HEIGHT);
                rcClose = new Rectangle( bounds.Location, sizeRect );
                // Right-aligns the close image against the inner border.
                rcClose.X = bounds.Right - rcClose.Width;

                if ( rcClose.IntersectsWith( e.ClipRectangle ) ) {
                    DrawImage( e.Graphics, bmpClose, rcClose );
                }
                // Excluded from the clip even when it is not redrawn, so the header fill to its
                // left cannot cover it.
                e.Graphics.ExcludeClip( rcClose );
            }

            // Paint header.
            Rectangle rcHeaderLeft;
            using ( Bitmap bmpHeader = Properties.Resources.HeaderColor ) {
                float headerScaling = (float)bmpHeader.Width / bmpHeader.Height;
                Size sizeRect = new Size((int)(HEADER_HEIGHT * headerScaling + 0.5), HEADER_HEIGHT);
                rcHeaderLeft = new Rectangle(bounds.Location, sizeRect);

                if ( rcHeaderLeft.IntersectsWith( e.ClipRectangle ) ) {
                    DrawImage( e.Graphics, bmpHeader, rcHeaderLeft );
                }
            }

            // Fill in the remaining portion of the bounds rectangle between rcHeaderLeft and rcClose
            // with another copy of bmpHeader.
            Rectangle rcHeaderRemainingRight = Rectangle.FromLTRB(rcHeaderLeft.Right, rcHeaderLeft.Top,
                rcClose.Left, rcHeaderLeft.Bottom);
            // Runs only when a gap is left between the left header image and the close image;
            // DrawImage stretches the second copy across that gap.
            if ( rcHeaderLeft.Right < rcClose.Left ) {
                using ( Bitmap bmpHeader = Properties.Resources.HeaderColor ) {
                    if ( rcHeaderRemainingRight.IntersectsWith( e.ClipRectangle ) ) {
                        DrawImage( e.Graphics, bmpHeader, rcHeaderRemainingRight );
                    }
                }
            }

            // Paint eKontrol logo.
            using (Bitmap bitmap = Properties.Resources.eKontrol)
            {
                Rectangle rcLogo = Rectangle.Empty;
                rcLogo.Location = rcHeaderLeft.Location;
                rcLogo.Height = rcHeaderLeft.Height;
                // The logo keeps its aspect ratio at header height, and integer division truncates
                // the width. It is drawn over the left header image without a clip check.
                rcLogo.Width = (rcLogo.Height * bitmap.Width) / bitmap.Height;
                DrawImage(e.Graphics, bitmap, rcLogo);
            }

            // Paint caption text.
            var rcHeader = Rectangle.Union(rcHeaderLeft, rcHeaderRemainingRight);
            // The caption is drawn only when the header is in the clip and Text is not empty. Its
            // y is (70-15)/2 = 27 after integer division.
            if ( rcHeader.IntersectsWith(e.ClipRectangle) && !String.IsNullOrEmpty(this.Text) ) {
                // The rendering hint is saved and restored so the antialias setting does not carry
                // into later drawing.
                var textRenderingHint = e.Graphics.TextRenderingHint;
                e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                using (var headerFont = new Font(FontFamily.GenericSansSerif, 15f, FontStyle.Bold, GraphicsUnit.Pixel))
                {
                    e.Graphics.DrawString(this.Text, headerFont, Brushes.White,
                        new Point(CAPTION_LEFT, (rcHeader.Height - CAPTION_HEIGHT) / 2));
                }
                e.Graphics.TextRenderingHint = textRenderingHint;
            }

            // Paint DEMO warning.
            var demoDescriptor = ECommunication.EKontrol.EKontrolModuleSettings.Instance.TrialVersion;
            // The notice appears only when trial settings exist. Its text includes the expiration
            // date when one is set.
            if ( demoDescriptor != null ) {
                string text;
                if ( demoDescriptor.Expiration != null ) {
                    text = String.Format( Properties.Resources.YOU_USE_TRIAL_VERSION_VALID_TO_0, demoDescriptor.Expiration.Value );
                }
                else {
                    text = Properties.Resources.YOU_USE_TRIAL_VERSION;
                }
                // The separator and order link appear only when the order URL is not blank.
                var showHyperlink = demoDescriptor.OrderUrl != null && demoDescriptor.OrderUrl.Trim() != String.Empty;
                var textHintOld = e.Graphics.TextRenderingHint;
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                using ( var brush = new SolidBrush( Color.FromArgb( 0, 64, 113 ) ) ) {
                    var left = DEMO_WARNING_LOCATION;
                    using ( var normalFont = new Font( FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel ) ) {
                        e.Graphics.DrawString( text, normalFont, brush, DEMO_WARNING_LOCATION );
                        // Moves x right by the measured width, rounded, so the next piece starts
                        // just after the text.
                        left.X += (int)( e.Graphics.MeasureString( text, normalFont ).Width + 0.5f );
                        if ( showHyperlink ) {
                            e.Graphics.DrawString( DEMO_WARNING_HYPERLINK_SEPARATOR, normalFont, brush, left );
                            left.X += (int)( e.Graphics.MeasureString( DEMO_WARNING_HYPERLINK_SEPARATOR, normalFont ).Width + 0.5f );
                        }
                    }
                    if ( showHyperlink ) {
                        var hyperlinkText = Properties.Resources.MAKE_ORDER;
                        using ( var linkFont = new Font( FontFamily.GenericSansSerif, 12f, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Pixel ) ) {
                            e.Graphics.DrawString( hyperlinkText, linkFont, brush, left );
                            var sizeLink = e.Graphics.MeasureString( hyperlinkText, linkFont );
                            var rectLink = new Rectangle( left, Size.Ceiling( sizeLink ) );
                            // Cuts the link hit area at the close image's left edge so the two
                            // click targets do not overlap; the width never goes below 0.
                            if ( rectLink.Right > rcClose.Left ) {
                                rectLink.Width -= rectLink.Right - rcClose.Left;
                            }
                            if ( rectLink.Width < 0 ) {
                                rectLink.Width = 0;
                            }
                            _demoHyperlinkRectangle = rectLink;
                        }
                    }
                }
                e.Graphics.TextRenderingHint = textHintOld;
            }

            // Exclude header from clipping.
            e.Graphics.ExcludeClip( rcHeaderLeft );
            e.Graphics.ExcludeClip( rcHeaderRemainingRight );

            // Paint footer border.
            var rcFooter = bounds;
            rcFooter.Height = FOOTER_HEIGHT;
            rcFooter.Y = bounds.Bottom - rcFooter.Height;
            if ( rcFooter.IntersectsWith( e.ClipRectangle ) ) {
                // The gradient rectangle starts one pixel higher and is one pixel taller than the
                // filled one, so the filled area lies inside the gradient's span.
                var rcFooterGradient = rcFooter;
                rcFooterGradient.Y--;
                rcFooterGradient.Height++;
                using ( var brush = new LinearGradientBrush( rcFooterGradient, LIGHT_BLUE_COLOR, DARK_BLUE_COLOR, LinearGradientMode.Vertical ) ) {
                    e.Graphics.FillRectangle( brush, rcFooter );
                }

                DrawFooterText( e.Graphics, Properties.Resources.WIZARD_FOOTER_TEXT, rcFooter, ContentAlignment.MiddleCenter );
            }
            e.Graphics.ExcludeClip( rcFooter );

            // Fills whatever is still unexcluded with BackColor, and skips the fill when nothing
            // is left in the clip.
            if (!e.Graphics.IsClipEmpty) {
                using (Brush brush = new SolidBrush(this.BackColor)) {
                    e.Graphics.FillRectangle(brush, bounds);
                }
            }
        }

        /// <summary>
        /// Stretches the whole source image into destRect. The TileFlipXY wrap mode stops edge
        /// pixels from fading when the image is scaled.
        /// </summary>
        private void DrawImage(Graphics g, Image image, Rectangle destRect)
        {
            using (var attributes = new ImageAttributes())
            {
                attributes.SetWrapMode(WrapMode.TileFlipXY);
                g.DrawImage(
                    image,
                    destRect,
                    0, 0, image.Width, image.Height,
                    GraphicsUnit.Pixel,
                    attributes
                );
            }
        }

        /// <summary>
        /// Maps the nine ContentAlignment values onto StringFormat settings: the row sets
        /// LineAlignment and the column sets Alignment, with top and left staying Near. For
        /// example, MiddleCenter gives Center for both.
        /// </summary>
        private void DrawFooterText(Graphics g, string text, Rectangle destRect, ContentAlignment textAlign)
        {
            StringAlignment halign = StringAlignment.Near;
            StringAlignment valign = StringAlignment.Near;

            switch (textAlign)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    valign = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    valign = StringAlignment.Far;
                    break;
            }

            switch (textAlign)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    halign = StringAlignment.Center;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    halign = StringAlignment.Far;
                    break;
            }

            var hintOld = g.TextRenderingHint;
            // The finally block restores the caller's rendering hint even if drawing throws.
            try {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                using (var format = new StringFormat()) {
                    format.Alignment = halign;
                    format.LineAlignment = valign;
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    using (var font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold)) {
                        using (var brush = new SolidBrush(Color.White)) {
                            g.DrawString(text, font, brush, destRect, format);
                        }
                    }
                }
            } finally {
                g.TextRenderingHint = hintOld;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // EKontrolGraphicForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(900, 528);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "EKontrolGraphicForm";
            this.Text = "eKontrol";
            this.ResumeLayout(false);

        }
    }
}
