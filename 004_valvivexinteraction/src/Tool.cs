using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace valvivex.interaction
{
    /// <summary>
    /// Rozsirujici atributy
    /// </summary>
    [ComVisible(false)]
    public static class Tool
    {
        /// <summary>
        /// Control.InvokeRequired test, if it is necessary to use Invoke and calls action using Invoke or directly.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="action">The action.</param>
        public static void SafeCall(this Control control, MethodInvoker action)
        {
            // From a non-UI thread the action is queued with BeginInvoke and runs later, so
            // SafeCall does not wait for it to finish.
            if (control.InvokeRequired)
                control.BeginInvoke(action);
            else
                action();
        }

        /// <summary>
        /// Je prazdna?
        /// </summary>
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Neni prazdna?
        /// </summary>
        public static bool IsNotNullOrEmpty(this string value)
        {
            return !(string.IsNullOrEmpty(value));
        }

        /// <summary>
        /// Je Prazdná s mezerama
        /// </summary>
        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        ///Převedení objektu na Int?
        /// </summary>
        public static int? ToInt(this object value)
        {
            try
            {
                if (int.TryParse(value?.ToString(), out int result))
                    return result;
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        ///Převedení objektu na Int
        /// </summary>
        public static int ToInt(this object value, int defaultValue) => ToInt(value) == null ? defaultValue : (int)ToInt(value);
        /// <summary>
        /// Převedení z UTF-8 do sting base64
        /// </summary>        
        public static string ToBase64(this string value) => Base64.Encode(value);

        /// <summary>
        /// Accepts "1", "true" or "ano" in any letter case. A null value throws
        /// NullReferenceException.
        /// </summary>
        public static bool IsBool(this string value) => (value == "1") || (value.ToLower() == "true") || (value.ToLower() == "ano");

        public static string RemoveDiacritics(this string value)
        {
            // FormD splits each accented letter into a base letter plus combining marks. The marks
            // are then removed, so "č" becomes "c".
            var normalizedString = value.Normalize(NormalizationForm.FormD);
            var stringBuilder = new StringBuilder();

            for (int i = 0; i < normalizedString.Length; i++)
            {
                char c = normalizedString[i];
                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark)
                    stringBuilder.Append(c);
            }
            return stringBuilder.ToString();
        }
    }
}
