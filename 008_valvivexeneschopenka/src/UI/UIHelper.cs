/*
 * Static UI helpers shared by the forms. They keep process-wide state in static fields: version
 * and scaling values, the host product name, and a preferences store created on first use and
 * reused until DeleteUserPreferences drops it. They also work out where the help file lives on
 * mapped network drives, turn window handles into owners, and pick the form icon from HostProduct.
 * Other helpers draw an icon-and-text grid cell by hand and detect whether code runs at design
 * time.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using valvivex.eneschopenka.Tools.UI.Common;
using VALVIVEX.Tools.UI.Common;
using System.Drawing;
using valvivex.eneschopenka.Properties;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Diagnostics;
using valvivex.eneschopenka.UI.MainFrm;


namespace valvivex.eneschopenka.UI
{
    /// <summary>
    /// 
    /// Trieda poskytujúca základné funkcie pre prácu s používateľským interfacom.
    /// 
    /// </summary>
    static class UIHelper
    {
        /// <summary>
        /// 
        /// Base version of the chnnel.
        /// 
        /// </summary>
        public static string PnModuleVersion = string.Format("{0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);

        /// <summary>
        /// 
        /// Current Windows Forms Scaling factor.
        /// 
        /// </summary>
        public static int FormScalingFactor = 100;

        /// <summary>
        /// GetDefaultIcon compares this value with the product-name resources to choose the form
        /// icon.
        /// </summary>
        public static string HostProduct = "";


        /// <summary>
        /// 
        /// Aplikuje vizuálne detaily podľa verzie operačného systému.
        /// 
        /// </summary>
        public static void ApplyVisualSettings()
        {
            // This must run before the first window is created for visual styles to take effect.
            Application.EnableVisualStyles();
        }

        /// <summary>
        /// Win32 call that maps a local drive name such as Z: to the remote path it is connected
        /// to. HelpUrl uses it.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Unicode, EntryPoint = "WNetGetConnection", SetLastError = true)]
        static extern int WNetGetConnection([MarshalAs(UnmanagedType.LPTStr)] string localName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName, ref int length);

        /// <summary>
        /// This relative name is returned unchanged unless the current directory is on a mapped
        /// network drive.
        /// </summary>
        private static string helpFile = "emessage.chm";

        /// <summary>
        /// 
        /// Vráti URL pre help.
        /// 
        /// Rozlišuje medzi plne lokálnou aplikáciou a medzi stavmi, keď je vetva alebo
        /// aplikácia inštalovaná na remote alebo na lokálny share.
        /// 
        /// </summary>
        internal static string HelpUrl
        {
            get
            {
                string sHelpUrl = helpFile;
                try
                {
                    // Example: the current directory Z:\app on a drive mapped to \\server\share
                    // gives the root Z:\ and a lookup of Z:. The result is \\server\share\app\
                    // followed by the help file name.
                    string currentDir = Directory.GetCurrentDirectory(); 
                    string rootDir = Directory.GetDirectoryRoot(currentDir);
                    DriveInfo driveCurrent = new DriveInfo(rootDir);
                    if (driveCurrent.DriveType == DriveType.Network)
                    {
                        // Only drive-letter paths are rewritten. Positions 1 and 2 must hold the
                        // colon and the backslash.
                        if (currentDir.Substring(1, 1) == ":" &&
                            currentDir.Substring(2, 1) == "\\")
                        {
                            // Uses a 255-character buffer. length passes the buffer's capacity in
                            // and gets the result length back out.
                            StringBuilder sb = new StringBuilder(255);
                            int length = sb.Capacity;
                            WNetGetConnection(rootDir.Substring(0, 2), sb, ref length);
                            // An empty buffer is treated as a failed lookup. The exception is
                            // caught below, so the relative help name is kept.
                            if (sb.Length == 0) throw new Exception("WNetGetConnection asi vratil chybu, par. " + rootDir);
                            sHelpUrl = sb.ToString() + "\\" + currentDir.Substring(3) + (currentDir.EndsWith("\\") ? "" : "\\") + helpFile;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure is only traced, so the property never throws and falls back to
                    // helpFile.
                    TraceHelper.WriteLine(null, "x", "HelpUrl", e);
                }
                TraceHelper.WriteLine(null, "-", "Help file je " + sHelpUrl);
                return sHelpUrl;
            }
        }

        private static IUserPreferencesPersistor userPreferencesPersistor = null;

        /// <summary>
        /// The store is created on the first call and cached. If construction throws, the error is
        /// traced and null is returned, and the next call tries again.
        /// </summary>
        public static IUserPreferencesPersistor GetUserPreferencesPersistor()
        {
            if (userPreferencesPersistor == null)
            {
                try
                {
                    userPreferencesPersistor = new UserPreferences("UserPreferenceseNeschopenka.xml");
                }
                catch (Exception e)
                {
                    TraceHelper.WriteLine(null, "x", "stat UIhelper.UserPreferencesPersistor()", e);
                }
            }
            return userPreferencesPersistor;
        }

        /// <summary>
        /// Creates the store if needed just to delete its file. It then clears the cache so the
        /// next GetUserPreferencesPersistor builds a fresh, empty store. If DeleteAll throws, the
        /// error is traced and the cached store is kept.
        /// </summary>
        public static void DeleteUserPreferences()
        {
            try
            {
                if (userPreferencesPersistor == null)
                {
                    userPreferencesPersistor = new UserPreferences("UserPreferenceseNeschopenka.xml");
                }
                userPreferencesPersistor.DeleteAll();
                userPreferencesPersistor = null;
            }
            catch (Exception e)
            {
                TraceHelper.WriteLine(null, "x", "stat UIhelper.DeleteUserPreferences", e);
            }
        }



        /// <summary>
        /// 
        /// Vráti okno (IWin32Window) zadané identifikátorom alebo null, ak nemá okno zadané handle.
        /// 
        /// </summary>
        /// <param name="handle">
        /// The handle.
        /// </param>
        /// <returns>
        /// The <see cref="IWin32Window"/>.
        /// </returns>
        public static IWin32Window WindowFromHandle(IntPtr handle)
        {
            IWin32Window owner = null;
            // A zero handle gives null without any lookup. Otherwise a managed Control that owns
            // the handle is preferred, then a NativeWindow wrapper, and the result is null when
            // neither knows the handle.
            if (handle != IntPtr.Zero)
            {
                owner = Control.FromHandle(handle);
                if (owner == null)
                {
                    owner = NativeWindow.FromHandle(handle);
                }
            }
            return owner;
        }

        public static System.Drawing.Icon GetDefaultIcon()
        {
            // Checks HostProduct in order against four product-name resources. An unknown or unset
            // host falls back to the same icon as the first case.
            if (HostProduct == Resources.PRODUCT_NAME_FOR_AMICUS)
            {
                return Resources.Amicus;
            }
            else if (HostProduct == Resources.PRODUCT_NAME_FOR_PCDOKTOR)
            {
                return Resources.Pcdoktor;
            }
            else if (HostProduct == Resources.PRODUCT_NAME_FOR_PCDENT)
            {
                return Resources.Pcdent;
            }
            else if (HostProduct == Resources.PRODUCT_NAME_FOR_DENTIST)
            {
                return Resources.Dentist;
            }
            return Resources.Amicus;
        }


        public static void PaintDataGridViewCell(
            DataGridViewCellPaintingEventArgs e,            
            Icon icon,
            string text,
            bool enabled)
        {
            // Marks the paint as handled so the grid skips its default drawing. It then paints the
            // background itself for the selected or normal state.
            e.Handled = true;
            bool selected = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;
            e.PaintBackground(e.ClipBounds, selected);

            // Rectangle from which to calculate other sizes/positions.
            Rectangle rect = e.CellBounds;
            // Shrinks the rectangle by one pixel to stay inside the grid lines, then removes the
            // cell padding. Example: a 100x20 cell with padding 2 on every side gives a 95x15
            // inner rectangle at offset 2,2.
            rect.Width -= 1;
            rect.Height -= 1;

            // Rectangle inside the cell (without padding, borders etc.)
            rect.Offset(new Point(e.CellStyle.Padding.Left, e.CellStyle.Padding.Top));
            rect.Width = rect.Width - e.CellStyle.Padding.Horizontal;
            rect.Height = rect.Height - e.CellStyle.Padding.Vertical;

            // Icon rect.
            Rectangle iconRect = rect;

            if (icon != null)
            {
                // A centered icon is square, sized to the inner height minus 2, and shifted right
                // by half the spare width. Example: an inner 95x15 rectangle gives height 13 and
                // offset (95-13)/2=41. When the width does not exceed the height, the offset stays
                // 1.
                if (e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter)
                {
                    // Decrease the size a little bit.
                    iconRect.Offset(new Point(0, 1));
                    iconRect.Height -= 2;

                    // Calculate position -- keep the icon centered.
                    int offset = 1;
                    if ((iconRect.Width - iconRect.Height) > 0)
                    {
                        offset = (iconRect.Width - iconRect.Height) / 2;
                    }
                    iconRect.Offset(new Point(offset, 0));
                    iconRect.Width = iconRect.Height;
                }
                else
                {
                    // Decrease the size a little bit and set position to 'left'.
                    iconRect.Offset(new Point(4, 1));
                    iconRect.Height -= 2;
                    iconRect.Width = iconRect.Height;
                }

                if (enabled)
                {
                    // Draw normal icon.
                    e.Graphics.DrawIcon(icon, iconRect);
                }
                else
                {
                    // Draw icon in greyscale.
                    float greyscale = 0.10f;
                    // Disabled icons go through a color matrix. Each output channel becomes a
                    // weighted mix of red, green and blue, keeping 0.10 of the original channel on
                    // the diagonal. For example, red's own weight is 0.9*0.3086+0.1 = 0.3777. The
                    // fourth row scales alpha to 0.6, so the icon also looks faded.
                    ColorMatrix colorMatrix = new ColorMatrix(new float[][]
				    {
					    new[]{(1f - greyscale) * 0.3086f + greyscale, (1f - greyscale) * 0.3086f, (1f - greyscale) * 0.3086f, 0f, 0f},
					    new[]{(1f - greyscale) * 0.6094f, (1f - greyscale) * 0.6094f + greyscale, (1f - greyscale) * 0.6094f, 0f, 0f},
					    new[]{(1f - greyscale) * 0.0820f, (1f - greyscale) * 0.0820f, (1f - greyscale) * 0.0820f + greyscale, 0f, 0f},
					    new float[]{0f, 0f, 0f, 0.6f, 0f},
					    new float[]{0f, 0f, 0f, 0f, 1f}
				    });
                    ImageAttributes attributes = new ImageAttributes();
                    attributes.SetColorMatrix(colorMatrix);
                    // Draws the bitmap form of the icon, scaled from its full pixel size into
                    // iconRect.
                    e.Graphics.DrawImage(icon.ToBitmap(), iconRect, 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel, attributes);
                }
            }

            // Null or empty text draws nothing beyond the background and the icon.
            if (!string.IsNullOrEmpty(text))
            {
                // Text rectangle.
                Rectangle textRect = rect;

                // If there is an icon then set the text rectangle to the right of the icon (with 5 pixels padding).
                if (icon != null)
                {
                    textRect.X = iconRect.Right + 5;
                }

                // Instersect the text rectangle with the inner rectangle.
                textRect.Intersect(rect);

                // Create brush and string format to draw the text.
                using (SolidBrush brush = new SolidBrush(selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor))
                {
                    // The text is a single line, centered vertically and cut with an ellipsis when
                    // too wide. Selected cells use the selection fore color.
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Near;
                        format.LineAlignment = StringAlignment.Center;
                        format.FormatFlags = StringFormatFlags.NoWrap;
                        format.Trimming = StringTrimming.EllipsisCharacter;
                        // Draw the text.
                        e.Graphics.DrawString(text, e.CellStyle.Font, brush, textRect, format);
                    }
                }
            }
        }

        // Vracia true, ak je control alebo nadradené v stave Design - používa sa v Designtime.
        internal static bool IsDesignMode(Control control)
        {
            // Walks up the parent chain and uses the DesignMode of the first Site it finds. Only
            // when no control in the chain is sited does it fall back to the LicenseManager usage
            // mode, and then to the current process name.
            if (control == null) throw new ArgumentNullException("ctrl");
            do
            {
                if (control.Site != null) return control.Site.DesignMode;
                control = control.Parent;
            }
            while (control != null);
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return true;
            // The comparison trims the process name and ignores case.
            using (Process curProcess = Process.GetCurrentProcess())
                if (string.Equals(curProcess.ProcessName.Trim(), "devenv", System.StringComparison.InvariantCultureIgnoreCase)) return true;
            return false;
        }

    }
}
