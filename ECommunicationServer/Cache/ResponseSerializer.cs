/*
 * Converts B2B responses to XML and back with an XmlSerializer for the response type. The byte
 * arrays are UTF-8 without a byte order mark and go to the cache; the reader and writer overloads
 * work inside a larger XML stream.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ECommunicationServer.Cache
{
	/// <summary>
	/// Odpovědi B2B jako XML: do cache (byte[]) a do XML operací eKontroly (XmlReader/XmlWriter).
	/// </summary>
	public static class ResponseSerializer
	{
		public static byte[] SerializeResponse<T>(T response) where T : class
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (XmlWriter writer = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
				{
					SerializeResponse<T>(response, writer);
				}
				// ToArray runs after the writer's using block has disposed it, so all buffered
				// output is in the stream.
				return ms.ToArray();
			}
		}

		public static void SerializeResponse<T>(T response, XmlWriter writer) where T : class
		{
			new XmlSerializer(typeof(T)).Serialize(writer, response);
		}

		public static T DeserializeResponse<T>(byte[] data) where T : class, new()
		{
			using (MemoryStream ms = new MemoryStream(data))
			{
				return (T)new XmlSerializer(typeof(T)).Deserialize(ms);
			}
		}

		public static T DeserializeResponse<T>(XmlReader reader) where T : class, new()
		{
			// ReadSubtree limits the serializer to the element the reader is on, so it cannot read
			// past it into the rest of the stream.
			return (T)new XmlSerializer(typeof(T)).Deserialize(reader.ReadSubtree());
		}
	}
}
