/*
 * Describes one transferred file as the soubor XML element and converts its typed properties to
 * the string forms the XML uses. Typ maps to one of three lowercase typ values, Datum to a fixed
 * digit pattern, and Content to Base64 in the data element, with an MD5 hex digest of Content
 * written next to it. The Serialized_* members are the serializer's path and are hidden from the
 * editor. GetPersistor hands this instance to the XmlPersistor helper.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Schema;
using VALVIVEX.Tools.Exceptions;

using StringBuilder = System.Text.StringBuilder;

namespace ECommunication.SOLBEDEX.XML
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated class - should have high coupling")]
    [XmlRoot("soubor", Namespace="", IsNullable=false)]
    public class Soubor
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor.
        /// </summary>
        public Soubor()
        {
        }

        public Soubor(FileType typ, string nazev, DateTime? datum, byte[] content)
        {
            Typ = typ;
            Nazev = nazev;
            Datum = datum;
            Content = content;
        }

        [XmlIgnore]
        public FileType Typ
        { get; set; }

        [XmlAttribute("typ")]
        public string Serialized_typ
        {
            get
            {
                // Any FileType value other than the three below throws, so serializing such an
                // instance fails.
                switch (Typ)
                {
                    case FileType.FDAVKA:
                        return "fdavka";

                    case FileType.KDAVKA:
                        return "kdavka";

                    case FileType.REGISTRACE:
                        return "registrace";

                    default:
                        throw new InvalidEnumArgumentException(string.Format("Invalid value '{0}' for file type", Typ));
                }
            }
            set
            {
                // Matching is case-sensitive: "FDAVKA" or an empty typ attribute throws instead of
                // mapping.
                switch (value)
                {
                    case "fdavka":
                        Typ = FileType.FDAVKA;
                        break;

                    case "kdavka":
                        Typ = FileType.KDAVKA;
                        break;

                    case "registrace":
                        Typ = FileType.REGISTRACE;
                        break;

                    default:
                        throw new InvalidEnumArgumentException(string.Format("Invalid value '{0}' for file type", value));
                }
            }
        }

        [XmlAttribute("nazev")]
        public string Nazev
        { get; set; }

        [XmlIgnore]
        public DateTime? Datum
        { get; set; }

        [XmlIgnore]
        public Byte[] Content
        { get; set; }

        [XmlAttribute("datum")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Serialized_Datum
        {
            get
            {
                // The pattern is a four-digit year, month and day, a space, then 24-hour hours,
                // minutes and seconds. A null Datum leaves the attribute out.
                return Datum.HasValue ? Datum.Value.ToString("yyyyMMdd HHmmss") : null;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    Datum = null;
                else
                    Datum = DateTime.ParseExact(value, "yyyyMMdd HHmmss", CultureInfo.InvariantCulture);
            }
        }

        [XmlElement("data")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Serialized_Content
        {
            get
            {
                // InsertLineBreaks wraps the Base64 text every 76 characters; FromBase64String
                // skips that whitespace on read.
                return Content != null ? Convert.ToBase64String(Content, Base64FormattingOptions.InsertLineBreaks) : null;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    Content = null;
                else
                    Content = Convert.FromBase64String(value);
            }
        }

        [XmlElement("md5")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Serialized_Md5
        {
            get
            {
                if (Content != null)
                {
                    byte[] hash;
                    using (MD5 md5Hash = MD5.Create())
                    {
                        hash = md5Hash.ComputeHash(Content);
                    }
                    var sBuilder = new StringBuilder();
                    foreach (byte t in hash)
                    {
                        // Two lowercase hex digits per byte, which gives a 32-character string for
                        // the 16-byte MD5 hash.
                        sBuilder.AppendFormat("{0:x2}", t);
                    }
                    return sBuilder.ToString();
                }
                else
                    return null;
            }
            // Incoming md5 text is discarded, and each read recomputes the digest from Content.
            set
            {
            }
        }
        public IXmlPersist GetPersistor()
        {
            // The persistor is bound to this instance.
            return new XmlPersistor<Soubor>(this);
        }
    }
}
