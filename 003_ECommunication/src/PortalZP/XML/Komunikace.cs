/*
 * Builds and parses the "Komunikace" envelope: software and component attributes, one "Data"
 * element with login info and files, and optionally a "Podpis" signature, an "Sms-request" or an
 * "Sms-auth" block. Komunikace, SmsAuth and SmsRequest implement IXmlSerializable by hand, while
 * the simpler types rely on XmlSerializer attributes and go through XmlPersistor. Signing works on
 * a frozen text copy of Data: setting Signature captures Data's XML into SignedData, and WriteXml
 * emits that exact text instead of re-serializing Data. Reading keeps the raw Data XML the same
 * way, so a loaded signed envelope is written back with identical Data text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using VALVIVEX.Tools.Helpers;

#pragma warning disable 1591

namespace ECommunication.PortalZP.XML
{
    /// <summary>
    /// Carries a login and an SMS code. The login travels as Base64 of code page 28592 bytes, while
    /// smskod is plain text. The hand-written ReadXml and WriteXml below take the place of the
    /// XmlAttribute markers.
    /// </summary>
    [Serializable]
    [XmlRoot(
        Namespace = "", IsNullable = false,
        ElementName = "Sms-auth")]
    public class SmsAuth : IXmlSerializable
    {
        [XmlAttribute("login")]
        public string Login { get; set; }

        [XmlAttribute("smskod")]
        public string SmsCode { get; set; }

        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// Both properties are reset first, so an absent attribute yields null. Unknown attributes
        /// are ignored and invalid Base64 throws FormatException. Skip then moves past the whole
        /// element, children included, leaving the reader on the following node.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            var contentType = reader.MoveToContent();
            if (contentType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format(
                    "Invalid start node type '{0}', name '{1}'.",
                    contentType, reader.LocalName));

            var depth = reader.Depth;
            var encoding = System.Text.Encoding.GetEncoding(28592);

            this.Login = null;
            this.SmsCode = null;

            for (var i = 0; i < reader.AttributeCount; ++i)
            {
                reader.MoveToAttribute(i);
                switch (reader.LocalName)
                {
                    case "login":
                        var loginBytes = Convert.FromBase64String(reader.Value);
                        this.Login = encoding.GetString(loginBytes);
                        break;

                    case "smskod":
                        this.SmsCode = reader.Value;
                        break;
                }
            }

            reader.MoveToElement();
            reader.Skip();
        }

        /// <summary>
        /// The caller writes the start and end tags, so only attributes come from here and the
        /// element has no content; a null property writes no attribute.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            var encoding = System.Text.Encoding.GetEncoding(28592);

            if (this.Login != null)
            {
                var loginBase = Convert.ToBase64String(encoding.GetBytes(Login), Base64FormattingOptions.None);
                writer.WriteAttributeString("login", loginBase);
            }

            if (this.SmsCode != null)
            {
                writer.WriteAttributeString("smskod", this.SmsCode);
            }
        }

        #endregion
    }

    /// <summary>
    /// Asks for an SMS code with a login and password; unlike SmsAuth, both attributes are Base64
    /// of code page 28592 bytes.
    /// </summary>
    [Serializable]
    [XmlRoot(
        Namespace = "", IsNullable = false,
        ElementName = "Sms-request")]
    public class SmsRequest : IXmlSerializable
    {
        [XmlAttribute("login")]
        public string Login { get; set; }

        [XmlAttribute("password")]
        public string Password { get; set; }

        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// Follows the same scheme as SmsAuth.ReadXml, but decodes the password from Base64 as well
        /// as the login.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            var contentType = reader.MoveToContent();
            if (contentType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format(
                    "Invalid start node type '{0}', name '{1}'.",
                    contentType, reader.LocalName));

            var depth = reader.Depth;
            var encoding = System.Text.Encoding.GetEncoding(28592);

            this.Login = null;
            this.Password = null;

            for (var i = 0; i < reader.AttributeCount; ++i)
            {
                reader.MoveToAttribute(i);
                switch (reader.LocalName)
                {
                    case "login":
                        var loginBytes = Convert.FromBase64String(reader.Value);
                        this.Login = encoding.GetString(loginBytes);
                        break;

                        case "password":
                        var passwordBytes = Convert.FromBase64String(reader.Value);
                        this.Password = encoding.GetString(passwordBytes);
                        break;
                }
            }

            reader.MoveToElement();
            reader.Skip();
        }

        /// <summary>
        /// Only null is checked, so an empty string still produces an attribute with an empty
        /// value.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            var encoding = System.Text.Encoding.GetEncoding(28592);

            if (this.Login != null)
            {
                var loginBase = Convert.ToBase64String(encoding.GetBytes(Login), Base64FormattingOptions.None);
                writer.WriteAttributeString("login", loginBase);
            }

            if (this.Password != null)
            {
                var passwordBase = Convert.ToBase64String(encoding.GetBytes(Password), Base64FormattingOptions.None);
                writer.WriteAttributeString("password", passwordBase );
            }
        }

        #endregion
    }

    [Serializable]
    [XmlRoot(
        Namespace = "", IsNullable = false,
        ElementName = "Podpis")]
    public class Podpis
    {
        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [XmlRoot(
        Namespace = "", IsNullable = false,
        ElementName = "Prihlaseni")]
    public class Prihlaseni
    {
        [XmlAttribute("UnikatniInfo")]
        public string UnikatniInfo { get; set; }

        [XmlText]
        public string Content { get; set; }
    }

    /// <summary>
    /// Holds the payload that GetDataToSign serializes for signing. Prihlaseni starts as an empty
    /// instance and Soubory as an empty list, so a fresh Data still writes a Prihlaseni element.
    /// </summary>
    [Serializable]
    [XmlRoot(
        Namespace = "", IsNullable = false,
        ElementName = "Data")]
    public class Data
    {
        private volatile Prihlaseni _prihlaseni = new Prihlaseni();
        private volatile List<Soubor> _soubory = new List<Soubor>();

        public Data()
        {
        }

        /// <summary>
        /// Enum attributes are read and written by member text; a value that matches no member of
        /// TypDat or PortalZpRequestPurpose makes deserialization throw.
        /// </summary>
        [XmlAttribute("Typ")]
        public TypDat Typ { get; set; }

        [XmlAttribute("Ucel")]
        public PortalZpRequestPurpose Ucel { get; set; }

        [XmlAttribute("PZP_IdPodani")]
        public string PZP_IdPodani { get; set; }

        [XmlAttribute("PZP_Chyba")]
        public string PZP_Chyba { get; set; }

        [XmlElement("Prihlaseni")]
        public Prihlaseni Prihlaseni
        {
            get { return (_prihlaseni); }
            set { _prihlaseni = value; }
        }

        [XmlElement("Soubor")]
        public List<Soubor> Soubory { get { return (_soubory); } }
    }

    [Serializable]
    [XmlRoot(
        Namespace = "", IsNullable = false,
        ElementName = "Komunikace")]
    public class Komunikace : IXmlSerializable
    {
        /// <summary>
        /// The public setters keep at most one of Podpis, SmsRequest and SmsAuth set: setting one
        /// through Signature, SetSmsRequestParams or SetSmsAuthenticationTicket clears the other
        /// two. ReadXml stores whichever of these child elements it finds.
        /// </summary>
        private volatile Podpis _podpis;
        private volatile SmsRequest _smsRequest;
        private volatile SmsAuth _smsAuth;
        /// <summary>
        /// Never null after construction; ReadXml replaces it with a fresh instance before reading.
        /// </summary>
        private volatile Data _data = new Data();

        public Komunikace()
        {
        }

        /// <summary>
        /// When fillAttributes is true, the software and component attributes are copied from
        /// ApplicationSettings. N trims each value and maps null, empty or whitespace-only text to
        /// null, which WriteXml then leaves out.
        /// </summary>
        public Komunikace(bool fillAttributes)
        {
            string N(string s)
            {
                return (String.IsNullOrWhiteSpace(s) ? null : s.Trim());
            }

            if (fillAttributes)
            {
                this.Sw = N(ApplicationSettings.Instance.ProductName);
                this.SwVerze = N(ApplicationSettings.Instance.ProductVersion);
                this.SwVyrobce = N(ApplicationSettings.Instance.ProductCompany);
                this.SwHelpline = N(ApplicationSettings.Instance.ProductHelpline);

                this.Komponenta = N(ApplicationSettings.Instance.ComponentName);
                this.KomponentaVerze = N(ApplicationSettings.Instance.ComponentVersion);
            }
        }

        [XmlAttribute]
        public string Sw { get; set; }

        [XmlAttribute]
        public string SwVerze { get; set; }

        [XmlAttribute]
        public string SwVyrobce { get; set; }

        [XmlAttribute]
        public string SwHelpline { get; set; }

        [XmlAttribute]
        public string Komponenta { get; set; }

        [XmlAttribute]
        public string KomponentaVerze { get; set; }

        [XmlElement("Data")]
        public Data Data { get { return (_data); } private set { _data = value; } }

        /// <summary>
        /// These private properties are reached only from this class. Komunikace serializes itself
        /// through IXmlSerializable, so the XmlElement markers play no part in its output.
        /// </summary>
        [XmlElement("Podpis")]
        private Podpis Podpis { get { return (_podpis); } set { _podpis = value; } }

        [XmlElement("Sms-request")]
        private SmsRequest SmsRequest { get { return (_smsRequest); } set { _smsRequest = value; } }

        [XmlElement("Sms-auth")]
        private SmsAuth SmsAuth { get { return (_smsAuth); } set { _smsAuth = value; } }

        /// <summary>
        /// Prepares an envelope that asks for an SMS code. Clearing Signature also drops
        /// SignedData, and removing SmsAuth leaves Sms-request as the only block written after
        /// Data.
        /// </summary>
        public void SetSmsRequestParams(string login, string password)
        {
            if (string.IsNullOrEmpty(login))
                throw new ArgumentNullException("login");
            if (string.IsNullOrEmpty(password))
                throw new ArgumentNullException("password");

            this.Signature = null;
            this.SmsAuth = null;

            this.SmsRequest = new SmsRequest
            {
                Login = login,
                Password = password,
            };
        }

        /// <summary>
        /// Prepares the envelope that sends back a received SMS code; the signature and any SMS
        /// request are cleared first.
        /// </summary>
        public void SetSmsAuthenticationTicket(string login, string smsCode)
        {
            if (string.IsNullOrEmpty(login))
                throw new ArgumentNullException("login");
            if (string.IsNullOrEmpty(smsCode))
                throw new ArgumentNullException("smsCode");

            this.Signature = null;
            this.SmsRequest = null;

            this.SmsAuth = new SmsAuth
            {
                Login = login,
                SmsCode = smsCode,
            };
        }

        /// <summary>
        /// A non-empty value removes both SMS blocks, snapshots the current Data XML into
        /// SignedData, and then stores the text in Podpis, reusing an existing Podpis. While the
        /// envelope stays signed, later changes to Data are not written, because WriteXml emits
        /// SignedData; setting Signature again takes a new snapshot. Null or empty clears both
        /// Podpis and SignedData.
        /// </summary>
        [XmlIgnore]
        public string Signature
        {
            get { return (this.Podpis == null ? null : this.Podpis.Value); }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.Podpis = null;
                    this.SignedData = null;
                }
                else
                {
                    this.SmsRequest = null;
                    this.SmsAuth = null;
                    
                    this.SignedData = GetDataToSign();

                    if (this.Podpis == null)
                    {
                        this.Podpis = new Podpis
                        {
                            Value = value
                        };
                    }
                    else
                    {
                        this.Podpis.Value = value;
                    }
                }
            }
        }

        [XmlIgnore]
        public string SignedData { get; private set; }
        /// <summary>
        /// True only when a Podpis with non-empty text exists; SignedData itself is not checked.
        /// </summary>
        public bool IsSigned { get { return (!string.IsNullOrEmpty(this.Signature)); } }

        /// <summary>
        /// Serializes Data alone, without an XML declaration. This is the text the Signature setter
        /// stores and WriteXml later writes verbatim, so a signature made over this string covers
        /// what is sent.
        /// </summary>
        public string GetDataToSign()
        {
            var persistor = new XmlPersistor<Data>(this.Data)
            {
                OmitXmlDeclaration = true,
            };
            return (persistor.ToXml());
        }

        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// Every property is reset first, so a reused instance carries nothing over. Attributes may
        /// come in any order and unknown ones are ignored.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            var contentType = reader.MoveToContent();
            if (contentType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format(
                    "Invalid start node type '{0}', name '{1}'.",
                    contentType, reader.LocalName));

            // Captured before ReadStartElement, which consumes an empty element whole; an empty
            // Komunikace has no children and no end tag left to read.
            var isEmpty = reader.IsEmptyElement;
            var depth = reader.Depth;

            this.Sw = null;
            this.SwVerze = null;
            this.SwVyrobce = null;
            this.SwHelpline = null;
            this.Komponenta = null;
            this.KomponentaVerze = null;
            this.Data = new Data();
            this.Podpis = null;
            this.SmsRequest = null;
            this.SmsAuth = null;

            for (var i = 0; i < reader.AttributeCount; ++i)
            {
                reader.MoveToAttribute(i);
                switch (reader.LocalName)
                {
                    case "Sw":
                        this.Sw = reader.Value;
                        break;

                    case "SwVerze":
                        this.SwVerze = reader.Value;
                        break;

                    case "SwVyrobce":
                        this.SwVyrobce = reader.Value;
                        break;

                    case "SwHelpline":
                        this.SwHelpline = reader.Value;
                        break;

                    case "Komponenta":
                        this.Komponenta = reader.Value;
                        break;

                    case "KomponentaVerze":
                        this.KomponentaVerze = reader.Value;
                        break;
                }
            }

            // Keeps the exact outer XML of the Data element, so a signed envelope is written back
            // with the same Data text it was signed over.
            string rawDataXml = null;

            reader.MoveToElement();
            reader.ReadStartElement();

            if (!isEmpty)
            {
                // After ReadStartElement the reader is on the first child, one level deeper than
                // the start depth. If a handler leaves the reader on another element, that element
                // is handled without calling Read; Read runs only for other node types. The loop
                // ends at the closing tag at the start depth, or when the input runs out.
                while ((reader.Depth > depth)
                    && ((reader.NodeType == XmlNodeType.Element) || reader.Read()))
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.LocalName)
                        {
                            case "Data":
                                // Data is parsed from the captured string rather than straight
                                // from the reader, so one read gives both the object and the
                                // signed text.
                                rawDataXml = reader.ReadOuterXml();
                                var dataPersistor = new XmlPersistor<Data>(this.Data);
                                dataPersistor.FromXml(rawDataXml);
                                break;

                            case "Podpis":
                                var podpis = new Podpis();
                                var podpisPersistor = new XmlPersistor<Podpis>(podpis);
                                podpisPersistor.LoadFromReader(reader);
                                this.Podpis = podpis;
                                break;

                            case "Sms-request":
                                var request = new SmsRequest();
                                var requestPersistor = new XmlPersistor<SmsRequest>(request);
                                requestPersistor.LoadFromReader(reader);
                                this.SmsRequest = request;
                                break;

                            case "Sms-auth":
                                var authentication = new SmsAuth();
                                var authenticationPersistor = new XmlPersistor<SmsAuth>(authentication);
                                authenticationPersistor.LoadFromReader(reader);
                                this.SmsAuth = authentication;
                                break;

                            // Unknown child elements are skipped along with their content.
                            default:
                                reader.Skip();
                                break;
                        }
                    }
                }

                // Moves past trailing whitespace or comments to the closing Komunikace tag before
                // consuming it.
                contentType = reader.MoveToContent();
                if (contentType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
            }

            // An unsigned envelope leaves SignedData null, so WriteXml serializes Data afresh.
            if (this.IsSigned)
            {
                this.SignedData = rawDataXml;
            }
        }

        /// <summary>
        /// Writes only the non-empty attributes, then the Data element, then Podpis, Sms-request
        /// and Sms-auth, in that order. Data is the stored signed text when signed, and a fresh
        /// serialization otherwise.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (!string.IsNullOrEmpty(this.Sw))
            {
                writer.WriteAttributeString("Sw", this.Sw);
            }

            if (!string.IsNullOrEmpty(this.SwVerze))
            {
                writer.WriteAttributeString("SwVerze", this.SwVerze);
            }

            if (!string.IsNullOrEmpty(this.SwVyrobce))
            {
                writer.WriteAttributeString("SwVyrobce", this.SwVyrobce);
            }

            if (!string.IsNullOrEmpty(this.SwHelpline))
            {
                writer.WriteAttributeString("SwHelpline", this.SwHelpline);
            }

            if (!string.IsNullOrEmpty(this.Komponenta))
            {
                writer.WriteAttributeString("Komponenta", this.Komponenta);
            }

            if (!string.IsNullOrEmpty(this.KomponentaVerze))
            {
                writer.WriteAttributeString("KomponentaVerze", this.KomponentaVerze);
            }

            // The writer adds no formatting to WriteRaw output, so the writer's newline
            // characters, when it has settings, are written by hand around the raw Data text.
            var whitespaces = (writer.Settings == null ? null : writer.Settings.NewLineChars);

            // Check if there's signed XML.
            if (this.IsSigned)
            {
                if (!string.IsNullOrEmpty(whitespaces))
                    writer.WriteWhitespace(whitespaces);
                // SignedData goes out unescaped and unchanged, so the Data text matches the string
                // that was signed.
                writer.WriteRaw(this.SignedData);
                if (!string.IsNullOrEmpty(whitespaces))
                    writer.WriteWhitespace(whitespaces);
            }
            else if (this.Data != null)
            {
                // There was not signature.
                var dataPersistor = new XmlPersistor<Data>(this.Data)
                {
                    OmitXmlDeclaration = true,
                };
                dataPersistor.SaveToWriter(writer);
            }

            if (this.Podpis != null)
            {
                var podpisPersistor = new XmlPersistor<Podpis>(this.Podpis)
                {
                    OmitXmlDeclaration = true,
                };
                podpisPersistor.SaveToWriter(writer);

                // Adds a newline after the signature only in the signed case, matching the
                // newlines placed around the raw Data.
                if (this.IsSigned && !string.IsNullOrEmpty(whitespaces))
                    writer.WriteWhitespace(whitespaces);
            }

            // The public setters leave at most one of the SMS blocks set; after ReadXml both can
            // be present, and both are then written.
            if (this.SmsRequest != null)
            {
                var requestPersistor = new XmlPersistor<SmsRequest>(this.SmsRequest)
                {
                    OmitXmlDeclaration = true,
                };
                requestPersistor.SaveToWriter(writer);
            }

            if (this.SmsAuth != null)
            {
                var authenticationPersistor = new XmlPersistor<SmsAuth>(this.SmsAuth)
                {
                    OmitXmlDeclaration = true,
                };
                authenticationPersistor.SaveToWriter(writer);
            }
        }

        #endregion
    }
    
    /// <summary>
    /// Describes one file inside Data: Jmeno and Format become attributes and RawContent becomes
    /// the element text. Typ is XmlIgnore, so it is neither written nor read.
    /// </summary>
    [Serializable]
    [XmlRoot(
        Namespace = "", IsNullable = false,
        ElementName = "Soubor")]
    public class Soubor
    {
        public Soubor()
        {
        }

        [XmlIgnore]
        public FileType Typ { get; set; }

        [XmlAttribute("Jmeno")]
        public string Jmeno { get; set; }

        [XmlAttribute("Format")]
        public FileFormat Format { get; set; }

        [XmlText]
        public string RawContent { get; set; }
    }
}
