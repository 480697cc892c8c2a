/*
 * Takes over a form's non-client area. On WM_NCCALCSIZE, WndProc sizes the client area with
 * GetClientRectangle; on WM_NCPAINT and WM_NCACTIVATE it paints the frame through PaintNcArea and
 * OnNcPaint. Resize edges, corners and the caption come from NcHitTest. Non-client mouse messages
 * are raised as events, and a handler can set Handled to suppress default processing.
 * SizeFromClientSize and SetClientSizeCore use the same frame metrics, so client-size changes
 * agree with the custom frame. The form also restores its normal bounds after leaving the
 * maximized or minimized state, and it runs AfterLoad once the load has finished.
 */
using System;
using System.Security.Permissions;
using VALVIVEX.Tools.UI.Common;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using ECommunication.UI;
using System.ComponentModel;

namespace ECommunication.UI
{
    internal class NcPaintFormTemplate<T> : BaseFormTemplate<T> where T : IGuiParams, new()
    {
        private const int WM_NCCREATE = 0x0081;
        private const int WM_NCDESTROY = 0x0082;
        private const int WM_NCCALCSIZE = 0x0083;
        private const int WM_NCHITTEST = 0x0084;
        private const int WM_NCPAINT = 0x0085;
        private const int WM_NCACTIVATE = 0x0086;

        private const int WM_GETDLGCODE = 0x0087;
        private const int WM_SYNCPAINT = 0x0088;

        private const int WM_NCMOUSEMOVE = 0x00a0;
        private const int WM_NCLBUTTONDOWN = 0x00a1;
        private const int WM_NCLBUTTONUP = 0x00a2;
        private const int WM_NCLBUTTONDBLCLK = 0x00a3;
        private const int WM_NCRBUTTONDOWN = 0x00a4;
        private const int WM_NCRBUTTONUP = 0x00a5;
        private const int WM_NCRBUTTONDBLCLK = 0x00a6;
        private const int WM_NCMBUTTONDOWN = 0x00a7;
        private const int WM_NCMBUTTONUP = 0x00a8;
        private const int WM_NCMBUTTONDBLCLK = 0x00a9;

        private const int WM_NCXBUTTONDOWN = 0x00ab;
        private const int WM_NCXBUTTONUP = 0x00ac;
        private const int WM_NCXBUTTONDBLCLK = 0x00ad;

        private const int WM_NCMOUSEHOVER = 0x02a0;
        private const int WM_NCMOUSELEAVE = 0x02a2;

        private const int WM_WINDOWPOSCHANGING = 0x46;
        private const int WM_WINDOWPOSCHANGED = 0x47;

        private const int WS_MAXIMIZEBOX = 0x00010000;
        private const int WS_MINIMIZEBOX = 0x00020000;
        private const int WS_THICKFRAME = 0x00040000;
        private const int WS_SIZEBOX = WS_THICKFRAME;
        private const int WS_SYSMENU = 0x00080000;
        private const int WS_BORDER = 0x00800000;
        /// <summary>
        /// Holds the wParam of the last WM_NCACTIVATE, which selects the active or inactive frame
        /// colors.
        /// </summary>
        private bool _isNcActive;
        /// <summary>
        /// Holds the Normal-state bounds from just before the form was minimized or maximized. It
        /// is applied and cleared once the form returns to Normal.
        /// </summary>
        private Rectangle? restoreBounds;

        public NcPaintFormTemplate()
        {
            // Set through base because the new FormBorderStyle below throws on set.
            // SizableToolWindow gives a resizable window whose metrics WndProc then replaces.
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        }

        protected bool IsNcActive { get { return _isNcActive; } }

        /// <summary>
        /// Hack to force user not to change fixed FormBorderStyle of this form.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Obsolete("This property has no reason for this form", true)]
        [DispId(-504)]
        public new FormBorderStyle FormBorderStyle
        {
            get
            {
                return base.FormBorderStyle;
            }
            set
            {
                // Any assignment throws at run time. The error-level Obsolete attribute also turns
                // any use of this property into a compile error.
                throw new InvalidOperationException("Setting of FormBorderStyle property has no reason for this form");
            }
        }
        /// <summary>
        /// Occurs when a mouse button is pressed over Not-Client.
        /// </summary>
        public event EventHandler<NcMouseEventArgs> NcMouseDown;
        /// <summary>
        /// Occurs when <see cref="NcMouseDown" /> event occurs in this form.
        /// </summary>
        /// <param name="e">An <see cref="NcMouseEventArgs" /> that contains the event data.</param>
        protected virtual void OnNcMouseDown(NcMouseEventArgs e)
        {
            // Handlers may set Handled on the args; WndProc then returns zero and skips base
            // processing for that message.
            if (NcMouseDown != null)
            {
                NcMouseDown(this, e);
            }
        }

        /// <summary>
        /// Occurs when a mouse button is released over Not-Client.
        /// </summary>
        public event EventHandler<NcMouseEventArgs> NcMouseUp;
        /// <summary>
        /// Occurs when <see cref="NcMouseUp" /> event occurs in this form.
        /// </summary>
        /// <param name="e">An <see cref="NcMouseEventArgs" /> that contains the event data.</param>
        protected virtual void OnNcMouseUp(NcMouseEventArgs e)
        {
            if (NcMouseUp != null)
            {
                NcMouseUp(this, e);
            }
        }

        /// <summary>
        /// Occurs when the cursor is moved over Not-Client.
        /// </summary>
        public event EventHandler<NcMouseEventArgs> NcMouseMove;
        /// <summary>
        /// Occurs when <see cref="NcMouseMove" /> event occurs in this form.
        /// </summary>
        /// <param name="e">An <see cref="NcMouseEventArgs" /> that contains the event data.</param>
        protected virtual void OnNcMouseMove(NcMouseEventArgs e)
        {
            if (NcMouseMove != null)
            {
                NcMouseMove(this, e);
            }
        }

        /// <summary>
        /// Occurs when the cursor leaves the Not-Client.
        /// </summary>
        public event HandledEventHandler NcMouseLeave;
        /// <summary>
        /// Occurs when <see cref="NcMouseLeave" /> event occurs in this form.
        /// </summary>
        /// <param name="e">A <see cref="HandledEventArgs" /> that contains the event data.</param>
        protected virtual void OnNcMouseLeave(HandledEventArgs e)
        {
            if (NcMouseLeave != null)
            {
                NcMouseLeave(this, e);
            }
        }

        [Obsolete("Do not override Onload, override AfterLoad instead.", true)]
        protected override void OnLoad(EventArgs e)
        {
            // AfterLoad is posted with BeginInvoke, so it runs once the message loop processes the
            // call after Load handling returns. It is skipped when UIHelper.IsDesignMode reports
            // design mode.
            base.OnLoad(e);
            if (!UIHelper.IsDesignMode(this))
            {
                this.BeginInvoke(new MethodInvoker(AfterLoad));
            }
        }

        protected virtual void AfterLoad() { }

        protected override void SetClientSizeCore(int x, int y)
        {
            // Converts the requested client size into a window size with this class's frame
            // metrics. UpdateBounds then records the new client size, so ClientSize reports
            // exactly x by y.
            this.Size = SizeFromClientSize(new Size(x, y));
            Rectangle bounds = this.Bounds;
            this.UpdateBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height, x, y);
        }

        protected override Size SizeFromClientSize(Size clientSize)
        {
            // The client rectangle of a zero-size window has a negative size equal to the frame
            // overhead, so subtracting it adds the frame. With a frame of 4x4 and a caption of 17,
            // this gives (-8, -23), so a client size of 444x192 becomes a window of 452x215.
            Size clientSize2 = this.GetClientRectangle(Rectangle.Empty).Size;
            checked
            {
                clientSize.Width -= clientSize2.Width;
                clientSize.Height -= clientSize2.Height;
                return clientSize;
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_NCCALCSIZE:
                    // When wParam is zero, lParam points to one RECT holding the window rectangle,
                    // which is replaced in place by the client rectangle. Otherwise it points to
                    // NCCALCSIZE_PARAMS, whose first rectangle gets the same treatment. Base is
                    // not called, so the system's frame metrics never apply.
                    if (m.WParam == IntPtr.Zero)
                    {
                        NativeMethods.RECT rc = (NativeMethods.RECT)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.RECT));
                        Marshal.StructureToPtr(new NativeMethods.RECT(GetClientRectangle(rc.ToRectangle())), m.LParam, false);
                    }
                    else
                    {
                        NativeMethods.NCCALCSIZE_PARAMS ncsp = (NativeMethods.NCCALCSIZE_PARAMS)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.NCCALCSIZE_PARAMS));
                        Rectangle bounds = GetClientRectangle(ncsp.rgrc[0].ToRectangle());
                        ncsp.rgrc[0] = new NativeMethods.RECT(bounds);
                        Marshal.StructureToPtr(ncsp, m.LParam, false);
                    }
                    m.Result = IntPtr.Zero;
                    return;
                case WM_NCPAINT:
                    // The update region in wParam is not used, so each paint covers the whole
                    // window minus the client area.
                    PaintNcArea(Rectangle.Empty);
                    m.Result = IntPtr.Zero;
                    return;
                case WM_NCACTIVATE:
                    // A nonzero wParam means the frame should look active. Returning 1 without
                    // calling base keeps the default frame drawing from running over the custom
                    // frame.
                    _isNcActive = m.WParam != IntPtr.Zero;
                    PaintNcArea(Rectangle.Empty);
                    m.Result = new IntPtr(1);
                    return;
                case WM_NCHITTEST:
                    {
                        // lParam packs the screen x in its low word and y in its high word.
                        // Point(int) reads them as signed 16-bit values, so points on monitors
                        // left of or above the primary stay negative.
                        Point pt = new Point(m.LParam.ToInt32());
                        FormHitTest ht = NcHitTest(pt);
                        m.Result = new IntPtr((int)ht);
                    }
                    return;
                case WM_NCMOUSEMOVE:
                    {
                        // TrackMouseEvent reports a single WM_NCMOUSELEAVE per request, so each
                        // move over the frame re-arms it.
                        TrackNcMouseLeaveEvent();
                        MouseButtons buttons = MouseButtons;
                        int wparam = m.WParam.ToInt32();
                        Point pt = new Point(m.LParam.ToInt32());
                        // The wParam of a non-client mouse message is the hit-test code under the
                        // cursor and becomes the event's area. The buttons come from the current
                        // Control.MouseButtons state, and the click count is 0 for moves.
                        NcMouseEventArgs e = new NcMouseEventArgs((FormHitTest)wparam, buttons, 0, pt.X, pt.Y, 0);
                        OnNcMouseMove(e);
                        if (e.Handled)
                        {
                            m.Result = IntPtr.Zero;
                            return;
                        }
                        // An unhandled message falls through to base, so default frame behaviour
                        // still runs.
                        break;
                    }
                case WM_NCMOUSELEAVE:
                    {
                        HandledEventArgs he = new HandledEventArgs();
                        OnNcMouseLeave(he);
                        if (he.Handled)
                        {
                            m.Result = IntPtr.Zero;
                            return;
                        }
                        break;
                    }
                case WM_NCLBUTTONDOWN:
                case WM_NCRBUTTONDOWN:
                case WM_NCMBUTTONDOWN:
                case WM_NCXBUTTONDOWN:
                    {
                        MouseButtons buttons = MouseButtons.None;
                        if (m.Msg == WM_NCLBUTTONDOWN) buttons = System.Windows.Forms.MouseButtons.Left;
                        else if (m.Msg == WM_NCMBUTTONDOWN) buttons = System.Windows.Forms.MouseButtons.Middle;
                        else if (m.Msg == WM_NCRBUTTONDOWN) buttons = System.Windows.Forms.MouseButtons.Right;
                        else if (m.Msg == WM_NCXBUTTONDOWN) buttons = System.Windows.Forms.MouseButtons.XButton1;
                        int wparam = m.WParam.ToInt32();
                        Point pt = new Point(m.LParam.ToInt32());
                        NcMouseEventArgs ed = new NcMouseEventArgs((FormHitTest)wparam, buttons, 1, pt.X, pt.Y, 0);
                        OnNcMouseDown(ed);
                        // Handling the press skips base, which also skips the system's move or
                        // resize that a frame press would otherwise start.
                        if (ed.Handled)
                        {
                            m.Result = IntPtr.Zero;
                            return;
                        }
                        break;
                    }
                case WM_NCLBUTTONUP:
                case WM_NCRBUTTONUP:
                case WM_NCMBUTTONUP:
                case WM_NCXBUTTONUP:
                    {
                        MouseButtons buttons = MouseButtons.None;
                        if (m.Msg == WM_NCLBUTTONUP) buttons = MouseButtons.Left;
                        else if (m.Msg == WM_NCMBUTTONUP) buttons = MouseButtons.Middle;
                        else if (m.Msg == WM_NCRBUTTONUP) buttons = MouseButtons.Right;
                        else if (m.Msg == WM_NCXBUTTONUP) buttons = MouseButtons.XButton1;
                        int wparam = m.WParam.ToInt32();
                        Point pt = new Point(m.LParam.ToInt32());
                        NcMouseEventArgs eu = new NcMouseEventArgs((FormHitTest)wparam, buttons, 1, pt.X, pt.Y, 0);
                        OnNcMouseUp(eu);
                        if (eu.Handled)
                        {
                            m.Result = IntPtr.Zero;
                            return;
                        }
                        break;
                    }
                case WM_WINDOWPOSCHANGED:
                    // State and bounds are sampled before base processes the move, because base
                    // updates WindowState from the new placement.
                    FormWindowState prevState = this.WindowState;
                    Rectangle prevBounds = this.Bounds;
                    base.WndProc(ref m);
                    // Leaving Normal stores the last normal bounds, and returning to Normal puts
                    // them back. Going from Maximized to Minimized keeps the stored value, because
                    // the previous state was not Normal.
                    if (prevState == System.Windows.Forms.FormWindowState.Normal
                        && this.WindowState != System.Windows.Forms.FormWindowState.Normal)
                    {
                        restoreBounds = prevBounds;
                    }
                    else if (this.WindowState == System.Windows.Forms.FormWindowState.Normal
                        && restoreBounds.HasValue)
                    {
                        this.Bounds = restoreBounds.Value;
                        restoreBounds = null;
                    }
                    return;
            }
            base.WndProc(ref m);
        }

        private void TrackNcMouseLeaveEvent()
        {
            Point pt = Cursor.Position;
            Rectangle bounds = this.Bounds;
            // The leave event is only requested when the cursor is inside the window but outside
            // the client rectangle, that is, over the frame. For a top-level form, both rectangles
            // are in screen coordinates.
            if (bounds.Contains(pt))
            {
                if (!GetClientRectangle(bounds).Contains(pt))
                {
                    NativeMethods.TRACKMOUSEEVENT tme = new NativeMethods.TRACKMOUSEEVENT();
                    // cbSize must hold the structure size. TME_NONCLIENT asks for WM_NCMOUSELEAVE
                    // rather than WM_MOUSELEAVE.
                    tme.cbSize = unchecked((uint)Marshal.SizeOf(tme));
                    tme.dwFlags = NativeMethods.TME.TME_LEAVE | NativeMethods.TME.TME_NONCLIENT;
                    tme.hWnd = Handle;
                    try
                    {
                        if (!NativeMethods.TrackMouseEvent(ref tme))
                        {
                            Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                        }
                    }
                    catch (EntryPointNotFoundException)
                    {
                        // Mono's user32 has no TrackMouseEvent: no WM_NCMOUSELEAVE comes.
                    }
                }
            }
        }

        protected virtual Rectangle GetClientRectangle(Rectangle bounds)
        {
            // Insets the bounds by the frame border on every side and moves the top down by the
            // caption height. It then moves the top back up by 2, so the client area covers the
            // last 2 pixels of the caption band. With a frame of 4x4, a caption of 17 and bounds
            // (100,100,300,200), the result is (104,119,292,177). Checked arithmetic throws
            // OverflowException rather than wrapping.
            Size frameBorderSize = SystemInformation.FrameBorderSize;
            int captionHeight = SystemInformation.CaptionHeight;
            checked
            {
                bounds.Inflate(0 - frameBorderSize.Width, 0 - frameBorderSize.Height);
                bounds.Y += captionHeight;
                bounds.Height -= captionHeight;
                bounds.Y -= 2;
                bounds.Height += 2;
                return bounds;
            }
        }

        internal virtual FormHitTest NcHitTest(Point point)
        {
            // Corners are tested before edges so they win where the two overlap, and the frame
            // width is the grip size on every side. The caption band is measured from the outer
            // top of the window. With a frame of 4, a caption of 17 and bounds (100,100,300,200),
            // (101,298) is HTBOTTOMLEFT, (250,101) is HTTOP, (250,110) is HTCAPTION and (250,150)
            // is HTCLIENT.
            Size frameBorderSize = SystemInformation.FrameBorderSize;
            int captionHeight = SystemInformation.CaptionHeight;
            Rectangle bounds = this.Bounds;
            checked
            {
                if (point.X < bounds.X + frameBorderSize.Width && point.Y >= bounds.Bottom - frameBorderSize.Height)
                {
                    return FormHitTest.HTBOTTOMLEFT;
                }
                if (point.X >= bounds.Right - frameBorderSize.Width && point.Y >= bounds.Bottom - frameBorderSize.Height)
                {
                    return FormHitTest.HTBOTTOMRIGHT;
                }
                if (point.X < bounds.X + frameBorderSize.Width && point.Y < bounds.Y + frameBorderSize.Height)
                {
                    return FormHitTest.HTTOPLEFT;
                }
                if (point.X >= bounds.Right - frameBorderSize.Width && point.Y < bounds.Y + frameBorderSize.Height)
                {
                    return FormHitTest.HTTOPRIGHT;
                }
                if (point.X < bounds.X + frameBorderSize.Width)
                {
                    return FormHitTest.HTLEFT;
                }
                if (point.X >= bounds.Right - frameBorderSize.Width)
                {
                    return FormHitTest.HTRIGHT;
                }
                if (point.Y < bounds.Y + frameBorderSize.Height)
                {
                    return FormHitTest.HTTOP;
                }
                if (point.Y >= bounds.Bottom - frameBorderSize.Height)
                {
                    return FormHitTest.HTBOTTOM;
                }
                if (point.Y < bounds.Y + captionHeight)
                {
                    return FormHitTest.HTCAPTION;
                }
                if (point.X >= bounds.X && point.X < bounds.Right && point.Y >= bounds.Y && point.Y < bounds.Bottom)
                {
                    return FormHitTest.HTCLIENT;
                }
                return FormHitTest.HTNOWHERE;
            }
        }

        protected void PaintNcArea(Rectangle rcClip)
        {
            // A window DC has its origin at the window's top-left corner, so the client rectangle
            // is shifted from screen coordinates into window coordinates before being excluded
            // from the clip. An empty rcClip means the whole window.
            IntPtr hdc = IntPtr.Zero;
            try
            {
                try
                {
                    hdc = NativeMethods.GetWindowDC(new HandleRef(this, Handle));
                }
                catch (EntryPointNotFoundException)
                {
                    // Mono's user32 has no GetWindowDC: the frame stays as Mono draws it.
                    return;
                }
                if (hdc == IntPtr.Zero)
                {
                    // A zero DC becomes an exception built from the last Win32 error. The finally
                    // block then skips ReleaseDC, because hdc is still zero.
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                }
                using (Graphics g = Graphics.FromHdc(hdc))
                {
                    if (rcClip == Rectangle.Empty)
                    {
                        rcClip = new Rectangle(Point.Empty, Size);
                    }
                    g.SetClip(rcClip, System.Drawing.Drawing2D.CombineMode.Intersect);
                    checked
                    {
                        Rectangle crc = GetClientRectangle(Bounds);
                        crc.Offset(0 - this.Location.X, 0 - this.Location.Y);
                        // Excluding the client rectangle keeps OnNcPaint from drawing over the
                        // client controls.
                        g.ExcludeClip(crc);
                    }
                    PaintEventArgs e = new PaintEventArgs(g, rcClip);
                    OnNcPaint(e);
                }
            }
            finally
            {
                if (hdc != IntPtr.Zero)
                {
                    // This releases every DC obtained from GetWindowDC, including when OnNcPaint
                    // throws.
                    NativeMethods.ReleaseDC(new HandleRef(this, Handle), hdc);
                }
            }
        }

        protected virtual void OnNcPaint(PaintEventArgs e)
        {
            // Fills the whole window rectangle in window coordinates, and the clip from
            // PaintNcArea limits the fill to the frame. The fill is black while the form is active
            // and gray while it is inactive, following the last WM_NCACTIVATE. Overrides replace
            // this fill with their own drawing.
            Rectangle bounds = this.Bounds;
            checked
            {
                bounds.Offset(0 - bounds.X, 0 - bounds.Y);
            }
            using (Brush brush = new SolidBrush(_isNcActive ? Color.Black : Color.Gray))
            {
                e.Graphics.FillRectangle(brush, bounds);
            }
        }
    }
}
