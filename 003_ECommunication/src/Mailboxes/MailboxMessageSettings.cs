/*
 * Holds the mailbox-message view settings as four simple values plus a grid settings object, and
 * serializes the values as attributes of one XML element. Every value starts from the application
 * defaults. The constructor and ReadXml reset to them, ReadXml then overrides only the attributes
 * that are present and not blank, and WriteXml emits only the values that differ. A setting equal
 * to its default therefore leaves no attribute. IsEmpty is true exactly when WriteXml would write
 * nothing.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ECommunication.BookOfSubmissions;

namespace ECommunication.Mailboxes
{
    /// <summary>
    /// Nastaveni zprav schranek, element "MailboxMessage"; zapisuji se jen hodnoty odlisne od
    /// vychozich (Defaults.xml).
    /// </summary>
    [XmlRoot("MailboxMessage", Namespace = "", IsNullable = false)]
    public class MailboxMessageSettings : IMailboxMessageSettings, IXmlSerializable
    {
        /// <summary>
        /// Readonly, so the same grid settings instance is returned for the object's whole lifetime
        /// and callers change it in place.
        /// </summary>
        private readonly GridSettings _gridSettings = new GridSettings();
        private bool _usePagedGrid;
        private bool _markViewedItemAsRead;
        private int _markViewedItemAsReadTimeout;
        private bool _markViewedItemAsReadWhenSelectionChanges;

        public MailboxMessageSettings()
        {
            // Seeds the fields from the defaults. Otherwise they would start as false and 0, and
            // WriteXml would write every value that differs from those defaults.
            Clear();
        }

        /// <summary>
        /// Read again on every use rather than cached, so comparisons use whatever defaults
        /// ApplicationSettings.Instance holds at that moment. That instance and its Defaults must
        /// therefore be available before this type is constructed.
        /// </summary>
        private static Configuration.MailboxMessagesDefaults Defaults
        {
            get { return ApplicationSettings.Instance.Defaults.Common.MailboxMessages; }
        }

        public IGridSettings GridSettings
        {
            get { return _gridSettings; }
        }

        public bool UsePagedGrid
        {
            get { return _usePagedGrid; }
            set { _usePagedGrid = value; }
        }

        public bool MarkViewedItemAsRead
        {
            get { return _markViewedItemAsRead; }
            set { _markViewedItemAsRead = value; }
        }

        /// <summary>
        /// Za kolik sekund se zobrazena zprava oznaci jako prectena.
        /// </summary>
        public int MarkViewedItemAsReadTimeout
        {
            get { return _markViewedItemAsReadTimeout; }
            set { _markViewedItemAsReadTimeout = value; }
        }

        public bool MarkViewedItemAsReadWhenSelectionChanges
        {
            get { return _markViewedItemAsReadWhenSelectionChanges; }
            set { _markViewedItemAsReadWhenSelectionChanges = value; }
        }

        internal bool IsEmpty
        {
            get
            {
                Configuration.MailboxMessagesDefaults d = Defaults;
                // Compares all four values against the current defaults. E.g. changing only the
                // timeout from its default makes this false, and WriteXml then writes that single
                // attribute.
                return _usePagedGrid == d.UsePagedGrid && _markViewedItemAsRead == d.MarkViewedItemAsRead
                    && _markViewedItemAsReadTimeout == d.MarkViewedItemAsReadTimeout
                    && _markViewedItemAsReadWhenSelectionChanges == d.MarkViewedItemAsReadWhenSelectionChanges;
            }
        }

        internal void Clear()
        {
            Configuration.MailboxMessagesDefaults d = Defaults;
            _usePagedGrid = d.UsePagedGrid;
            _markViewedItemAsRead = d.MarkViewedItemAsRead;
            _markViewedItemAsReadTimeout = d.MarkViewedItemAsReadTimeout;
            _markViewedItemAsReadWhenSelectionChanges = d.MarkViewedItemAsReadWhenSelectionChanges;
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            // IXmlSerializable permits a null schema, and no schema is supplied.
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            // MoveToContent skips the declaration, whitespace and comments. Anything other than an
            // element start, such as end of input, is rejected.
            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
            // Reset first, so an attribute missing from stored XML means its default, mirroring
            // WriteXml, which leaves defaults out.
            Clear();
            string v;
            // Blank attributes count as missing. Other text is trimmed and must be an xs:boolean
            // literal (true, false, 1 or 0), or XmlConvert throws FormatException.
            if (!string.IsNullOrWhiteSpace(v = reader.GetAttribute("UsePagedGrid")))
                _usePagedGrid = XmlConvert.ToBoolean(v.Trim());
            if (!string.IsNullOrWhiteSpace(v = reader.GetAttribute("MarkViewedItemAsRead")))
                _markViewedItemAsRead = XmlConvert.ToBoolean(v.Trim());
            // XmlConvert.ToInt32 ignores the current culture; non-integer or out-of-range text
            // throws.
            if (!string.IsNullOrWhiteSpace(v = reader.GetAttribute("MarkViewedItemAsReadTimeout")))
                _markViewedItemAsReadTimeout = XmlConvert.ToInt32(v.Trim());
            if (!string.IsNullOrWhiteSpace(v = reader.GetAttribute("MarkViewedItemAsReadWhenSelectionChanges")))
                _markViewedItemAsReadWhenSelectionChanges = XmlConvert.ToBoolean(v.Trim());
            // Skip consumes the element and any child content, leaving the reader past it as
            // XmlSerializer requires after ReadXml.
            reader.Skip();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            // The enclosing MailboxMessage element is written by the serializer, so this method
            // writes only attributes.
            Configuration.MailboxMessagesDefaults d = Defaults;
            if (_usePagedGrid != d.UsePagedGrid)
                writer.WriteAttributeString("UsePagedGrid", XmlConvert.ToString(_usePagedGrid));
            if (_markViewedItemAsRead != d.MarkViewedItemAsRead)
                writer.WriteAttributeString("MarkViewedItemAsRead", XmlConvert.ToString(_markViewedItemAsRead));
            if (_markViewedItemAsReadTimeout != d.MarkViewedItemAsReadTimeout)
                writer.WriteAttributeString("MarkViewedItemAsReadTimeout", XmlConvert.ToString(_markViewedItemAsReadTimeout));
            if (_markViewedItemAsReadWhenSelectionChanges != d.MarkViewedItemAsReadWhenSelectionChanges)
                writer.WriteAttributeString("MarkViewedItemAsReadWhenSelectionChanges", XmlConvert.ToString(_markViewedItemAsReadWhenSelectionChanges));
        }
    }
}
