/*
 * Keeps a collection of per-code portal settings and converts it to and from XML held in files,
 * COM streams, .NET streams or strings. Each public load or save method checks its argument and
 * then hands the work to a new XmlPersistor wrapped around this instance. ReadXml empties the
 * collection and rebuilds it from the "Portal" child elements, dropping entries that load empty.
 * WriteXml first removes empty entries and then writes each remaining entry with that entry's own
 * persistor.
 */
using VALVIVEX.Tools;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ECommunication.VZP
{
    [XmlRoot("PortalVZP", Namespace = "", IsNullable = false)]
    public class PortalVzpSettings : IPortalVzpSettings, IXmlSerializable
    {
        #region  	declarations

        /// <summary>
        /// All members read and change this one collection. It is never replaced, so Clear and
        /// ReadXml empty it in place.
        /// </summary>
        PortalVzpSpecificSettingsCollection _specSettings = new PortalVzpSpecificSettingsCollection();

        #endregion

        #region 	construction

        /// <summary>
        /// Only code in this assembly can construct instances.
        /// </summary>
        internal PortalVzpSettings()
        { }

        #endregion

        #region		no interface members

        internal bool IsEmpty
        {
            get { return _specSettings.IsEmpty; }
        }

        internal void Clear()
        {
            _specSettings.Clear();
        }

        public PortalVzpSpecificSettingsCollection SpecificSettings
        {
            get { return _specSettings; }
        }

        IPortalVzpSpecificSettingsCollection IPortalVzpSettings.SpecificSettings
        {
            get { return SpecificSettings; }
        }

        public PortalVzpSpecificSettings GetOrCreateSpecificPortalSettings(string hicCode)
        {
            // The code is trimmed before both lookup and creation, so " 111 " and "111" reach the
            // same entry. A whitespace-only code throws ArgumentNullException, the same as null.
            if (hicCode == null || (hicCode = hicCode.Trim()) == String.Empty)
                throw new ArgumentNullException("hicCode");

            PortalVzpSpecificSettings spec = _specSettings.Find(hicCode);
            // When Find returns null, the new entry is added, so later calls with the same code
            // return this same object.
            if (spec == null)
            {
                spec = new PortalVzpSpecificSettings(hicCode);
                _specSettings.Add(spec);
            }

            return spec;
        }

        IPortalVzpSpecificSettings IPortalVzpSettings.GetOrCreateSpecificPortalSettings(string hicCode)
        {
            return GetOrCreateSpecificPortalSettings(hicCode);
        }

        public IXmlPersist GetPersistor()
        {
            // A fresh persistor is made on every call, so the OmitXmlDeclaration setting in ToXml
            // does not carry over to other calls.
            return new XmlPersistor<PortalVzpSettings>(this);
        }
        public void SaveToFile(string filePath)
        {
            if (filePath == null || (filePath = filePath.Trim()) == String.Empty)
                throw new ArgumentNullException("filePath");

            // The file and COM stream paths pass a UTF-8 code page number, while the .NET stream
            // paths pass the Encoding object itself.
            GetPersistor().SaveToFile(filePath, Encoding.UTF8.CodePage);
        }
        public void SaveToComStream(IStream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            GetPersistor().SaveToComStream(stream, Encoding.UTF8.CodePage);
        }
        public void SaveToStream(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            GetPersistor().SaveToStream(stream, Encoding.UTF8);
        }
        public string ToXml()
        {
            IXmlPersist persist = GetPersistor();
            persist.OmitXmlDeclaration = true;
            return persist.ToXml();

        }
        public void LoadFromFile(string filePath)
        {
            if (filePath == null || (filePath = filePath.Trim()) == String.Empty)
                throw new ArgumentNullException("filePath");

            GetPersistor().LoadFromFile(filePath, Encoding.UTF8);
        }
        public void LoadFromComStream(IStream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            GetPersistor().LoadFromComStream(stream, Encoding.UTF8.CodePage);
        }
        public void LoadFromStream(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            GetPersistor().LoadFromStream(stream, Encoding.UTF8);
        }
        public void FromXml(string xml)
        {
            // Whitespace-only XML is rejected like null, before any parsing is attempted.
            if (xml == null || (xml = xml.Trim()) == String.Empty)
                throw new ArgumentNullException("xml");

            GetPersistor().FromXml(xml);

        }

        #endregion

        #region		interface IXmlSerializable

        XmlSchema IXmlSerializable.GetSchema()
        {
            return (null);
        }
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // MoveToContent skips the declaration, comments and whitespace so that the root
            // element can be checked.
            XmlNodeType nodeType = reader.MoveToContent();

            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(
                    String.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));

            // Both values are read before ReadStartElement moves off the start tag. An empty root
            // such as <PortalVZP/> has no children and no end tag, so the loop and ReadEndElement
            // must not run.
            bool isEmpty = reader.IsEmptyElement;
            int depth = reader.Depth;

            // Clear all members
            Clear();

            reader.ReadStartElement(); // Read cursor now points on first child node if available.

            if (!isEmpty) // Only process if there are child elements
            {
                // Read all child elements.
                while (reader.Depth > depth && (
                    reader.NodeType == XmlNodeType.Element ||
                    reader.Read()))
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.LocalName == "Portal")
                        {
                            // Create representation that should recieve the xml node members.

                            PortalVzpSpecificSettings spec = new PortalVzpSpecificSettings();
                            XmlPersistor<PortalVzpSpecificSettings> persist = new XmlPersistor<PortalVzpSpecificSettings>(spec);
                            persist.LoadFromReader(reader);

                            // Empty entries are discarded, which matches WriteXml, where they are
                            // removed before writing.
                            if (!spec.IsEmpty)
                                _specSettings.Add(spec);
                        }
                        else
                            reader.Skip();
                    }
                }

                nodeType = reader.MoveToContent();
                // The end tag is consumed only when the reader has reached it.
                if (nodeType == XmlNodeType.EndElement)
                    reader.ReadEndElement();	// Current position is the end tag, so it is ok to read over this tag.
            }
        }
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            // Saving changes the in-memory collection by removing empty entries.
            _specSettings.ClearEmptyNodes();

            // With nothing left, nothing is written.
            if (!_specSettings.IsEmpty)
            {
                foreach (PortalVzpSpecificSettings spec in _specSettings)
                {
                    spec.GetPersistor().SaveToWriter(writer);
                }
            }
        }

        #endregion
    }


}
