/*
 * Holds the settings tied to one code: the code itself and a BatchExportSettings created on first
 * access, serialized as a hic element that carries the code in its Code attribute. CommonSettings
 * creates instances in two ways. It passes a code through GetOrCreateSpecificSettings, or it
 * creates a bare instance for reading, where ReadXml fills the code from the attribute. Only the
 * batch export section counts toward emptiness, so an entry holding just a code is treated as
 * empty.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Principal;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using VALVIVEX.Tools.XML;
using VALVIVEX.Tools.Helpers;

using ECommunication.BatchExport;

namespace ECommunication {
    [XmlRoot("hic", Namespace = "", IsNullable = false)]
    public class SpecificSettings : ISpecificSettings, IXmlSerializable {

        private string _hicCode;
        private BatchExportSettings _batchExportSettings;

        /// <summary>
        /// Leaves the code null; ReadXml sets it later from the Code attribute.
        /// </summary>
        internal SpecificSettings()
            : base() {
        }

        /// <summary>
        /// The code is trimmed; a null, empty or whitespace-only code throws ArgumentNullException.
        /// </summary>
        internal SpecificSettings(string hicCode): this() {
            if (hicCode == null || (hicCode = hicCode.Trim()) == string.Empty)
                throw new ArgumentNullException("hicCode");
            _hicCode = hicCode;
        }

        public string HicCode {
            get {
                return _hicCode;
            }
        }

        public IXmlPersist GetPersistor() {
            return new XmlPersistor<SpecificSettings>(this);
        }


        public BatchExportSettings BatchExportSettings {
            get {
                if (_batchExportSettings == null) {
                    _batchExportSettings = new BatchExportSettings();
                }
                return _batchExportSettings;
            }
        }

        IBatchExportSettings ISpecificSettings.BatchExportSettings {
            get {
                return BatchExportSettings;
            }
        }

        /// <summary>
        /// Ignores the code and looks only at the batch export section.
        /// </summary>
        internal bool IsEmpty {
            get {
                return (BatchExportSettings == null || BatchExportSettings.IsEmpty);
            }
        }

        /// <summary>
        /// Drops an empty BatchExportSettings; the next read of the property creates a new, empty
        /// one.
        /// </summary>
        internal void ClearEmptyNodes() {
            if (BatchExportSettings != null && BatchExportSettings.IsEmpty) {
                _batchExportSettings = null;
            }
        }

        System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader) {
            if (reader == null) {
                throw new System.ArgumentNullException("reader");
            }

            XmlNodeType nt = reader.MoveToContent();
            if (nt != XmlNodeType.Element) {
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nt, reader.LocalName));
            }

            // Remember Empty node
            bool isEmptyElement = reader.IsEmptyElement;

            int depth = reader.Depth;

            // load code
            _hicCode = null;
            // Both fields are reset before reading. A missing Code attribute leaves HicCode null,
            // and a missing or empty BatchExportSettings element leaves the section to be
            // recreated empty on access.
            _batchExportSettings = null;
            // Scans the attributes for Code; any other attribute is ignored.
            for (int i = 0; i < reader.AttributeCount; i++) {
                reader.MoveToAttribute(i);
                if (reader.LocalName == "Code") {
                    _hicCode = reader.Value;
                }
            }
            // Attribute scanning leaves the reader on an attribute node, and ReadStartElement
            // needs it back on the element.
            reader.MoveToElement(); //Moves the reader back to the element node.


            // Move past container
            reader.ReadStartElement();

            // Not empty?
            if (!isEmptyElement) {
                // Same traversal as in CommonSettings.ReadXml: an element left by the previous
                // load or Skip is processed without Read, other nodes are stepped past, and the
                // loop stops on leaving the container.
                while (reader.Depth > depth &&
                      (reader.NodeType == System.Xml.XmlNodeType.Element || reader.Read())) {
                    
                    if (reader.NodeType == System.Xml.XmlNodeType.Element) {
                        if (reader.LocalName == "BatchExportSettings") {
                            BatchExportSettings settings = new BatchExportSettings();
                            XmlPersistor<BatchExportSettings> persistor = new XmlPersistor<BatchExportSettings>(settings);
                            persistor.LoadFromReader(reader);

                            // An empty section is discarded, keeping the field null.
                            if (!settings.IsEmpty) {
                                _batchExportSettings = settings;
                            }
                        }
                        else {
                            // Any child element other than BatchExportSettings is skipped with its
                            // content.
                            reader.Skip();
                        }
                    }
                }

                // move past container               
                nt = reader.MoveToContent();
                if (nt == System.Xml.XmlNodeType.EndElement) {
                    reader.ReadEndElement();
                }
            }
        }

        void IXmlSerializable.WriteXml(XmlWriter writer) {
            if (writer == null) {
                throw new System.ArgumentNullException("writer");
            }

            // Written before any child element, since XmlWriter needs attributes to come before
            // the element's content.
            writer.WriteAttributeString("Code", HicCode);

            if (!BatchExportSettings.IsEmpty) {
                XmlPersistor<BatchExportSettings> persistor = new XmlPersistor<BatchExportSettings>(BatchExportSettings);
                persistor.SaveToWriter(writer);
            }
        }
    }
}
