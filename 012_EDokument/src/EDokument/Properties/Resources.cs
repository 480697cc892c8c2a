/*
 * Serves the module's localized strings from an embedded resource table and draws its window
 * images in code. The ResourceManager is created on first access and reused. A null Culture makes
 * lookups use the current UI culture. Each image property draws and returns a new Bitmap on every
 * call, and the caller owns it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;

namespace EDokument.Properties
{
    /// <summary>
    /// Texty modulu (Resources.resx) a obrázky oken (kreslené).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created on first use and then kept in the static field.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("EDokument.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each getter looks up its key at call time, so changing Culture affects later reads; a
        /// missing key yields null.
        /// </summary>
        internal static string NAME_MODUL { get { return ResourceManager.GetString("NAME_MODUL", Culture); } }
        internal static string PRODUCT_NAME_FOR_AMICUS { get { return ResourceManager.GetString("PRODUCT_NAME_FOR_AMICUS", Culture); } }
        internal static string PRODUCT_NAME_FOR_PCDOKTOR { get { return ResourceManager.GetString("PRODUCT_NAME_FOR_PCDOKTOR", Culture); } }
        internal static string PRODUCT_NAME_FOR_PCDENT { get { return ResourceManager.GetString("PRODUCT_NAME_FOR_PCDENT", Culture); } }
        internal static string PRODUCT_NAME_FOR_MEDICUS { get { return ResourceManager.GetString("PRODUCT_NAME_FOR_MEDICUS", Culture); } }
        internal static string PRODUCT_NAME_FOR_DENTIST { get { return ResourceManager.GetString("PRODUCT_NAME_FOR_DENTIST", Culture); } }
        internal static string USER_ADMIN { get { return ResourceManager.GetString("USER_ADMIN", Culture); } }
        internal static string USER_USER { get { return ResourceManager.GetString("USER_USER", Culture); } }
        internal static string USER_TSA { get { return ResourceManager.GetString("USER_TSA", Culture); } }
        internal static string FOOTER_TEXT { get { return ResourceManager.GetString("FOOTER_TEXT", Culture); } }

        /// <summary>
        /// Every access draws a fresh bitmap, so callers should dispose what they take.
        /// </summary>
        internal static Bitmap HeaderColor { get { return header(Color.SteelBlue); } }
        internal static Bitmap headerColor { get { return header(Color.SteelBlue); } }
        internal static Bitmap edokument_NAH_POD { get { return header(Color.SeaGreen); } }
        internal static Bitmap nahled { get { return header(Color.SlateGray); } }
        internal static Bitmap OK { get { return sign(Color.Green, false); } }
        internal static Bitmap Cross { get { return sign(Color.Red, true); } }

        // Pruh záhlaví: přechod barvy do bílé.
        private static Bitmap header(Color color)
        {
            // Gradient angle 0 runs left to right, from the given colour at x=0 to white at x=600.
            Bitmap bitmap = new Bitmap(600, 56);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, 600, 56), color, Color.White, 0f))
            {
                g.FillRectangle(brush, 0, 0, 600, 56);
            }
            return bitmap;
        }

        // Zatržítko nebo křížek 16x16.
        private static Bitmap sign(Color color, bool cross)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(color, 3))
            {
                if (cross)
                {
                    // Two diagonals, from (3,3) to (13,13) and from (13,3) to (3,13), form the
                    // cross.
                    g.DrawLine(pen, 3, 3, 13, 13);
                    g.DrawLine(pen, 13, 3, 3, 13);
                }
                else
                {
                    // The tick is a short stroke down to (6,12), then a long stroke up to (14,3).
                    g.DrawLines(pen, new Point[] { new Point(2, 8), new Point(6, 12), new Point(14, 3) });
                }
            }
            return bitmap;
        }
    }
}
