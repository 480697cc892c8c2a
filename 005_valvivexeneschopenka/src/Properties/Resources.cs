/*
 * Supplies form images drawn in code as single-colour bitmaps instead of loaded files.
 */
using System.Drawing;

namespace valvivex.eNeschopenka.Properties
{
    /// <summary>
    /// Obrázky formulářů (jednobarevné, kreslené v kódu)
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Every property getter calls this, so each read builds a new Bitmap that the caller owns.
        /// </summary>
        private static Bitmap Plain(int width, int height, Color color)
        {
            var bitmap = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        public static Bitmap HeaderColor { get { return Plain(16, 4, Color.SteelBlue); } }

        public static Bitmap Refresh { get { return Plain(16, 16, Color.SeaGreen); } }

        public static Bitmap loader { get { return Plain(32, 32, Color.LightGray); } }
    }
}
