using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace EDokument.Tools.Helpers
{
    /// <summary>
    /// Převody hodnot předvoleb na text a zpět (invariantní kultura); prázdný nebo neplatný text dává null.
    /// </summary>
    internal static class ConversionHelper
    {
        internal static string ToString(Rectangle value)
        {
            // Example: Rectangle(10, 20, 300, 200) becomes "10;20;300;200".
            return string.Format(CultureInfo.InvariantCulture, "{0};{1};{2};{3}", value.X, value.Y, value.Width, value.Height);
        }

        internal static string ToString(SizeF value)
        {
            // Invariant culture always writes '.' as the decimal point: SizeF(1.5, 2) becomes
            // "1.5;2".
            return string.Format(CultureInfo.InvariantCulture, "{0};{1}", value.Width, value.Height);
        }

        internal static string ToString(FormWindowState value)
        {
            return value.ToString();
        }

        internal static string ToString(bool value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        internal static string ToString(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        internal static Rectangle? ToRectangle(string text)
        {
            // Null or empty text gives zero parts and so null. "1;2;3" has three parts, and any
            // non-integer part also fails, so both give null.
            string[] p = string.IsNullOrEmpty(text) ? new string[0] : text.Split(';');
            int x, y, w, h;
            if (p.Length == 4 && int.TryParse(p[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out x) && int.TryParse(p[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out y)
                && int.TryParse(p[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out w) && int.TryParse(p[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out h))
            {
                return new Rectangle(x, y, w, h);
            }
            return null;
        }

        internal static SizeF? ToSizeF(string text)
        {
            string[] p = string.IsNullOrEmpty(text) ? new string[0] : text.Split(';');
            float w, h;
            // NumberStyles.Float accepts a sign, a decimal point and an exponent, but not
            // thousands separators.
            if (p.Length == 2 && float.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out w) && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out h))
            {
                return new SizeF(w, h);
            }
            return null;
        }

        internal static FormWindowState? ToFormWindowState(string text)
        {
            FormWindowState value;
            // Accepts enum names case-sensitively, as written by ToString above; null text yields
            // null.
            return Enum.TryParse(text, out value) ? value : (FormWindowState?)null;
        }

        internal static bool? ToBoolean(string text)
        {
            bool value;
            // bool.TryParse accepts "True" or "false" in any case.
            return bool.TryParse(text, out value) ? value : (bool?)null;
        }

        internal static double ToDoube(string text)
        {
            // Unlike the other parsers, this throws on null or malformed text instead of returning
            // null.
            return double.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
