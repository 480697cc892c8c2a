/*
 * Serializes the book-of-submissions settings by hand: ReadXml resets to the default and then
 * applies the UsePagedGrid attribute if present. WriteXml writes the attribute only when the value
 * differs from the default. The default is read from ApplicationSettings on every use, so it
 * follows whatever Defaults.xml holds.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Nastaveni knihy podani, element "BookOfSubmissions" s atributem UsePagedGrid; zapisuje se
    /// jen hodnota odlisna od vychozi (Defaults.xml).
    /// </summary>
    [XmlRoot("BookOfSubmissions", Namespace = "", IsNullable = false)]
    public class BookOfSubmissionsSettings : IBookOfSubmissionsSettings, IXmlSerializable
    {
        /// <summary>
        /// Exposed through GridSettings but neither read nor written by the XML methods.
        /// </summary>
        private readonly GridSettings _gridSettings = new GridSettings();
        private bool _usePagedGrid;

        public BookOfSubmissionsSettings()
        {
            Clear();
        }

        private static bool DefaultUsePagedGrid
        {
            get { return ApplicationSettings.Instance.Defaults.Common.BookOfSubmissions.UsePagedGrid; }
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

        internal bool IsEmpty
        {
            get { return _usePagedGrid == DefaultUsePagedGrid; }
        }

        internal void Clear()
        {
            _usePagedGrid = DefaultUsePagedGrid;
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            // MoveToContent skips a declaration, comments and whitespace; any other non-element
            // start throws InvalidDataException.
            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
            // Resetting first makes a missing or blank attribute mean the default rather than a
            // previous value.
            Clear();
            string v = reader.GetAttribute("UsePagedGrid");
            if (!string.IsNullOrWhiteSpace(v))
                _usePagedGrid = XmlConvert.ToBoolean(v.Trim());
            // Skip consumes the whole element, children included, leaving the reader after it.
            reader.Skip();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            if (_usePagedGrid != DefaultUsePagedGrid)
                writer.WriteAttributeString("UsePagedGrid", XmlConvert.ToString(_usePagedGrid));
        }
    }
}
