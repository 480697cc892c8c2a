/*
 * Paints a panel whose background is a rounded-rectangle path, filled with BackColor and outlined
 * with BorderColor, using one radius and one line width for all four corners. Before the path is
 * drawn, the parent's background and foreground are painted into this control's area, so the space
 * outside the rounded corners shows whatever lies behind the panel. BorderColor, BorderWidth and
 * BorderRadius invalidate the control only when their value actually changes. Width and radius
 * reject negative values, and both are rescaled together with the control during automatic
 * scaling. The inherited image and border-style properties are hidden from the designer and from
 * code.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace EDokument.Tools.UI.Common
{
    /// <summary>
    ///   Represents a control that paints its background with
    ///   round corners of different radius of curvature at
    ///   different positions and simple border of the same width
    ///   for each corner.
    /// </summary>
    /// <example>
    ///   <para>Scenario of using is as follows:</para>
    ///   <para>1. Add the control to a form.</para>
    ///   <code>
    ///     RoundCornerPanel panel = new RoundCornerPanel();
    ///     Controls.Add(panel);
    ///   </code>
    ///   <para>2. Set position of the control.</para>
    ///   <code>
    ///     panel.Top = 50;
    ///     panel.Left = 50;
    ///   </code>
    ///   <para>3. Adjust border color, radius and thickness to taste.</para>
    ///   <code>
    ///     panel.BorderColor = Color.ForestGreen;
    ///     panel.BorderRadius = 10;
    ///     panel.BorderWidth = 5;
    ///   </code>
    ///   <para>4. Adjust size of the control and background color.</para>
    ///   <code>
    ///     panel.Height = 240;
    ///     panel.Width = 400;
    ///     panel.BackColor = Color.Transparent;
    ///   </code>
    ///   <para>5. Add child controls and set their background colors and other properties.</para>
    ///   <code>
    ///     TrackBar trackBar = new TrackBar();
    ///     panel.Controls.Add(trackBar);
    ///     trackBar.Top = 20;
    ///     trackBar.Left = 20;
    ///     ProgressBar progressBar = new ProgressBar();
    ///     panel.Controls.Add(progressBar);
    ///     progressBar.Top = 40;
    ///     progressBar.Left = 40;
    ///   </code>
    /// </example>
    public class RoundCornerPanel : Panel
    {
        #region Class constants

        /// <summary>
        ///   The default border color.
        /// </summary>
        private static readonly Color DEFAULT_BORDER_COLOR = Color.Empty;

        private const int DEFAULT_BORDER_WIDTH = 1;

        private const int DEFAULT_BORDER_RADIUS = 10;

        #endregion

        #region Data members

        private Color borderColor = DEFAULT_BORDER_COLOR;

        private int borderWidth = DEFAULT_BORDER_WIDTH;

        private int borderRadius = DEFAULT_BORDER_RADIUS;

        #endregion

        #region Initialization

        public RoundCornerPanel()
        {
            // Without ResizeRedraw, a resize would repaint only the newly exposed strip, leaving
            // the old corner arcs and border lines in place.
            ResizeRedraw = true;
            // Double buffering, together with painting only during WM_PAINT, keeps the two-step
            // background painting from flickering.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            UpdateStyles();
        }

        #endregion

        #region Properties

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property is not used in this control", true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new System.Windows.Forms.BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property is not used in this control", true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property is not used in this control", true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        [Category("Appearance")]
        [Description("Specifies color of the control border")]
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                if (BorderColor != value)
                {
                    borderColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// This follows the designer convention: the property is written to designer code only when
        /// it differs from the default, and the matching Reset method restores that default.
        /// </summary>
        protected virtual bool ShouldSerializeBorderColor()
        {
            return BorderColor != DEFAULT_BORDER_COLOR;
        }

        protected virtual void ResetBorderColor()
        {
            BorderColor = DEFAULT_BORDER_COLOR;
        }

        [Category("Appearance")]
        [Description("Specifies width of the control border")]
        public int BorderWidth
        {
            get { return borderWidth; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", "Value must be greater or equal to zero");
                if (BorderWidth != value)
                {
                    borderWidth = value;
                    Invalidate();
                }
            }
        }

        protected virtual bool ShouldSerializeBorderWidth()
        {
            return BorderWidth != DEFAULT_BORDER_WIDTH;
        }

        protected virtual void ResetBorderWidth()
        {
            BorderWidth = DEFAULT_BORDER_WIDTH;
        }

        [Category("Appearance")]
        [Description("Specifies radius of the control corners")]
        public int BorderRadius
        {
            get { return borderRadius; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", "Value must be greater or equal to zero");
                if (BorderRadius != value)
                {
                    borderRadius = value;
                    Invalidate();
                }
            }
        }

        protected virtual bool ShouldSerializeBorderRadius()
        {
            return BorderRadius != DEFAULT_BORDER_RADIUS;
        }

        protected virtual void ResetBorderRadius()
        {
            BorderRadius = DEFAULT_BORDER_RADIUS;
        }

        #endregion

        #region Event handling

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Width and height factors are averaged because the control has only one radius and
            // one border width; for a factor of 1.5 x 1.5, a radius of 10 becomes (int)(15 + 0.5)
            // = 15 and a width of 1 becomes (int)(1.5 + 0.5) = 2.
            float scale = (factor.Width + factor.Height) / 2f;
            BorderRadius = (int)(BorderRadius * scale + 0.5f);
            BorderWidth = (int)(BorderWidth * scale + 0.5f);
            // The properties are adjusted before the base call, and each setter invalidates the
            // control if the value changed.
            base.ScaleControl(factor, specified);
        }

        /// <summary>
        ///   Paints the rounded background and border of the control.
        /// </summary>
        /// <param name="e">A <see cref="PaintEventArgs" /> that contains the event data.</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The parent's pixels are painted first so that the fill below covers them only inside
            // the rounded path.
            PaintTransparentBackground(e.Graphics, ClientRectangle);
            
            var lineWidth = (float)BorderWidth;
            // A pen is centered on the path, so moving the path in by half the line width keeps
            // the whole stroke inside the control; for a width of 400 and BorderWidth 5, x = 2.5
            // and the path width is 400 - 5 - 1 = 394.
            float x = lineWidth / 2F;
            float y = lineWidth / 2F;
            float width = Width - lineWidth - 1f;
            float height = Height - lineWidth - 1f;
            float radius = BorderRadius;

            using (GraphicsPath path = new GraphicsPath())
            {
                // The path runs clockwise from the top edge: top line, top-right arc from 270°,
                // right line, bottom-right arc from 0°, bottom line, bottom-left arc from 90°,
                // left line, then top-left arc from 180°, each arc sweeping 90° in a 2 * radius
                // square.
                path.AddLine(x + radius, y, x + width - radius - 1, y);
                // When the radius is 0 the arcs are skipped and the four lines form a plain
                // rectangle; AddArc would fail on a zero-sized box.
                if (radius > 0) path.AddArc(x + width - radius * 2, y, radius * 2, radius * 2, 270, 90);
                path.AddLine(x + width, y + radius + 1, x + width, y + height - radius - 2);
                if (radius > 0) path.AddArc(x + width - radius * 2, y + height - radius * 2, radius * 2, radius * 2, 0, 90);
                path.AddLine(x + width - radius - 2, y + height, x + radius + 1, y + height);
                if (radius > 0) path.AddArc(x, y + height - radius * 2, radius * 2, radius * 2, 90, 90);
                path.AddLine(x, y + height - radius - 1, x, y + radius);
                if (radius > 0) path.AddArc(x, y, radius * 2, radius * 2, 180, 90);
                path.CloseFigure();
                
                GraphicsState g = null;
                try
                {
                    // Saving the Graphics state and restoring it in finally keeps the HighQuality
                    // smoothing mode from carrying over to any later painting on the same
                    // Graphics, even if drawing throws.
                    g = e.Graphics.Save();
                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    using (Brush brush = new SolidBrush(BackColor))
                        e.Graphics.FillPath(brush, path);
                    using (Pen pen = new Pen(BorderColor, lineWidth))
                        e.Graphics.DrawPath(pen, path);
                }
                finally
                {
                    if (g != null)
                        e.Graphics.Restore(g);
                }
            }
        }

        #endregion

        #region Implementation

        /// <summary>Paints in the transparency of parent controls.</summary>
        /// <param name="g">The <see cref="Graphics">Graphics</see> to paint into.</param>
        /// <param name="clipRectangle">
        ///   The <see cref="Rectangle">Rectangle</see> covering the transparent area.
        /// </param>
        private void PaintTransparentBackground(Graphics g, Rectangle clipRectangle)
        {
            Control parent = Parent;
            if (parent != null)
            {
                // The client rectangle is moved into parent coordinates and clipped to the
                // parent's client area; if nothing overlaps, the parent is not asked to paint at
                // all.
                clipRectangle.Offset(Location);
                clipRectangle.Intersect(parent.ClientRectangle);
                if (clipRectangle.Width > 0 && clipRectangle.Height > 0)
                {
                    // Shifting the origin by -Left, -Top makes the parent's own-coordinate drawing
                    // land on this control's surface; the opposite shift afterwards returns the
                    // Graphics to its earlier transform before the rounded path is drawn.
                    g.TranslateTransform(-Left, -Top);
                    using (PaintEventArgs e = new PaintEventArgs(g, clipRectangle))
                    {
                        InvokePaintBackground(parent, e);
                        InvokePaint(parent, e);
                    }

                    g.TranslateTransform(Left, Top);
                }
            }
            else
            {
                // Without a parent there is nothing to show through, so the area is filled with
                // the system control colour instead.
                g.FillRectangle(SystemBrushes.Control, clipRectangle);
            }
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The component container is disposed only when it has been created and disposal is
        /// explicit, and the base panel is disposed after it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        
        #endregion

    }
}
