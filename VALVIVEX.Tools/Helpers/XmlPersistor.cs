/*
 * Saves and loads one bound object as XML to strings, streams, files and COM IStreams, and every
 * path runs through SaveToWriter and LoadFromReader. Objects that implement IXmlSerializable write
 * their content inside a root element taken from XmlRootAttribute or the type name, and read back
 * into the same instance. Other types go through XmlSerializer; on load, the fields of a freshly
 * deserialized instance are copied into the bound one. Saving indents and honours
 * OmitXmlDeclaration, while loading skips comments and whitespace and first moves to the root
 * element.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using VALVIVEX.Tools.XML;

namespace VALVIVEX.Tools.Helpers
{
	/// <summary>
	/// Persistor vazany na instanci. Trida s IXmlSerializable se cte do teze instance (ReadXml),
	/// ostatni tridy jde jen ulozit nebo vytvorit znovu (CreateObjectFromXml).
	/// </summary>
	public class XmlPersistor<T> : IXmlPersist where T : class
	{
		private readonly T _obj;

		public XmlPersistor(T obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			_obj = obj;
		}

		public bool OmitXmlDeclaration { get; set; }

		public static T CreateObjectFromXml(string xml)
		{
			if (xml == null)
				throw new ArgumentNullException("xml");
			using (var reader = new StringReader(xml))
				return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
		}

		private static XmlRootAttribute Root
		{
			get
			{
				var attrs = typeof(T).GetCustomAttributes(typeof(XmlRootAttribute), true);
				// Without XmlRootAttribute, the element is the type's short name with no
				// namespace; for example, a class named Settings is written as a Settings element.
				return attrs.Length > 0 ? (XmlRootAttribute)attrs[0] : new XmlRootAttribute(typeof(T).Name);
			}
		}

		public void SaveToWriter(XmlWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			var serializable = _obj as IXmlSerializable;
			if (serializable == null)
			{
				var ns = new XmlSerializerNamespaces();
				// Mapping the empty prefix to the empty namespace stops XmlSerializer from adding
				// its default xsi and xsd namespace declarations.
				ns.Add(string.Empty, string.Empty);
				new XmlSerializer(typeof(T)).Serialize(writer, _obj, ns);
				return;
			}
			XmlRootAttribute root = Root;
			// The root element is written here because WriteXml writes only the inner content; a
			// null Namespace becomes empty.
			writer.WriteStartElement(root.ElementName, root.Namespace ?? string.Empty);
			serializable.WriteXml(writer);
			writer.WriteEndElement();
		}

		public void LoadFromReader(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			var serializable = _obj as IXmlSerializable;
			if (serializable != null)
			{
				serializable.ReadXml(reader);
				return;
			}
			// Bez IXmlSerializable se nacte nova instance a jeji pole se prenesou do vazane instance.
			object loaded = new XmlSerializer(typeof(T)).Deserialize(reader);
			// Walks from T up through its base classes because DeclaredOnly returns only the
			// fields declared at each level, private ones included. Delegate fields such as event
			// handlers are skipped, so subscribers on the bound instance are kept.
			for (Type type = typeof(T); type != null && type != typeof(object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(field.FieldType))
						field.SetValue(_obj, field.GetValue(loaded));
		}

		private void Save(TextWriter textWriter, Encoding encoding)
		{
			var settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = OmitXmlDeclaration, Encoding = encoding };
			using (XmlWriter writer = XmlWriter.Create(textWriter, settings))
			{
				SaveToWriter(writer);
			}
		}

		private void Load(TextReader textReader)
		{
			using (XmlReader reader = XmlReader.Create(textReader, new XmlReaderSettings { IgnoreComments = true, IgnoreWhitespace = true }))
			{
				// MoveToContent skips the declaration so the reader sits on the root element,
				// where ReadXml and Deserialize expect to start.
				reader.MoveToContent();
				LoadFromReader(reader);
			}
		}

		public string ToXml()
		{
			using (var sw = new StringWriter())
			{
				// Unicode matches the UTF-16 text that StringWriter holds.
				Save(sw, Encoding.Unicode);
				return sw.ToString();
			}
		}

		public void FromXml(string xml)
		{
			if (xml == null)
				throw new ArgumentNullException("xml");
			using (var sr = new StringReader(xml))
				Load(sr);
		}

		public void SaveToStream(Stream stream, Encoding encoding)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			// The StreamWriter is flushed but not disposed; disposing it would also close the
			// caller's stream.
			var sw = new StreamWriter(stream, encoding);
			Save(sw, encoding);
			sw.Flush();
		}

		public void LoadFromStream(Stream stream, Encoding encoding)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			// The reader uses a byte order mark, if present, in place of the given encoding. It is
			// not disposed, which leaves the stream to the caller.
			Load(new StreamReader(stream, encoding, true));
		}

		public void SaveToFile(string filePath, int codePage)
		{
			// FileMode.Create replaces an existing file, and FileShare.None keeps other openers
			// out while writing.
			using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
				SaveToStream(fs, Encoding.GetEncoding(codePage));
		}

		public void LoadFromFile(string filePath, Encoding encoding)
		{
			using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
				LoadFromStream(fs, encoding);
		}

		public void SaveToComStream(IStream stream, int codePage)
		{
			// Disposing the adapter only drops its reference, so the host's IStream remains usable
			// after saving.
			using (var ds = new DataStreamFromComStream(stream))
				SaveToStream(ds, Encoding.GetEncoding(codePage));
		}

		public void LoadFromComStream(IStream stream, int codePage)
		{
			using (var ds = new DataStreamFromComStream(stream))
				LoadFromStream(ds, Encoding.GetEncoding(codePage));
		}
	}
}
