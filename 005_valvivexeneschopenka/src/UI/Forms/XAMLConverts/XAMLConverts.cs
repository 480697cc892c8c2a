/*
 * WPF value converters that turn values taken from XML data bindings into display text, booleans,
 * brushes or images for the detail views. Most of them read the bound value the same way: an
 * XmlAttribute gives its trimmed Value, an XmlElement gives its untrimmed InnerXml, and anything
 * else gives its ToString result. That text is then mapped to a label, a colour or a formatted
 * string. Date and time parsing failures are swallowed and produce an empty string. ConvertBack in
 * every converter returns an empty string, so these bindings only work in the source-to-target
 * direction.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Xml;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Media;

namespace valvivex.eNeschopenka.UI.Forms.XAMLConverts
{
    [ValueConversion(typeof(String), typeof(String))]
    class XmlConvertPrilohaName : IValueConverter
    {
        /// <summary>
        /// The binding parameter supplies the attachment kind. The bound XmlElement is searched for
        /// a child Priloha whose DruhPrilohy equals that kind, and the text of its Nazev element is
        /// returned. Without a parameter, a matching Priloha or a Nazev, the result is an empty
        /// string. A bound value that is not an XmlElement fails the cast.
        /// </summary>
        public object Convert(object value, Type targetType,
         object parameter, CultureInfo culture)
        {
            String cislota = String.Empty;
            String result = String.Empty;
            
            if (parameter != null)
            {
                cislota = parameter.ToString();
            }
            else
            {
                return result;
            }
            
            // The parameter text is placed inside single quotes in the XPath predicate.
            XmlNode prilohaObj = ((XmlElement)value).SelectSingleNode(String.Format("Priloha[DruhPrilohy='{0}']", cislota));
            if (prilohaObj != null)
            {
                if (prilohaObj.SelectSingleNode("Nazev") != null)
                {
                    result = prilohaObj.SelectSingleNode("Nazev").InnerText.ToString();
                }
            }
            
            return result;
        }
        public object ConvertBack(object value, Type targetType,
          object parameter, CultureInfo culture)
        {
            return "";
        }
    }

    [ValueConversion(typeof(String), typeof(String))]
    class XmlConvertAnoNe : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            String cislota = "N";

            // Only the attribute value is trimmed; element text is taken exactly as stored.
            if (value is XmlAttribute) cislota = ((XmlAttribute)value).Value.ToString().Trim();
            else if (value is XmlElement) cislota = ((XmlElement)value).InnerXml.ToString();
            else cislota = value.ToString();

            // Returns a bool, not a string: true when the text is non-empty and its first
            // character is not "N". For example, "A" gives true, "Ne" gives false and an empty
            // string gives false. An untrimmed element value " N" starts with a space, so it gives
            // true.
            return (cislota != "" && cislota.Substring(0,1) != "N");
        }
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return "";
        }
    }


    public class XmlConvertBmpToImage : IValueConverter
    {
        /// <summary>
        /// Copies a System.Drawing Bitmap into a new WPF BitmapSource. A null or non-Bitmap value
        /// throws ArgumentNullException.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Bitmap bmp = value as Bitmap;
            if (bmp == null) throw new ArgumentNullException("bitmap");

            var rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            // The bits are locked as 32bpp ARGB, which is stored in memory as B, G, R, A bytes and
            // so matches the Bgra32 format passed to BitmapSource.Create.
            var bitmapData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                          System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            try
            {
                // The buffer length counts four bytes per pixel; for example, a 10 x 5 bitmap
                // gives 200 bytes.
                var size = (rect.Width * rect.Height) * 4;

                return System.Windows.Media.Imaging.BitmapSource.Create(
                    bmp.Width, bmp.Height, bmp.HorizontalResolution, bmp.VerticalResolution,
                    System.Windows.Media.PixelFormats.Bgra32, null, bitmapData.Scan0, size, bitmapData.Stride);

            }
            finally
            {
                // BitmapSource.Create copies the pixel data, so the bits can be unlocked once it
                // returns, whether or not it succeeded.
                bmp.UnlockBits(bitmapData);
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }


    [ValueConversion(typeof(String), typeof(String))]
    class XmlConvertCisloOrientacni : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            String cislOr = "none";

            // The initial "none" is always replaced by one of these three branches.
            if (value is XmlAttribute) cislOr = ((XmlAttribute)value).Value.ToString().Trim();
            else if (value is XmlElement) cislOr = ((XmlElement)value).InnerXml.ToString();
            else cislOr = value.ToString();

            // Non-empty text gets a "/ " prefix, so "12" becomes "/ 12", while an empty value
            // stays empty and shows nothing.
            if (cislOr != "") cislOr = "/ " + cislOr;

            return cislOr;
        }
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return "";
        }
    }


    [ValueConversion(typeof(String), typeof(String))]
    class XmlConvertDate : IValueConverter
    {
        public object Convert(object value, Type targetType,
         object parameter, CultureInfo culture)
        {
            // MinValue serves as the "nothing parsed" marker, so an unparsable value, or one that
            // parses to MinValue itself, yields an empty string.
            DateTime datum = DateTime.MinValue;

            if (value is XmlElement)
            {
                try
                {
                    datum = DateTime.Parse(((XmlElement)value).InnerText.ToString(), CultureInfo.InvariantCulture);
                }
                catch { }
            }
            else
            {
                try
                {
                    datum = DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
                }
                catch { }
            }

            String resultText = "";
            if (datum != DateTime.MinValue)
            {
                // Builds the text as two-digit day, two-digit month and then the year, each
                // separated by ". "; day 5 of month 3 gives "05. 03. " followed by the year.
                resultText = datum.Day.ToString().PadLeft(2, '0') + ". " + datum.Month.ToString().PadLeft(2, '0') + ". " + datum.Year.ToString();
            }
            return resultText;
        }
        public object ConvertBack(object value, Type targetType,
          object parameter, CultureInfo culture)
        {
            return "";
        }
    }


    [ValueConversion(typeof(String), typeof(String))]
    class XmlConvertFormularOprava : IValueConverter
    {
        public object Convert(object value, Type targetType,
         object parameter, CultureInfo culture)
        {
            String cislOr = "none";

            if (value is XmlAttribute) cislOr = ((XmlAttribute)value).Value.ToString().Trim();
            else if (value is XmlElement) cislOr = ((XmlElement)value).InnerXml.ToString();
            else cislOr = value.ToString();

            // The match is exact and case-sensitive: "A" is a corrective filing, "N" a new one,
            // and any other text, including untrimmed element text, falls to the unknown label.
            switch (cislOr)
            {
                case "A" :
                return "(Opravné podání)";

                case "N" :
                return "(Nové podání)";

                default:
                return "Neznámý typ formuláře";

            }

        }
        public object ConvertBack(object value, Type targetType,
          object parameter, CultureInfo culture)
        {
            return "";
        }
    }


    [ValueConversion(typeof(String), typeof(String))]
    class XmlConvertPSC : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            String cislOr = "none";
 
            if (value is XmlAttribute) cislOr = ((XmlAttribute)value).Value.ToString().Trim(); 
            else if (value is XmlElement) cislOr = ((XmlElement)value).InnerXml.ToString(); 
            else cislOr = value.ToString();
            
            // Splits the first five characters into groups of three and two, so "12345" becomes
            // "123 45" and "123456" also becomes "123 45". Text shorter than five characters makes
            // Substring throw ArgumentOutOfRangeException.
            return String.Format("{0} {1}", cislOr.Substring(0, 3), cislOr.Substring(3,2));
        }
        public object ConvertBack(object value, Type targetType,
          object parameter, CultureInfo culture)
        {
            return "";
        }
    }


    [ValueConversion(typeof(String), typeof(String))]
    class XmlConvertSpravcePojisteni : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            String cislota = "N";
            String resultText = "????";

            if (value is XmlAttribute) cislota = ((XmlAttribute)value).Value.ToString().Trim();
            else if (value is XmlElement) cislota = ((XmlElement)value).InnerXml.ToString();
            else cislota = value.ToString();

            // At most one of these independent comparisons can match. An unlisted code keeps the
            // "????" placeholder.
            if (cislota == "101") resultText = "101 - Česká správa sociálního zabezpečení";
            if (cislota == "102") resultText = "102 - Ministerstvo vnitra - bezpečností sbory ČR";
            if (cislota == "103") resultText = "103 - Ministerstvo obrany";
            if (cislota == "104") resultText = "104 - Vězeňská skužba ČR";
            if (cislota == "105") resultText = "105 - Generální ředitelství cel";
            if (cislota == "199") resultText = "199 - Zahraniční správce";            

            return resultText;
        }
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return "";
        }
    }

    [ValueConversion(typeof(String), typeof(String))]
    class XmlConvertStavToColor : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {

            String cislota = "";

            if (value is XmlAttribute) cislota = ((XmlAttribute)value).Value.ToString().Trim();
            else if (value is XmlElement) cislota = ((XmlElement)value).InnerXml.ToString();
            else cislota = value.ToString();

            SolidColorBrush retColor;
            // Each state letter maps to its own brush, matched case-sensitively, and any other
            // value gives white. A new brush is created on every call.
            if (cislota == "O") retColor = new SolidColorBrush(Colors.DarkGreen);
            else if (cislota == "S") retColor = new SolidColorBrush(Colors.DarkGray);
            else if (cislota == "F") retColor = new SolidColorBrush(Colors.Red);
            else if (cislota == "E") retColor = new SolidColorBrush(Colors.DarkBlue);
            else if (cislota == "B") retColor = new SolidColorBrush(Colors.Black);
            else if (cislota == "X") retColor = new SolidColorBrush(Colors.DarkRed);
            else retColor = new SolidColorBrush(Colors.White);

            return retColor;
        }
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return "";
        }
    }




    [ValueConversion(typeof(String), typeof(String))]
    class XmlConvertTime : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // MinValue marks a failed parse, and a failed parse produces an empty string.
            TimeSpan datum = TimeSpan.MinValue;

            if (value is XmlElement)
            {
                try
                {
                    datum = TimeSpan.Parse(((XmlElement)value).InnerText.ToString(), CultureInfo.InvariantCulture);
                }
                catch { }
            }
            else
            {
                try
                {
                    datum = TimeSpan.Parse(value.ToString(), CultureInfo.InvariantCulture);
                }
                catch { }
            }

            String resultText = "";
            if (datum != TimeSpan.MinValue)
            {
                // Only the hours and minutes components are shown, so days and seconds are
                // dropped; "1.02:30:15" gives "02:30".
                resultText = datum.Hours.ToString().PadLeft(2, '0') + ":" + datum.Minutes.ToString().PadLeft(2, '0');
            }

            return resultText;
        }
        public object ConvertBack(object value, Type targetType,
          object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
