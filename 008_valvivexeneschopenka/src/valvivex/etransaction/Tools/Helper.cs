using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;
using Newtonsoft.Json;

namespace valvivex.etransaction.Tools
{
    /// <summary>
    /// Pomocné funkce etransakcí: převod JSON odpovědí do MSXML dokumentu AIS, formátování údajů pacienta pro okna.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Převede JSON (prázdný = prázdný objekt) na XML pod kořenem <paramref name="root"/> a nahraje ho
        /// pozdní vazbou ("load") do výstupního MSXML dokumentu. Vrací "" nebo "error_load_xml", když load vrátí false.
        /// </summary>
        public static string JsonToMsxml(string json, string root, IStream output)
        {
            XmlDocument doc = JsonConvert.DeserializeXmlNode(string.IsNullOrWhiteSpace(json) ? "{}" : json, root);
            if (output == null)
            {
                return "";
            }
            using (MemoryStream ms = new MemoryStream())
            {
                doc.Save(ms);
                return Convert.ToBoolean(output.GetType().InvokeMember("load", BindingFlags.InvokeMethod, null, output, new object[] { ms.ToArray() })) ? "" : "error_load_xml";
            }
        }

        public static TextBlock BuildTextBlock(string text)
        {
            return new TextBlock { Text = text ?? string.Empty };
        }

        /// <summary>
        /// Údaj z AIS; liší-li se od údaje v cloudu (a záznam v cloudu je), připojí cloudový červeně.
        /// </summary>
        public static TextBlock BuildDiffTextBlock(object compared, string value, string otherValue)
        {
            var block = new TextBlock();
            block.Inlines.Add(new Run(value ?? string.Empty));
            if (compared != null && !string.Equals(value ?? string.Empty, otherValue ?? string.Empty))
            {
                block.Inlines.Add(new Run(" (" + (otherValue ?? string.Empty) + ")") { Foreground = Brushes.Red });
            }
            return block;
        }

        /// <summary>
        /// Rodné číslo jako 123456/7890; jiný tvar zůstane, jak je.
        /// </summary>
        public static string FormatBirthNumber(string birthNumber)
        {
            if (birthNumber != null && (birthNumber.Length == 9 || birthNumber.Length == 10) && birthNumber.All(char.IsDigit))
            {
                return birthNumber.Substring(0, 6) + "/" + birthNumber.Substring(6);
            }
            return birthNumber;
        }

        /// <summary>
        /// Datum yyyyMMdd nebo yyyy-MM-dd(THH:mm...) jako d.M.yyyy; jiný tvar zůstane, jak je.
        /// </summary>
        public static string FormatDateToHumanForm(string date)
        {
            DateTime value;
            if (!string.IsNullOrWhiteSpace(date)
                && (DateTime.TryParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                    || DateTime.TryParseExact(date.Length > 10 ? date.Substring(0, 10) : date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out value)))
            {
                return value.ToString("d.M.yyyy", CultureInfo.InvariantCulture);
            }
            return date;
        }

        /// <summary>
        /// PSČ jako 123 45; jiný tvar zůstane, jak je.
        /// </summary>
        public static string FormatPsc(string psc)
        {
            if (psc != null && psc.Length == 5 && psc.All(char.IsDigit))
            {
                return psc.Substring(0, 3) + " " + psc.Substring(3);
            }
            return psc;
        }

        /// <summary>
        /// Otevře adresu ve výchozím prohlížeči.
        /// </summary>
        public static void OpenUrl(string url)
        {
            Trace.WriteLine(string.Format("[Helper]|{0}|OpenUrl|{1}", DateTime.Now.ToString("o"), url));
            // Mimo Windows otevírá výchozí prohlížeč xdg-open.
            Process.Start(Environment.OSVersion.Platform == PlatformID.Unix ? new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false } : new ProcessStartInfo(url) { UseShellExecute = true });
        }

        public static string RemoveDiacritics(string text)
        {
            if (text == null)
            {
                return null;
            }
            var sb = new StringBuilder();
            foreach (char c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(c);
                }
            }
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
