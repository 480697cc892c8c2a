using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

namespace EDokument.Tools.XML
{
    /// <summary>
    /// Provides static helper methods for (de)serialization of objects using the Xml format.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Serializes an object into its Xml representation using the provided XmlWriter.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="xml"></param>
        public static void XmlSerializeObjectToWriter(object obj, XmlWriter xml)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (xml == null)
                throw new ArgumentNullException("xml");

            // The empty default namespace makes the output carry no default namespace for the root
            // type.
            XmlSerializer serializer = new XmlSerializer(obj.GetType(), "");
            serializer.Serialize(xml, obj);
        }

        /// <summary>
        /// Deserializes an object from its Xml representation using the provided XmlReader.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static T XmlDeserializeObjectFromReader<T>(XmlReader reader) where T : class
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            
            XmlSerializer serializer = new XmlSerializer(typeof(T), "");
            return (T)serializer.Deserialize(reader);
        }

        /// <summary>
        /// Serializes an object into its Xml representation to the provided stream using an XmlWriter.
        /// </summary>
        /// <param name="includeXmlDeclaration"></param>
        /// <param name="encoding"></param>
        /// <param name="stream"></param>
        public static void XmlSerializeObjectToStream(object obj, Stream stream, bool includeXmlDeclaration, Encoding encoding)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (stream == null)
                throw new ArgumentNullException("stream");

            // Serialize the object into the stream using an XmlWriter and a user-defined encoding.

            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Indent = true;
            // A null encoding falls back to UTF-8.
            xmlWriterSettings.Encoding = encoding ?? Encoding.UTF8;
            xmlWriterSettings.OmitXmlDeclaration = !includeXmlDeclaration;
            

            // Disposing the writer flushes it; it is created with default CloseOutput false, so
            // the caller's stream stays open.
            using(XmlWriter xmlWriter = XmlWriter.Create(stream, xmlWriterSettings))
            {
                XmlSerializeObjectToWriter(obj, xmlWriter);
            }
        }


        /// <summary>
        /// Deserializes an object from its Xml representation read from the provided stream.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="encoding"></param>
        /// <param name="stream"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static T XmlDeserializeObjectFromStream<T>(Stream stream, Encoding encoding, ConformanceLevel level)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            if (encoding == null)
                encoding = Encoding.UTF8;

            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            // The stream is read through a reader that uses the given encoding and conformance
            // level; the reader is created with default CloseInput false, so the caller's stream stays open.
            xmlReaderSettings.ConformanceLevel = level;

            XmlSerializer serializer = new XmlSerializer(typeof(T), "");
            using (XmlReader xmlReader = XmlReader.Create(new StreamReader(stream, encoding), xmlReaderSettings))
            {
                return (T)serializer.Deserialize(xmlReader);
            }
        }
    }
}
