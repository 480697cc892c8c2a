/*
 * Converts settings values to and from text using the invariant culture, so stored strings read
 * back the same under any user locale. Rectangles are written as four semicolon-separated integers
 * and sizes as two numbers. The parsers accept only that shape and otherwise return null. Enum and
 * bool values round-trip by name. Their parsers return null, or None for SortOrder, when the text
 * does not match.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace VALVIVEX.Tools.Helpers
{
	/// <summary>
	/// Prevody hodnot na text a zpet nezavisle na jazyku.
	/// </summary>
	public static class ConversionHelper
	{
		public static string ToString(int value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		public static int ToInt32(string value)
		{
			// Unlike the TryParse-based readers below, this throws on non-numeric text and returns
			// 0 for null.
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		public static string ToString(Rectangle value)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0};{1};{2};{3}", value.X, value.Y, value.Width, value.Height);
		}

		public static string ToString(SizeF value)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0};{1}", value.Width, value.Height);
		}

		public static string ToString(FormWindowState value)
		{
			return value.ToString();
		}

		public static string ToString(SortOrder value)
		{
			return value.ToString();
		}

		public static string ToString(bool value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>"x;y;sirka;vyska"; null pro jiny text.</summary>
		public static Rectangle? ToRectangle(string text)
		{
			// Null or empty text becomes an empty array, so the length check fails and null is
			// returned. For example, "10;20;300;200" gives a rectangle at (10,20) sized 300 by
			// 200, while "10;20;300" gives null.
			string[] p = string.IsNullOrEmpty(text) ? new string[0] : text.Split(';');
			int x, y, w, h;
			if (p.Length == 4 && int.TryParse(p[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out x) && int.TryParse(p[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out y)
				&& int.TryParse(p[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out w) && int.TryParse(p[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out h))
			{
				return new Rectangle(x, y, w, h);
			}
			return null;
		}

		/// <summary>"sirka;vyska"; null pro jiny text.</summary>
		public static SizeF? ToSizeF(string text)
		{
			string[] p = string.IsNullOrEmpty(text) ? new string[0] : text.Split(';');
			float w, h;
			// NumberStyles.Float with the invariant culture needs a dot as the decimal separator
			// and no thousands separators. So "96;96" and "1.5;2" parse, but "1,5;2" splits into
			// "1,5" and "2", the first part fails, and null is returned.
			if (p.Length == 2 && float.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out w) && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out h))
			{
				return new SizeF(w, h);
			}
			return null;
		}

		public static FormWindowState? ToFormWindowState(string text)
		{
			FormWindowState value;
			// This Enum.TryParse overload is case-sensitive; null or unknown text gives null.
			return Enum.TryParse(text, out value) ? value : (FormWindowState?)null;
		}

		/// <summary>Ulozene poradi razeni; None pro prazdny nebo neznamy text.</summary>
		public static SortOrder ToSortOrder(string text)
		{
			SortOrder value;
			return Enum.TryParse(text, out value) ? value : SortOrder.None;
		}

		public static bool? ToBoolean(string text)
		{
			bool value;
			return bool.TryParse(text, out value) ? value : (bool?)null;
		}
	}
}
