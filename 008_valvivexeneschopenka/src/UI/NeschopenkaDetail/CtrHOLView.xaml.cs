/*
 * Holds a user control that only runs its generated initialization, plus three one-way WPF value
 * converters that turn stored codes into display text. The form-type converter maps two fixed
 * codes to Czech labels and anything else to a fallback label. The other two parse a code list
 * from an embedded XML resource, find entries whose kod matches the trimmed input, and append each
 * match's naz text. Converting back throws in all three.
 */
using System;
using System.CodeDom;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;

namespace valvivex.eneschopenka.UI.NeschopenkaDetail
{
    /// <summary>
    /// Interaction logic for CtrHOLView.xaml
    /// </summary>
    public partial class CtrHOLView : System.Windows.Controls.UserControl
    {
        public CtrHOLView()
        {
            // Loads the control's XAML markup; without this call the control shows no content.
            InitializeComponent();
        }
    }
    #region konvertory

    [ValueConversion(typeof(string), typeof(string))]
    internal class XmlTypFormulareConverter : IValueConverter
    {
        public object Convert(object value, global::System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string hodnota_xml = "none";
            // An XmlAttribute is trimmed here, but a plain value is not, so " HPNDil1 " as an
            // attribute gives "Založení PN" while the same plain string falls to the default.
            if (value is XmlAttribute)
            {
                hodnota_xml = ((XmlAttribute)value).Value.Trim();
            }
            else
            {
                hodnota_xml = value.ToString();
            }
            // Matching is exact and case-sensitive.
            switch (hodnota_xml)
            {
                case "HPNDil1":
                    return "Založení PN";
                case "HPNDil2":
                    return "Ukončení PN";
                default:
                    return "Neznámý typ formuláře";
            }
        }

        public object ConvertBack(object value, global::System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throwing here means any binding using this converter has to stay one-way.
            throw new NotImplementedException(this.GetType().ToString() + " není udělaný.");
        }
    }

    [ValueConversion(typeof(string), typeof(string))]
    internal class XmlUkonceniDuvodKodConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string naz = "";
            // A null value makes ToString throw, and whitespace-only input returns an empty
            // string.
            string hodnata = value.ToString().Trim();
            if (!String.IsNullOrWhiteSpace(hodnata))
            {
                // The code itself is the default result, so a code missing from the list is shown
                // unchanged.
                naz = hodnata;
                XmlDocument xmlHOLDPN = new XmlDocument();
                // The whole resource is parsed again on every conversion.
                xmlHOLDPN.LoadXml(valvivex.eneschopenka.Properties.Resources.UkonceniDuvodKod);
                // The loop does not stop at the first match, so for input "5" with two entries
                // named A and B the result is "5 - A - B".
                foreach (XmlNode xnUkonceni in xmlHOLDPN.SelectNodes("/CIS_DUVUKPRIP/ukonceni"))
                {
                    XmlNode xnKod = xnUkonceni.SelectSingleNode("kod");
                    if ((xnKod != null) && (!String.IsNullOrWhiteSpace(xnKod.InnerText)))
                    {
                        // Entries with a missing or blank kod are skipped, and kod is trimmed
                        // before the comparison.
                        if (xnKod.InnerText.Trim() == hodnata)
                        {
                            XmlNode xnNaz = xnUkonceni.SelectSingleNode("naz");
                            // A matching entry without naz leaves the text as the bare code.
                            if (xnNaz != null)
                            {
                                naz = naz + " - " + xnNaz.InnerText;
                            }
                        }
                    }
                }
            }
            return naz;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException(this.GetType().ToString() + " není udělaný.");
        }
    }

    [ValueConversion(typeof(string), typeof(string))]
    internal class XmlZamestaniDruhKodConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string naz = "";
            string hodnata = value.ToString().Trim();
            if (!String.IsNullOrWhiteSpace(hodnata))
            {
                naz = hodnata;
                XmlDocument xmlHOLDPN = new XmlDocument();
                // Same lookup as the termination-reason converter, but it reads the
                // employment-kind code list from a different resource and path.
                xmlHOLDPN.LoadXml(valvivex.eneschopenka.Properties.Resources.ZamestaniDruhKod);
                foreach (XmlNode xnDruh in xmlHOLDPN.SelectNodes("/CIS_DRUHZAMESTNANI/druh"))
                {
                    XmlNode xnKod = xnDruh.SelectSingleNode("kod");
                    if ((xnKod != null) && (!String.IsNullOrWhiteSpace(xnKod.InnerText)))
                    {
                        if (xnKod.InnerText.Trim() == hodnata)
                        {
                            XmlNode xnNaz = xnDruh.SelectSingleNode("naz");
                            if (xnNaz != null)
                            {
                                naz = naz + " - " + xnNaz.InnerText;
                            }
                        }
                    }
                }
            }
            return naz;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws the same way, so bindings must stay one-way.
            throw new NotImplementedException(this.GetType().ToString() + " není udělaný.");
        }
    }

    #endregion konvertory
}
