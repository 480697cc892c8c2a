/*
 * A button with a drop-down strip 20 pixels wide on its right side, active only while
 * DropDownMenuStrip is set. A mouse press in that strip, or F4, Alt+Down or Alt+Up, opens the menu
 * instead of the normal button handling. _isMouseOverSplitButton records whether the cursor is
 * over the strip. It is recalculated on mouse move and mouse down, cleared on mouse leave, and the
 * button is repainted only when it changes. OnPaint draws a separator line and a triangle, and the
 * triangle is larger while the strip is hovered or the menu is open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ECommunication.UI
{
    /// <summary>
    /// Komponenta, která podporuje 2 stavy - button i menu.
    /// </summary>
    internal class SplitButton : Button
    {
        /// <summary>
        /// The width of the drop-down strip, used by both the hit test and the painting, so the
        /// clickable area and the drawn separator line up.
        /// </summary>
        private const int SPLIT_PART_WIDTH = 20;

        private bool _isMouseOverSplitButton;
        private ContextMenuStrip _dropDownMenuStrip;

        /// <summary>
        /// Hodnota typu <see cref="System.Windows.Forms.FlatStyle"/>, která určuje styl komponenty.
        /// </summary>
        [Localizable(true), Category("Appearance"), Description("Determines the appearance of the control when a user moves the mouse over the control and clicks.")]
        public new FlatStyle FlatStyle
        {
            get
            {
                return base.FlatStyle;
            }
            set
            {
                // System style is rejected with InvalidEnumArgumentException; every other style is
                // passed to the base, and only when it actually changes.
                if (value == FlatStyle.System)
                    throw new InvalidEnumArgumentException("System flat style is not supported");

                if (value != this.FlatStyle)
                    base.FlatStyle = value;
            }
        }

        /// <summary>
        /// <see cref="ContextMenuStrip"/>, která se nyní používá - Nelze používat standardní <see cref="Button.ContextMenuStrip"/>.
        /// </summary>
        [Category("Behavior"), DefaultValue(null), Description("The shortcut menu to display when the user clicks the drop down button.")]
        public virtual ContextMenuStrip DropDownMenuStrip
        {
            get { return _dropDownMenuStrip; }
            set
            {
                _dropDownMenuStrip = value;
                if (_dropDownMenuStrip != null)
                {
                    // Repainting when the menu opens or closes switches the triangle between its
                    // large and small form.
                    _dropDownMenuStrip.Opened += (sender, e) => this.Invalidate();
                    _dropDownMenuStrip.Closed += (sender, e) => this.Invalidate();
                }
            }
        }

        #region Event Handling

        /// <summary>
        /// Přepsaná metoda.
        /// </summary>
        /// <param name="mevent"></param>
        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            base.OnMouseMove(mevent);

            this.RefreshMouseOverSplitButtonValue();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // The flag is cleared on leave because no further mouse move will arrive to
            // recalculate it.
            if (_isMouseOverSplitButton)
            {
                _isMouseOverSplitButton = false;
                this.Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // The flag is recalculated first because a press can arrive without a preceding move.
            this.RefreshMouseOverSplitButtonValue();

            // On the strip, the base handler is skipped, so the button's normal press handling
            // does not start and only the menu opens.
            if (this.Enabled && _isMouseOverSplitButton)
            {
                this.OpenDropDown();
            }
            else
                base.OnMouseDown(mevent);
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            if (this.Enabled && this.DropDownMenuStrip != null && this.DropDownMenuStrip.Items.Count > 0)
            {
                // KeyData includes modifiers, so Keys.Down | Keys.Alt matches Alt+Down exactly,
                // and F4 matches only when pressed with no modifier.
                switch (kevent.KeyData)
                {
                    default:
                        break;

                    case Keys.F4:
                    case Keys.Down | Keys.Alt:
                    case Keys.Up | Keys.Alt:
                        this.OpenDropDown();

                        kevent.Handled = true;
                        break;
                }
            }

            // The base handler still runs after the menu opens, with Handled already set to true.
            base.OnKeyDown(kevent);
        }

        #endregion

        #region Helper

        /// <summary>
        /// Uses the current cursor position rather than event arguments, so OnPaint can call it
        /// too. For a 100-pixel-wide button, X from 80 to 99 inside the client area counts as the
        /// strip.
        /// </summary>
        private bool GetIsMouseOverSplitButton()
        {
            if (this.DropDownMenuStrip == null)
                return false;

            Point mousePos = this.PointToClient(Cursor.Position);
            Rectangle thisRect = this.ClientRectangle;

            return thisRect.Contains(mousePos) && mousePos.X >= thisRect.Right - SPLIT_PART_WIDTH;
        }

        private void RefreshMouseOverSplitButtonValue()
        {
            bool value = this.GetIsMouseOverSplitButton();
            if (value != _isMouseOverSplitButton)
            {
                _isMouseOverSplitButton = value;
                this.Invalidate();
            }
        }

        private bool DropDownMenuStripIsVisible
        {
            get
            {
                return this.DropDownMenuStrip != null && this.DropDownMenuStrip.Visible;
            }
        }
        #endregion

        private void OpenDropDown()
        {
            if (this.DropDownMenuStrip != null && this.DropDownMenuStrip.Items.Count > 0)
            {
                // A menu narrower than the button is widened. For example, with a 120-pixel button
                // and a 90-pixel menu, every item becomes at least 117 pixels wide and the menu
                // 118.
                if (this.DropDownMenuStrip.Width < this.Width - 2)
                {
                    foreach (ToolStripItem item in this.DropDownMenuStrip.Items)
                    {
                        item.AutoSize = false;
                        item.Width = Math.Max(item.Width, this.Width - 3);
                    }

                    this.DropDownMenuStrip.AutoSize = false;
                    this.DropDownMenuStrip.Width = this.Width - 2;
                }

                // The position is in button coordinates: one pixel in from the left, overlapping
                // the button's bottom edge by one pixel.
                this.DropDownMenuStrip.Show(this, new Point(1, this.ClientRectangle.Bottom - 1));
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            if (this.DropDownMenuStrip != null)
            {
                Rectangle clientRect = this.ClientRectangle;
                // The separator's x coordinate. With a 100-pixel width it sits at x = 80, and the
                // triangle below is centred near x = 90.
                int width = (clientRect.Width - SPLIT_PART_WIDTH);

                if (this.Enabled)
                {
                    pevent.Graphics.DrawLine(SystemPens.ButtonShadow, new Point(width, clientRect.Top + 5), new Point(width, clientRect.Height - 6));
                    // When enabled, a highlight line is drawn one pixel to the right of the shadow
                    // line. When disabled, a single ControlDark line is drawn.
                    pevent.Graphics.DrawLine(SystemPens.ButtonHighlight, new Point(width + 1, clientRect.Top + 5), new Point(width + 1, clientRect.Height - 5));
                }
                else
                {
                    pevent.Graphics.DrawLine(SystemPens.ControlDark, new Point(width, clientRect.Top + 5), new Point(width, clientRect.Height - 6));
                }

                width += 10;
                int y = clientRect.Height / 2;

                Point[] triangle;

                // While the strip is hovered or the menu is open, the triangle is 7 pixels wide
                // and 4 tall; otherwise it is 5 wide and 3 tall.
                if (this.Enabled && (GetIsMouseOverSplitButton() || DropDownMenuStripIsVisible))
                {
                    triangle = new[] {
                        new Point(width - 4, y - 1),
                        new Point(width + 3, y - 1),
                        new Point(width - 1, y + 3)
                    };
                }
                else
                {
                    triangle = new[] {
                        new Point(width - 3, y - 1),
                        new Point(width + 2, y - 1),
                        new Point(width - 1, y + 2)
                    };
                }

                using (Brush brush = new SolidBrush(this.Enabled ? this.ForeColor : SystemColors.ControlDark))
                {
                    pevent.Graphics.FillPolygon(brush, triangle);
                }
            }
        }
    }
}
