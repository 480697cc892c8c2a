/*
 * Supplies the program's resources. The ČSSZ XML code lists are read from embedded resources at
 * each access, and the fixed texts are returned as constants. Header strips and 16x16 state icons
 * are drawn in code from a color and a short text. Every bitmap and icon property draws a new
 * image on each access, so each caller receives a separate object.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;

namespace valvivex.eneschopenka.Properties
{
    /// <summary>
    /// Zdroje knihy eNeschopenek: číselníky ČSSZ jako XML soubory Resources/*.xml vložené do sestavy, texty,
    /// obrázky záhlaví a ikony stavů kreslené v kódu (barva a písmeno).
    /// </summary>
    internal static class Resources
    {
        internal static CultureInfo Culture { get; set; }

        /// <summary>Číselník poboček ČSSZ (&lt;C_OKR&gt;&lt;Okr&gt;&lt;Kod/&gt;&lt;Naz/&gt;&lt;/Okr&gt;...).</summary>
        internal static string Pobocky
        {
            // The embedded file is read again on every access; nothing is cached.
            get { return text("Pobocky.xml"); }
        }

        internal static string PRODUCT_NAME_FOR_AMICUS { get { return "AMICUS"; } }
        internal static string PRODUCT_NAME_FOR_PCDOKTOR { get { return "PCDOKTOR"; } }
        internal static string PRODUCT_NAME_FOR_PCDENT { get { return "PCDENT"; } }
        internal static string PRODUCT_NAME_FOR_DENTIST { get { return "DENTIST"; } }
        internal static string PRODUCT_VERSION_0 { get { return "Modul eNeschopenka\\nVerze {0}"; } }
        internal static string INFORMATION_ABOUT_PRODUCT { get { return "O produktu"; } }

        /// <summary>
        /// Both header bitmaps are the same 600x56 gradient and differ only in their starting
        /// color.
        /// </summary>
        internal static Bitmap HeaderColor { get { return header(Color.SteelBlue); } }
        internal static Bitmap HeaderMain { get { return header(Color.SeaGreen); } }
        internal static Bitmap Refresh { get { return bitmap(Color.SteelBlue, "R"); } }

        internal static Icon Amicus { get { return icon(Color.SteelBlue, "A"); } }
        internal static Icon Pcdoktor { get { return icon(Color.SteelBlue, "D"); } }
        internal static Icon Pcdent { get { return icon(Color.SteelBlue, "P"); } }
        internal static Icon Dentist { get { return icon(Color.SteelBlue, "T"); } }
        internal static Icon RowGridHeaderSelected { get { return icon(Color.Gray, "\u2713"); } }
        internal static Icon Dil_1 { get { return icon(Color.SteelBlue, "1"); } }
        internal static Icon Dil_2 { get { return icon(Color.SteelBlue, "2"); } }
        internal static Icon Dil_H { get { return icon(Color.SteelBlue, "H"); } }
        internal static Icon PN_deleted { get { return icon(Color.Gray, "x"); } }
        internal static Icon PN_ready1 { get { return icon(Color.Goldenrod, "P"); } }
        internal static Icon PN_ready2 { get { return icon(Color.DarkOrange, "O"); } }
        internal static Icon PN_sending { get { return icon(Color.CornflowerBlue, ">"); } }
        internal static Icon PN_ontehroad { get { return icon(Color.RoyalBlue, "..."); } }
        internal static Icon PN_accepted { get { return icon(Color.Green, "\u2713"); } }
        internal static Icon PN_decline { get { return icon(Color.Red, "!"); } }

        // Pruh záhlaví: přechod barvy do bílé.
        private static Bitmap header(Color color)
        {
            // The height of 56 matches the header height in GraphicBaseFrm, whose OnPaint
            // stretches this strip to the window's client width.
            Bitmap bitmap = new Bitmap(600, 56);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, 600, 56), color, Color.White, 0f))
            {
                g.FillRectangle(brush, 0, 0, 600, 56);
            }
            return bitmap;
        }

        // Barevný čtverec 16x16 s písmenem.
        private static Bitmap bitmap(Color color, string text)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush brush = new SolidBrush(color))
            using (Font font = new Font(FontFamily.GenericSansSerif, 7f, FontStyle.Bold))
            {
                // Filling 14x14 from (1,1) leaves a one-pixel transparent border around the
                // colored square.
                g.FillRectangle(brush, 1, 1, 14, 14);
                // The text is drawn in white, starting 2 pixels in from the square's top-left
                // corner, in a 7-point bold font.
                g.DrawString(text, font, Brushes.White, 2, 2);
            }
            return bitmap;
        }

        private static Icon icon(Color color, string text)
        {
            // The icon wraps an icon handle created from a freshly drawn bitmap, so each call
            // produces a new handle.
            return Icon.FromHandle(bitmap(color, text).GetHicon());
        }

        private static string text(string name)
        {
            // The resource name is the namespace prefix plus the file name.
            // GetManifestResourceStream returns null for an unknown name, and the StreamReader
            // constructor then throws ArgumentNullException.
            using (Stream s = typeof(Resources).Assembly.GetManifestResourceStream("valvivex.eneschopenka.Resources." + name))
            using (StreamReader r = new StreamReader(s))
            {
                return r.ReadToEnd();
            }
        }
    }
}
