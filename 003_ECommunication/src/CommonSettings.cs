/*
 * Holds the common configuration: three setting sections (book of submissions, mailbox messages,
 * batch export), each created on first access, plus a collection of SpecificSettings keyed by
 * code. It is stored as one XML element named Common. Every save, load, ToXml and FromXml call
 * builds a new XmlPersistor over this instance. ReadXml and WriteXml below define what goes inside
 * the element. Reading clears the current contents first and keeps only child sections that come
 * out non-empty. Writing emits only non-empty sections, in a fixed order, followed by one hic
 * element per specific setting.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Linq;
using VALVIVEX.Tools.XML;
using VALVIVEX.Tools.Helpers;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using ECommunication.BatchExport;
using ECommunication.BookOfSubmissions;
using ECommunication.Mailboxes;

namespace ECommunication {
    /// <summary>
    /// Supplies the Common element name used when this type is the XML root; WriteXml writes only
    /// the content inside that element.
    /// </summary>
    [XmlRoot("Common", Namespace = "", IsNullable = false)]
    public class CommonSettings : ICommonSettings, IXmlSerializable {

        /// <summary>
        /// Section fields start null and are created by their properties on first access, so code
        /// inside the class must null-check them before use, as Clear does.
        /// </summary>
        private BookOfSubmissionsSettings _bookOfSubmissionsSettings;
        private MailboxMessageSettings _mailboxMessageSettings;
        private BatchExportSettings _batchExportSettings;
        /// <summary>
        /// Created eagerly, so Clear and WriteXml use it without a null check.
        /// </summary>
        private SpecificSettingsCollection _specSettings = new SpecificSettingsCollection();

        internal CommonSettings()
            : base() {
        }

        /// <summary>
        /// Reads through the section properties, so checking emptiness creates any missing section
        /// objects as a side effect; true only when all three sections and the specific collection
        /// are empty.
        /// </summary>
        internal bool IsEmpty {
            get {
                return (BookOfSubmissionsSettings.IsEmpty && MailboxMessageSettings.IsEmpty && BatchExportSettings.IsEmpty &&
                        SpecificSettings.IsEmpty);
            }
        }

        /// <summary>
        /// Empties existing section objects in place instead of dropping them, so references handed
        /// out earlier stay attached to this instance; sections never created stay null.
        /// </summary>
        internal void Clear() {
            if (_bookOfSubmissionsSettings != null)
                _bookOfSubmissionsSettings.Clear();

           if (_mailboxMessageSettings != null) 
               _mailboxMessageSettings.Clear();

           if (_batchExportSettings != null) 
               _batchExportSettings.Clear();

           _specSettings.Clear();
        }

        public SpecificSettingsCollection SpecificSettings {
            get {
                return _specSettings;
            }
        }

        ISpecificSettingsCollection ICommonSettings.SpecificSettings {
            get {
                return SpecificSettings;
            }
        }

        /// <summary>
        /// The code is trimmed before both the check and the lookup, so " 111 " finds or creates
        /// the entry "111"; a null, empty or whitespace-only code throws ArgumentNullException. A
        /// newly created entry is added to the collection, so a later call with the same code
        /// returns it.
        /// </summary>
        public SpecificSettings GetOrCreateSpecificSettings(string hicCode) {
            if (hicCode == null || (hicCode = hicCode.Trim()) == string.Empty) {
                throw new ArgumentNullException("hicCode");
            }

            SpecificSettings ss = _specSettings.Find(hicCode);
            if (ss == null) {
                ss = new SpecificSettings(hicCode);
                _specSettings.Add(ss);
            }

            return ss;
        }

        ISpecificSettings ICommonSettings.GetOrCreateSpecificSettings(string hicCode) {
            return GetOrCreateSpecificSettings(hicCode);
        }

        public IXmlPersist GetPersistor() {
            return new XmlPersistor<CommonSettings>(this);
        }

        /// <summary>
        /// The path is trimmed before use; a null or blank path throws ArgumentNullException.
        /// </summary>
        public void SaveToFile(string filePath) {
            if (filePath == null || (filePath = filePath.Trim()) == string.Empty) {
                throw new ArgumentNullException("filePath");
            }

            // The file and COM stream overloads pass UTF-8 as a code page number, while the Stream
            // overloads pass the Encoding object itself.
            GetPersistor().SaveToFile(filePath, Encoding.UTF8.CodePage);
        }

        public void SaveToComStream(IStream stream) {
            if (stream == null) {
                throw new ArgumentNullException("stream");
            }

            GetPersistor().SaveToComStream(stream, Encoding.UTF8.CodePage);
        }

        public void SaveToStream(Stream stream) {
            if (stream == null) {
                throw new ArgumentNullException("stream");
            }

            GetPersistor().SaveToStream(stream, Encoding.UTF8);
        }

        /// <summary>
        /// Unlike the save methods, the returned string has no XML declaration.
        /// </summary>
        public string ToXml() {
            IXmlPersist persistor = GetPersistor();
            persistor.OmitXmlDeclaration = true;
            return persistor.ToXml();
        }

        /// <summary>
        /// Loading replaces the current contents, because ReadXml clears this instance before
        /// reading.
        /// </summary>
        public void LoadFromFile(string filePath) {
            if (filePath == null || (filePath = filePath.Trim()) == string.Empty) {
                throw new ArgumentNullException("filePath");
            }
            GetPersistor().LoadFromFile(filePath, Encoding.UTF8);
        }

        public void LoadFromComStream(IStream stream) {
            if (stream == null) {
                throw new ArgumentNullException("stream");
            }
            GetPersistor().LoadFromComStream(stream, Encoding.UTF8.CodePage);
        }

        public void LoadFromStream(Stream stream) {
            if (stream == null) {
                throw new ArgumentNullException("stream");
            }

            GetPersistor().LoadFromStream(stream, Encoding.UTF8);
        }

        /// <summary>
        /// Surrounding whitespace is trimmed before parsing; a null or blank string throws
        /// ArgumentNullException.
        /// </summary>
        public void FromXml(string xml) {
            if (xml == null || (xml = xml.Trim()) == string.Empty) {
                throw new ArgumentNullException("xml");
            }

            GetPersistor().FromXml(xml);
        }

        /// <summary>
        /// Created on first access, so callers never get null; the explicit interface property
        /// below returns the same object.
        /// </summary>
        public BookOfSubmissionsSettings BookOfSubmissionsSettings {
            get {
                if (_bookOfSubmissionsSettings == null) {
                    _bookOfSubmissionsSettings = new BookOfSubmissionsSettings();
                }
                return _bookOfSubmissionsSettings;
            }
        }

        IBookOfSubmissionsSettings ICommonSettings.BookOfSubmissionsSettings {
            get {
                return BookOfSubmissionsSettings;
            }
        }

        public MailboxMessageSettings MailboxMessageSettings {
            get {
                if (_mailboxMessageSettings == null) {
                    _mailboxMessageSettings = new MailboxMessageSettings();
                }
                return _mailboxMessageSettings;
            }
        }

        IMailboxMessageSettings ICommonSettings.MailboxMessageSettings {
            get {
                return MailboxMessageSettings;
            }
        }

        public BatchExportSettings BatchExportSettings {
            get {
                if (_batchExportSettings == null) {
                    _batchExportSettings = new BatchExportSettings();
                }
                return _batchExportSettings;
            }
        }

        IBatchExportSettings ICommonSettings.BatchExportSettings {
            get {
                return BatchExportSettings;
            }
        }

        System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }

        /// <summary>
        /// Consumes the whole Common element from the reader, including its start and end tags.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader) {
            if (reader == null) {
                throw new System.ArgumentNullException("reader");
            }

            // Skips whitespace, comments and the declaration to the first content node, which must
            // be an element or InvalidDataException is raised.
            XmlNodeType nt = reader.MoveToContent();
            if (nt != XmlNodeType.Element) {
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nt, reader.LocalName));
            }

            // Remember Empty node
            bool isEmptyElement = reader.IsEmptyElement;

            // Depth and emptiness are taken before ReadStartElement moves the reader. Children sit
            // at depth + 1. For a self-closing Common element, ReadStartElement consumes the whole
            // element and leaves no end tag to read.
            int depth = reader.Depth;


            // Clearing first means any section absent from the XML comes out empty instead of
            // keeping its old values.
            this.Clear();


            // Move past container
            reader.ReadStartElement();

            // Not empty?
            if (!isEmptyElement) {

                // Loops while the reader is inside the container. A node that is already an
                // element, left there by the previous child's load or by Skip, is handled without
                // calling Read, so it is not passed over. Other nodes, such as whitespace, are
                // stepped past by Read, which also ends the loop at the end of input.
                while (reader.Depth > depth &&
                       (reader.NodeType == XmlNodeType.Element || reader.Read())) {

                    if (reader.NodeType == XmlNodeType.Element ) {
                            switch(reader.LocalName) {
                            // Each known section is read into a fresh object. An empty result is
                            // dropped through continue and leaves the cleared field as it was; a
                            // non-empty one replaces the field.
                            case "BookOfSubmissions" : {
                                        BookOfSubmissionsSettings settings = new BookOfSubmissionsSettings();
                                        XmlPersistor<BookOfSubmissionsSettings> persistor = new XmlPersistor<BookOfSubmissionsSettings>(settings);
                                        persistor.LoadFromReader(reader);

                                        if (settings.IsEmpty) {
                                            continue;
                                        }

                                        _bookOfSubmissionsSettings = settings;
                                        break;
                                    }
                            case "MailboxMessage": {
                                        MailboxMessageSettings settings = new MailboxMessageSettings();
                                        XmlPersistor<MailboxMessageSettings> persistor = new XmlPersistor<MailboxMessageSettings>(settings);
                                        persistor.LoadFromReader(reader);

                                        if (settings.IsEmpty) {
                                            continue;
                                        }

                                        _mailboxMessageSettings = settings;
                                        break;
                                    }
                            case "BatchExportSettings": {
                                        BatchExportSettings settings = new BatchExportSettings();
                                        XmlPersistor<BatchExportSettings> persistor = new XmlPersistor<BatchExportSettings>(settings);
                                        persistor.LoadFromReader(reader);

                                        if (settings.IsEmpty) {
                                            continue;
                                        }

                                        _batchExportSettings = settings;
                                        break;
                                    }
                           // Each non-empty hic element is added as a new entry; no lookup by code
                           // is made here, unlike GetOrCreateSpecificSettings. An entry holding
                           // only a code counts as empty and is dropped.
                           case "hic": {
                                        SpecificSettings settings = new SpecificSettings();
                                        settings.GetPersistor().LoadFromReader(reader);
                                        if(settings.IsEmpty ) {
                                            continue;
                                        }

                                        _specSettings.Add(settings);
                                    }
                                    break;
                            // Unknown child elements are skipped together with their content.
                            default:
                                reader.Skip();
                                break;
                            }
                    }
                }

                // move past container               
                nt = reader.MoveToContent();
                // Consumes the container's closing tag, so the reader ends just past Common.
                if (nt == XmlNodeType.EndElement) {
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only the child content; the enclosing Common element comes from the caller.
        /// Sections go out as book of submissions, mailbox message and batch export, then the hic
        /// entries. Reading the properties here creates any missing section object.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer) {
            if (writer == null) {
                throw new System.ArgumentNullException("writer");
            }

            if (!BookOfSubmissionsSettings.IsEmpty) {
                XmlPersistor<BookOfSubmissionsSettings> persistor = new XmlPersistor<BookOfSubmissionsSettings>(BookOfSubmissionsSettings);
                persistor.SaveToWriter(writer);
            }

            if (!MailboxMessageSettings.IsEmpty) {
                XmlPersistor<MailboxMessageSettings> persistor = new XmlPersistor<MailboxMessageSettings>(MailboxMessageSettings);
                persistor.SaveToWriter(writer);
            }

            if (!BatchExportSettings.IsEmpty) {
                XmlPersistor<BatchExportSettings> persistor = new XmlPersistor<BatchExportSettings>(BatchExportSettings);
                persistor.SaveToWriter(writer);
            }

            // Runs on the live collection before the emptiness check and the loop, so saving can
            // change in-memory state.
            _specSettings.ClearEmptyNodes();
            if(!_specSettings.IsEmpty) {
                foreach(SpecificSettings spec in _specSettings) {
                    spec.GetPersistor().SaveToWriter(writer);
                }
            }
        }
    }
}
