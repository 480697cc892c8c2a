/*
 * Hand-written IXmlSerializable implementations turn start-up settings and request objects to and
 * from XML elements that have no namespace. Every ReadXml follows one pattern: it requires the
 * reader on a start element, resets all properties, consumes the start tag, walks the children by
 * local name, skips unknown ones and consumes the end tag, which leaves the reader just past the
 * element. Every WriteXml writes only child elements and leaves the enclosing element to its
 * caller. Null, empty or unset values are left out, except vstupType's keDni. InitData nests the
 * two descriptors and vstupType nests aisDataType. In each case the parent wraps the child's
 * WriteXml in an element of its own and lets the child's ReadXml consume that element.
 */
namespace ECommunication.EKontrol
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using VALVIVEX.Tools.Helpers;

    #region EKontrol Init

    /// <summary>
    /// Start-up settings carried as XML: strings, nullable numbers and flags, and two nested
    /// descriptors. After ReadXml, a null nullable property means its element was absent, which
    /// lets callers tell "not given" apart from false or zero.
    /// </summary>
    [Serializable]
    [XmlRoot("InitData", Namespace = "", IsNullable = false)]
    public class InitData : IXmlSerializable
    {
        /// <summary>
        /// The element names that count are the literal strings in ReadXml and WriteXml. For a type
        /// implementing IXmlSerializable, XmlSerializer calls those methods instead of using these
        /// attributes, so renaming an element needs both methods changed.
        /// </summary>
        [XmlElement()]
        public string Employee { get; set;}

        [XmlElement()]
        public string User { get; set;}

        [XmlElement()]
        public string UserEmail { get; set;}

        [XmlElement()]
        public string UserHcpCode { get; set;}

        [XmlElement()]
        public string UserLicenceSerialNumber { get; set;}

        [XmlElement()]
        public string ProductName { get; set;}

        [XmlElement()]
        public string ProductVersion { get; set;}

        [XmlElement()]
        public string DefaultHelpUrl { get; set;}

        [XmlElement()]
        public int? FormScalingFactor { get; set;}

        [XmlElement()]
        public bool? UseCompatibleTextRendering { get; set;}

        [XmlElement()]
        public bool? EnableVisualStyles { get; set;}

        [XmlElement()]
        public bool? IsLiteEdition { get; set; }

        [XmlElement()]
        public TrialVersionDescriptor TrialVersion { get; set; }

        [XmlElement()]
        public ValvivexServerDescriptor ValvivexServer { get; set; }

        [XmlElement()]
        public string DifferenceComparisonHelpUrl { get; set; }

        /// <summary>
        /// Serialises this instance through XmlPersistor with its OmitXmlDeclaration option set to
        /// true.
        /// </summary>
        public string ToXml()
        {
            return new XmlPersistor<InitData>(this) { OmitXmlDeclaration = true }.ToXml();
        }

        /// <summary>
        /// Loads into this existing instance rather than a new one. Null or empty text throws
        /// ArgumentNullException, whereas the static FromXml returns null for the same input.
        /// </summary>
        public void FillFromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                throw new ArgumentNullException("xml");

            new XmlPersistor<InitData>(this).FromXml(xml);
        }

        /// <summary>
        /// Null or empty input yields null instead of an exception. Otherwise a fresh instance is
        /// filled, so any parse failure from FillFromXml reaches the caller.
        /// </summary>
        public static InitData FromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;

            InitData data = new InitData();
            data.FillFromXml(xml);
            return data;
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Explicit interface implementation, so this method is reachable only through
        /// IXmlSerializable, unlike the public ReadXml of the two descriptors.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // MoveToContent skips whitespace, comments and processing instructions. Anything other
            // than a start element here, such as an end tag or the end of input, is rejected with
            // InvalidDataException.
            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));

            // Both values must be captured before ReadStartElement moves the reader. isEmpty
            // decides whether there are any children, and depth marks this element's level so the
            // loop below stops at its end tag.
            bool isEmpty = reader.IsEmptyElement;
            int depth = reader.Depth;

            // Every property is reset first, so elements missing from the XML come back null
            // instead of keeping values from an earlier fill of the same instance.
            Employee = null;
            User = null;
            UserEmail = null;
            UserHcpCode = null;
            UserLicenceSerialNumber = null;
            ProductName = null;
            ProductVersion = null;
            DefaultHelpUrl = null;
            FormScalingFactor = null;
            UseCompatibleTextRendering = null;
            EnableVisualStyles = null;
            IsLiteEdition = null;
            TrialVersion = null;
            ValvivexServer = null;
            DifferenceComparisonHelpUrl = null;

            // For an empty element such as <InitData/>, ReadStartElement consumes the whole
            // element, so returning here avoids reading an end tag that belongs to the parent.
            reader.ReadStartElement();
            if (isEmpty)
                return;

            // An element already under the reader is handled without advancing, because the
            // previous ReadElementContentAs* or Skip call has left the reader on the next node.
            // Any other node is stepped over with Read. The loop ends when the depth drops back to
            // this element's level, which is at its end tag, or when Read returns false at the end
            // of input.
            while (reader.Depth > depth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
            {
                // Text, whitespace and comments between children are ignored; the loop condition
                // has already moved past them.
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                // Children are matched case-sensitively by local name only, so a namespace prefix
                // is ignored. If an element repeats, the later value overwrites the earlier one.
                switch (reader.LocalName)
                {
                    case "Employee":
                        Employee = reader.ReadElementContentAsString();
                        break;
                    case "User":
                        User = reader.ReadElementContentAsString();
                        break;
                    case "UserEmail":
                        UserEmail = reader.ReadElementContentAsString();
                        break;
                    case "UserHcpCode":
                        UserHcpCode = reader.ReadElementContentAsString();
                        break;
                    case "UserLicenceSerialNumber":
                        UserLicenceSerialNumber = reader.ReadElementContentAsString();
                        break;
                    case "ProductName":
                        ProductName = reader.ReadElementContentAsString();
                        break;
                    case "ProductVersion":
                        ProductVersion = reader.ReadElementContentAsString();
                        break;
                    case "DefaultHelpUrl":
                        DefaultHelpUrl = reader.ReadElementContentAsString();
                        break;
                    // ReadElementContentAsInt throws when the content is not a valid xs:int, for
                    // example "1.5" or "abc", and the whole read then fails.
                    case "FormScalingFactor":
                        FormScalingFactor = reader.ReadElementContentAsInt();
                        break;
                    // Booleans follow xs:boolean, so "true", "false", "1" and "0" are all
                    // accepted.
                    case "UseCompatibleTextRendering":
                        UseCompatibleTextRendering = reader.ReadElementContentAsBoolean();
                        break;
                    case "EnableVisualStyles":
                        EnableVisualStyles = reader.ReadElementContentAsBoolean();
                        break;
                    case "IsLiteEdition":
                        IsLiteEdition = reader.ReadElementContentAsBoolean();
                        break;
                    // The descriptor's ReadXml consumes the whole <TrialVersion> element, start
                    // and end tag, and leaves the reader on the following node, ready for the
                    // loop. The property is assigned only after that read succeeds.
                    case "TrialVersion":
                        {
                            TrialVersionDescriptor trialVersion = new TrialVersionDescriptor();
                            trialVersion.ReadXml(reader);
                            TrialVersion = trialVersion;
                        }
                        break;
                    // Handled like TrialVersion: a new descriptor is built and assigned only once
                    // its ReadXml has returned.
                    case "ValvivexServer":
                        {
                            ValvivexServerDescriptor server = new ValvivexServerDescriptor();
                            server.ReadXml(reader);
                            ValvivexServer = server;
                        }
                        break;
                    case "DifferenceComparisonHelpUrl":
                        DifferenceComparisonHelpUrl = reader.ReadElementContentAsString();
                        break;
                    // Unknown children are skipped together with their whole subtree, so XML that
                    // carries extra elements still loads.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Consumes this element's end tag so the caller continues after it. If the loop
            // stopped at the end of input, MoveToContent returns None and nothing is read.
            if (reader.MoveToContent() == XmlNodeType.EndElement)
                reader.ReadEndElement();
        }

        /// <summary>
        /// Writes only the children; the &lt;InitData&gt; element itself comes from the caller.
        /// Elements are written in a fixed order, although ReadXml accepts them in any order.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            // Null and empty strings are both left out, so a property set to "" reads back as
            // null.
            if (!string.IsNullOrEmpty(Employee))
                writer.WriteElementString("Employee", Employee);
            if (!string.IsNullOrEmpty(User))
                writer.WriteElementString("User", User);
            if (!string.IsNullOrEmpty(UserEmail))
                writer.WriteElementString("UserEmail", UserEmail);
            if (!string.IsNullOrEmpty(UserHcpCode))
                writer.WriteElementString("UserHcpCode", UserHcpCode);
            if (!string.IsNullOrEmpty(UserLicenceSerialNumber))
                writer.WriteElementString("UserLicenceSerialNumber", UserLicenceSerialNumber);
            if (!string.IsNullOrEmpty(ProductName))
                writer.WriteElementString("ProductName", ProductName);
            if (!string.IsNullOrEmpty(ProductVersion))
                writer.WriteElementString("ProductVersion", ProductVersion);
            if (!string.IsNullOrEmpty(DefaultHelpUrl))
                writer.WriteElementString("DefaultHelpUrl", DefaultHelpUrl);
            // Nullable values are written only when set, and XmlConvert keeps the text independent
            // of culture: true becomes "true" and 125 becomes "125".
            if (FormScalingFactor.HasValue)
                writer.WriteElementString("FormScalingFactor", XmlConvert.ToString(FormScalingFactor.Value));
            if (UseCompatibleTextRendering.HasValue)
                writer.WriteElementString("UseCompatibleTextRendering", XmlConvert.ToString(UseCompatibleTextRendering.Value));
            if (EnableVisualStyles.HasValue)
                writer.WriteElementString("EnableVisualStyles", XmlConvert.ToString(EnableVisualStyles.Value));
            if (IsLiteEdition.HasValue)
                writer.WriteElementString("IsLiteEdition", XmlConvert.ToString(IsLiteEdition.Value));

            // The wrapper element is written here because the descriptor's WriteXml writes only
            // its children. Its ReadXml, by contrast, consumes the wrapper itself, which keeps the
            // two sides matched.
            if (TrialVersion != null)
            {
                writer.WriteStartElement("TrialVersion");
                TrialVersion.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (ValvivexServer != null)
            {
                writer.WriteStartElement("ValvivexServer");
                ValvivexServer.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (!string.IsNullOrEmpty(DifferenceComparisonHelpUrl))
                writer.WriteElementString("DifferenceComparisonHelpUrl", DifferenceComparisonHelpUrl);
        }
    }

    /// <summary>
    /// Nested part of InitData. Its ReadXml and WriteXml are public, so InitData calls them
    /// directly without casting to IXmlSerializable.
    /// </summary>
    [Serializable]
    [XmlRoot("TrialVersion", Namespace = "", IsNullable = false)]
    public class TrialVersionDescriptor : IXmlSerializable
    {
        [XmlElement()]
        public DateTime? Expiration { get; set; }

        [XmlElement()]
        public string OrderUrl { get; set; }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));

            bool isEmpty = reader.IsEmptyElement;
            int depth = reader.Depth;

            // Reset as in InitData, so a missing element yields null.
            Expiration = null;
            OrderUrl = null;

            reader.ReadStartElement();
            if (isEmpty)
                return;

            while (reader.Depth > depth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                switch (reader.LocalName)
                {
                    case "Expiration":
                        // ReadElementContentAsDateTime accepts the date-only form that WriteXml
                        // produces as well as a full xs:dateTime.
                        Expiration = reader.ReadElementContentAsDateTime();
                        break;
                    case "OrderUrl":
                        OrderUrl = reader.ReadElementContentAsString();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            if (reader.MoveToContent() == XmlNodeType.EndElement)
                reader.ReadEndElement();
        }

        /// <summary>
        /// Writes only the children; InitData writes the &lt;TrialVersion&gt; wrapper around them.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (Expiration.HasValue)
                writer.WriteElementString("Expiration", XmlConvert.ToString(Expiration.Value, "yyyy-MM-dd"));
            if (!string.IsNullOrEmpty(OrderUrl))
                writer.WriteElementString("OrderUrl", OrderUrl);
        }
    }

    /// <summary>
    /// Three optional strings nested inside InitData. They are read and written with the same
    /// pattern as TrialVersionDescriptor, with no conversion or validation of any value.
    /// </summary>
    [Serializable]
    [XmlRoot("ValvivexServer", Namespace = "", IsNullable = false)]
    public class ValvivexServerDescriptor : IXmlSerializable
    {
        [XmlElement()]
        public string ServerName { get; set; }

        [XmlElement()]
        public string AisType { get; set; }

        [XmlElement()]
        public string AisUrl { get; set; }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));

            bool isEmpty = reader.IsEmptyElement;
            int depth = reader.Depth;

            // Reset so that a server element without some children leaves those properties null.
            ServerName = null;
            AisType = null;
            AisUrl = null;

            reader.ReadStartElement();
            if (isEmpty)
                return;

            while (reader.Depth > depth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                switch (reader.LocalName)
                {
                    case "ServerName":
                        ServerName = reader.ReadElementContentAsString();
                        break;
                    case "AisType":
                        AisType = reader.ReadElementContentAsString();
                        break;
                    case "AisUrl":
                        AisUrl = reader.ReadElementContentAsString();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            if (reader.MoveToContent() == XmlNodeType.EndElement)
                reader.ReadEndElement();
        }

        /// <summary>
        /// Empty strings are dropped like nulls, so ServerName = "" reads back as null.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (!string.IsNullOrEmpty(ServerName))
                writer.WriteElementString("ServerName", ServerName);
            if (!string.IsNullOrEmpty(AisType))
                writer.WriteElementString("AisType", AisType);
            if (!string.IsNullOrEmpty(AisUrl))
                writer.WriteElementString("AisUrl", AisUrl);
        }
    }
    #endregion
}

namespace ECommunication.EKontrol.XML
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using ECommunication.EKontrol.AIS;

    /// <summary>
    /// Input element &lt;vstup&gt;. Its reader validates icz, icp and keDni and keeps aisData only
    /// when it is not empty. Its writer always emits keDni.
    /// </summary>
    [XmlRoot("vstup", Namespace = "", IsNullable = false)]
    public class vstupType : IXmlSerializable
    {
        public string cpoj { get; set;}

        public string jmpoj { get; set;}

        public string icz { get; set;}

        public string icp { get; set;}

        public string odb { get; set;}

        public string kodyPece { get; set;}

        /// <summary>
        /// Non-nullable, so an absent keDni element leaves default(DateTime) after ReadXml.
        /// </summary>
        public DateTime keDni { get; set;}

        public aisDataType aisData { get; set; }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));

            bool isEmpty = reader.IsEmptyElement;
            int depth = reader.Depth;

            cpoj = null;
            jmpoj = null;
            icz = null;
            icp = null;
            odb = null;
            kodyPece = null;
            // keDni has no null state, so it resets to default(DateTime). Code using this object
            // cannot tell a missing keDni from that minimum value.
            keDni = default(DateTime);
            aisData = null;

            reader.ReadStartElement();
            if (isEmpty)
                return;

            while (reader.Depth > depth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                switch (reader.LocalName)
                {
                    case "cpoj":
                        cpoj = reader.ReadElementContentAsString();
                        break;
                    case "jmpoj":
                        jmpoj = reader.ReadElementContentAsString();
                        break;
                    // The text must parse as an xs:int in the range 0..99999999, so at most eight
                    // digits. "00012345" passes and is kept as written, leading zeros included.
                    // "-1" or "123456789" throw InvalidDataException, and non-numeric text throws
                    // from XmlConvert.ToInt32.
                    case "icz":
                        {
                            string text = reader.ReadElementContentAsString();
                            int number = XmlConvert.ToInt32(text);
                            if (number < 0 || number > 99999999)
                                throw new InvalidDataException(string.Format("The value '{0}' is not a valid date for element '{1}'.", text, reader.LocalName));
                            icz = text;
                        }
                        break;
                    // Same range check as icz. The stored value is the original text, not the
                    // parsed number.
                    case "icp":
                        {
                            string text = reader.ReadElementContentAsString();
                            int number = XmlConvert.ToInt32(text);
                            if (number < 0 || number > 99999999)
                                throw new InvalidDataException(string.Format("The value '{0}' is not a valid date for element '{1}'.", text, reader.LocalName));
                            icp = text;
                        }
                        break;
                    case "odb":
                        odb = reader.ReadElementContentAsString();
                        break;
                    case "kodyPece":
                        kodyPece = reader.ReadElementContentAsString();
                        break;
                    // The parsed value must be later than DateTime.FromOADate(0), the OLE
                    // Automation zero point. Earlier or equal values throw InvalidDataException.
                    case "keDni":
                        {
                            string text = reader.ReadElementContentAsString();
                            DateTime date = XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Unspecified);
                            if (date <= DateTime.FromOADate(0d))
                                throw new InvalidDataException(string.Format("The value '{0}' is not a valid date for element '{1}'.", text, reader.LocalName));
                            keDni = date;
                        }
                        break;
                    // The nested reader always consumes <aisData>, but the result is stored only
                    // when its IsEmpty is false. Otherwise aisData stays null from the reset
                    // above.
                    case "aisData":
                        {
                            aisDataType data = new aisDataType();
                            data.ReadXml(reader);
                            if (!data.IsEmpty)
                                aisData = data;
                        }
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            if (reader.MoveToContent() == XmlNodeType.EndElement)
                reader.ReadEndElement();
        }

        /// <summary>
        /// The output order is fixed: the six strings, then keDni, then aisData.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (!string.IsNullOrEmpty(cpoj))
                writer.WriteElementString("cpoj", cpoj);
            if (!string.IsNullOrEmpty(jmpoj))
                writer.WriteElementString("jmpoj", jmpoj);
            if (!string.IsNullOrEmpty(icz))
                writer.WriteElementString("icz", icz);
            if (!string.IsNullOrEmpty(icp))
                writer.WriteElementString("icp", icp);
            if (!string.IsNullOrEmpty(odb))
                writer.WriteElementString("odb", odb);
            if (!string.IsNullOrEmpty(kodyPece))
                writer.WriteElementString("kodyPece", kodyPece);

            // keDni is emitted unconditionally and as a date only (yyyy-MM-dd), so any time part
            // is dropped. An unset keDni is written as the date of DateTime.MinValue.
            writer.WriteElementString("keDni", XmlConvert.ToString(keDni, "yyyy-MM-dd"));

            // Same IsEmpty test as in ReadXml, so an empty aisData is never written even when one
            // is assigned.
            if (aisData != null && !aisData.IsEmpty)
            {
                writer.WriteStartElement("aisData");
                aisData.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Request selection in which each bool is true exactly when its element is present. Element
    /// content is never read, only presence, plus the duvod attribute on overeniposkytnutepece.
    /// </summary>
    [XmlRoot("pozadavek", Namespace = "", IsNullable = false)]
    public class pozadavekType : IXmlSerializable
    {
        public bool stavsmlouvy { get; set; }

        public bool prubehpojisteni { get; set; }

        public bool stavkapitace { get; set; }

        public bool stavregistrace { get; set; }

        public bool overeniposkytnutepece { get; set; }

        /// <summary>
        /// Meaningful only together with overeniposkytnutepece. It is written as an attribute of
        /// that element and left out when empty.
        /// </summary>
        public string overeniposkytnutepece_duvod { get; set; }

        public bool porovnani { get; set; }

        public bool porovnani_stavregistrace_icp { get; set; }

        public bool showResult { get; set; }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));

            bool isEmpty = reader.IsEmptyElement;
            int depth = reader.Depth;

            // All flags reset to false, so only the elements present in this read turn them on.
            stavsmlouvy = false;
            prubehpojisteni = false;
            stavkapitace = false;
            stavregistrace = false;
            overeniposkytnutepece = false;
            overeniposkytnutepece_duvod = null;
            porovnani = false;
            porovnani_stavregistrace_icp = false;
            showResult = false;

            reader.ReadStartElement();
            if (isEmpty)
                return;

            while (reader.Depth > depth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                switch (reader.LocalName)
                {
                    // Presence alone sets the flag, and Read then moves off the start tag. For an
                    // empty <stavsmlouvy/> the reader lands on the next sibling. For one with text
                    // content, the loop steps over the text and the child's end tag, because both
                    // lie deeper than this element.
                    case "stavsmlouvy":
                        stavsmlouvy = true;
                        reader.Read();
                        break;
                    case "prubehpojisteni":
                        prubehpojisteni = true;
                        reader.Read();
                        break;
                    case "stavkapitace":
                        stavkapitace = true;
                        reader.Read();
                        break;
                    case "stavregistrace":
                        stavregistrace = true;
                        reader.Read();
                        break;
                    // The attribute must be read before Read, while the reader is still on the
                    // start tag. A missing duvod yields null.
                    case "overeniposkytnutepece":
                        overeniposkytnutepece_duvod = reader.GetAttribute("duvod");
                        overeniposkytnutepece = true;
                        reader.Read();
                        break;
                    case "porovnani":
                        porovnani = true;
                        reader.Read();
                        break;
                    case "porovnani_stavregistrace_icp":
                        porovnani_stavregistrace_icp = true;
                        reader.Read();
                        break;
                    case "showResult":
                        showResult = true;
                        reader.Read();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            if (reader.MoveToContent() == XmlNodeType.EndElement)
                reader.ReadEndElement();
        }

        /// <summary>
        /// Each true flag becomes an empty element such as &lt;stavsmlouvy /&gt;, and false flags
        /// write nothing, matching the presence test in ReadXml.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            if (stavsmlouvy)
                writer.WriteElementString("stavsmlouvy", null);
            if (prubehpojisteni)
                writer.WriteElementString("prubehpojisteni", null);
            if (stavkapitace)
                writer.WriteElementString("stavkapitace", null);
            if (stavregistrace)
                writer.WriteElementString("stavregistrace", null);

            // Written with separate start and end calls rather than WriteElementString so the
            // optional duvod attribute can be added. WriteAttributeString must come before any
            // content of the element.
            if (overeniposkytnutepece)
            {
                writer.WriteStartElement("overeniposkytnutepece");
                if (!string.IsNullOrEmpty(overeniposkytnutepece_duvod))
                    writer.WriteAttributeString("duvod", overeniposkytnutepece_duvod);
                writer.WriteEndElement();
            }

            if (porovnani)
                writer.WriteElementString("porovnani", null);
            if (porovnani_stavregistrace_icp)
                writer.WriteElementString("porovnani_stavregistrace_icp", null);
            if (showResult)
                writer.WriteElementString("showResult", null);
        }
    }
}
