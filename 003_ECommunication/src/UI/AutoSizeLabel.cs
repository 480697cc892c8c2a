/*
 * Label subclass that resizes itself to its text along whichever dimension its Dock and Anchor
 * settings leave free. SetBoundsCore decides which side is pinned and asks GetPreferredSize for
 * the other side. It then applies that size by AutoSizeMode: GrowAndShrink sets it exactly, while
 * GrowOnly only enlarges. Text changes and a switch to GrowAndShrink assign PreferredSize to Size,
 * which routes back through SetBoundsCore.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;

namespace ECommunication.UI
{
    /// <summary>
    /// Autosize label with autosize not implemented.
    /// </summary>
    internal class AutoSizeLabel : System.Windows.Forms.Label
    {
        // *** INTERNAL CLONE FROM CLASS Control ***
        /// <summary> AutosizeMode </summary>
        [Localizable(true)]
        [Description("ControlAutoSizeModeDescr")]
        [DefaultValue(AutoSizeMode.GrowOnly)]
        [Category("Layout")]
        [Browsable(true)]
        public new AutoSizeMode AutoSizeMode
        {
            get
            {
                return GetAutoSizeMode();
            }
            set
            {
                // Casts such as (AutoSizeMode)7 are rejected with InvalidEnumArgumentException
                // before any state changes.
                if (!Enum.IsDefined(typeof(AutoSizeMode), value))
                {
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(AutoSizeMode));
                }

                if( ! AutoSizeMode.Equals(value) )
                {
                    SetAutoSizeMode( value );
                    // Only the switch to GrowAndShrink resizes at once; GrowOnly keeps the current
                    // size until the next bounds change.
                    if( value == AutoSizeMode.GrowAndShrink )
                    {
                        // do the grow bit of the autosize...
                        Size = PreferredSize;
                    }

                    // A label without a parent only stores the new mode, with no relayout.
                    if( Parent != null )
                    {
                        Parent.PerformLayout( this, "AutoSize" );
                    }
                }
            }
        }

        /// <summary>
        /// Not relevant for AutoSizeLabel.
        /// </summary>
        [Obsolete("This property is not relevant for this class", true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoSize
        {
            // Assignments are ignored, and the Obsolete attribute with error set to true makes any
            // use of this property from code a compile error.
            get{ return base.AutoSize; }
            set {; }
        }

        /// <summary>
        /// Get preffered size.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            // PreferredSize passes Size.Empty, which becomes a request at the current width with
            // height 0, so the else branch measures the text at that width.
            if (proposedSize == Size.Empty)
            {
                proposedSize.Width = this.Width;
            }

            // Width 0 with a positive height asks for the width at which the wrapped text is
            // exactly that tall.
            if (proposedSize.Width == 0 && proposedSize.Height > 0)
            {
                Size size = Size.Empty;

                // now use binary search to figure out the minimum width that will fit the given height
                int minWidth = (int)0x10000;
                // Sixteen steps of 32768 down to 1 move the width from 65536; too tall means too
                // narrow, so widen, too short means too wide, so narrow. Example: one-line text
                // against a two-line target is too short at 65536 and drops to 32768, and the
                // search continues until a width gives exactly two lines.
                for (int n = 15; n >= 0; n--)
                {
                    size = base.GetPreferredSize(new System.Drawing.Size(minWidth, proposedSize.Height));
                    if (size.Height > proposedSize.Height)
                    {
                        minWidth += (int)Math.Pow(2.0, n);
                    }
                    else if (size.Height < proposedSize.Height)
                    {
                        minWidth -= (int)Math.Pow(2.0, n);
                    }
                    else
                    {
                        return size;
                    }
                }

                // With no exact match after all steps, the last measured width is paired with the
                // requested height.
                return new Size(size.Width, proposedSize.Height);
            }
            else
            {
                return base.GetPreferredSize(proposedSize);
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AutoSizeLabel() : base()
        {;}

        /// <summary>
        /// Set bounds.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // workout what the Dock and Anchor properties say about resizing
            bool? width_resizable = null;
            bool? height_resizable = null;

            // Null means that side may follow the text; false means Dock or Anchor stretches it,
            // so it is left alone.
            if (Dock != DockStyle.None)
            {
                switch (Dock)
                {
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                        width_resizable = false;
                        break;
                    case DockStyle.Left:
                    case DockStyle.Right:
                        height_resizable = false;
                        break;
                    case DockStyle.Fill:
                        width_resizable = false;
                        height_resizable = false;
                        break;
                }
            }
            else
            {
                // Without docking, anchoring to both opposite edges stretches that dimension, so
                // it is not computed from the text.
                if ((Anchor & (AnchorStyles.Top | AnchorStyles.Bottom)) == (AnchorStyles.Top | AnchorStyles.Bottom))
                {
                    height_resizable = false;
                }

                if ((Anchor & (AnchorStyles.Left | AnchorStyles.Right)) == (AnchorStyles.Left | AnchorStyles.Right))
                {
                    width_resizable = false;
                }
            }

            // Height takes priority: it is fitted whenever it is not pinned, and width is fitted
            // only when height is pinned and width is not. With Fill, both are pinned and the
            // bounds pass through unchanged.
            if (height_resizable != false)
            {
                // When the caller specifies some bounds but not Width, the current Width is
                // measured instead of the width argument.
                if (specified != BoundsSpecified.None && (specified & BoundsSpecified.Width) == BoundsSpecified.None)
                {
                    width = this.Width;
                }

                int actualHeight = GetPreferredSize(new Size(width, 0)).Height;
                // Example with a measured height of 40: GrowAndShrink turns a requested 60 into
                // 40, while GrowOnly keeps 60 but raises 20 to 40.
                if ((AutoSizeMode == AutoSizeMode.GrowAndShrink && height != actualHeight) || (AutoSizeMode == AutoSizeMode.GrowOnly && height < actualHeight))
                {
                    height = actualHeight;
                    specified |= BoundsSpecified.Height;
                }
            }
            else if (width_resizable != false)
            {
                if (specified != BoundsSpecified.None && (specified & BoundsSpecified.Height) == BoundsSpecified.None)
                {
                    height = this.Height;
                }

                int actualWidth = GetPreferredSize(new Size(0, height)).Width;
                if ((AutoSizeMode == AutoSizeMode.GrowAndShrink && width != actualWidth) || (AutoSizeMode == AutoSizeMode.GrowOnly && width < actualWidth))
                {
                    width = actualWidth;
                    specified |= BoundsSpecified.Width;
                }
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Springs AutoSizeLabel autosize when text is changed.
        /// </summary>
        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // The assignment passes through SetBoundsCore, so the new text is measured under the
            // current mode rules.
            this.Size = this.PreferredSize;
        }
    }
}
