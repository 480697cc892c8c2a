/*
 * Wraps one zprava message, parsed either from raw XML bytes or supplied as an object, and exposes
 * it as an IPortalVzpMessageSoapResponse. The byte constructor never lets a parse failure escape.
 * Message and payload exceptions are kept in fields and surfaced later through ErrorMessage, while
 * Success reports only whether a payload object was produced. The payload is decoded through
 * XsdSerializationHelper by message type, and only for status Item1. Static helpers serialize,
 * test and deserialize the element with one cached XmlSerializer rooted at zprava.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using VALVIVEX.Tools.Helpers;
using ECommunication.VZP.B2BWSS2.XSD;
using ECommunication.VZP.XSD;
using ECommunication.Properties;
using Properties = ECommunication.Properties;

namespace ECommunication.VZP.B2BWSS2.Soap
{
	internal class ZpravaTypWrapper : IPortalVzpMessageSoapResponse
	{
		#region Instance fields

		/// <summary>
		/// Stays null when byte parsing threw; the cause is then kept in _messageParsingException.
		/// </summary>
		ZpravaTyp _zprava;
		Exception _messageParsingException;

		/// <summary>
		/// Set only for status Item1 and a successful decode. A decode failure goes to
		/// _payloadParsingException instead.
		/// </summary>
		object _deserializedPayload;
		Exception _payloadParsingException;

		#endregion
		#region Ctor

		/// <summary>
		/// Catches every exception from DeserializeMessage, including ArgumentNullException for
		/// null input. A bad body therefore yields a wrapper with Success false rather than a
		/// throw.
		/// </summary>
		public ZpravaTypWrapper(byte[] rawData)
		{
			try
			{
				_zprava = DeserializeMessage(rawData);
			}
			catch (Exception exc)
			{
				_messageParsingException = exc;
			}
			if (_zprava != null)
				DeserializePayload();
		}

		public ZpravaTypWrapper(ZpravaTyp zprava)
		{
			// Unlike the byte constructor, this one rejects null immediately, while a failed
			// payload decode is still caught.
			if (zprava == null) throw new ArgumentNullException("zprava");
			_zprava = zprava;
			DeserializePayload();
		}

		void DeserializePayload()
		{
			// Other statuses leave the payload null, so Success is false and ErrorMessage reports
			// the status.
			if (_zprava.stavVyrizeniZpravy == StavVyrizeniPozadavkuTyp.Item1)
			{
				try { _deserializedPayload = XsdSerializationHelper.DeserializePayload(_zprava.typZpravy, _zprava.obsahZpravy); }
				catch (Exception exc) { _payloadParsingException = exc; }
			}
		}

		#endregion

		#region Properties

		public bool Success
		{
			// No other flag is consulted. Message errors, non-Item1 statuses and payload failures
			// all show up only as a missing payload.
			get { return DeserializedPayload != null; }
		}

		public string ErrorMessage
		{
			get
			{
				// Checks run in a fixed order and the first match wins: parse failure, non-Item1
				// status, missing type, empty content, payload exception. Null means none applied.
				if (_messageParsingException != null) return string.Format(Properties.Resources.EXCEPTION_PARSING_MESSAGE_0, _messageParsingException.FormatExceptionMessage());
				if (_zprava.stavVyrizeniZpravy != StavVyrizeniPozadavkuTyp.Item1)
				{
					string serverMessage = SoapHelper2.GetErrorMessage(_zprava.stavVyrizeniZpravy);
					if (string.IsNullOrWhiteSpace(serverMessage))
					{
						// For example, ItemM1 gives the numeric enum value plus the
						// TECHNICAL_ERROR text. An unmapped status gives the number alone.
						return string.Format(Resources.SERVER_RETURNED_ERROR_0, (int)_zprava.stavVyrizeniZpravy);
					}
					return string.Format(Resources.SERVER_RETURNED_ERROR_0, (int)_zprava.stavVyrizeniZpravy) + " " + string.Format(Resources._0_, serverMessage);
				}
				else if (string.IsNullOrWhiteSpace(_zprava.typZpravy)) return Properties.Resources.MESSAGE_WITHOUT_MESSAGE_TYPE;
				else if (_zprava.obsahZpravy == null || _zprava.obsahZpravy.Length < 1) return Properties.Resources.MESSAGE_WITHOUT_PAYLOAD;
				else if (this._payloadParsingException != null) return string.Format(Properties.Resources.EXCEPTION_PARSING_PAYLOAD_0,  this._payloadParsingException.FormatExceptionMessage());
				return null;
			}
		}

		public AsyncServiceName ServiceName
		{
			get
			{
				var serviceName = AsyncServiceName.None;
				// Returns None when there is no message or its type is null or empty; otherwise
				// the converter decides.
				if (_zprava != null && !string.IsNullOrEmpty(_zprava.typZpravy)) serviceName = AsyncServiceNameConverter.AsyncServiceNameFromString(_zprava.typZpravy);
				return serviceName;
			}
		}

		public byte[] RawPayload
		{
			get
			{
				if (_zprava != null) return _zprava.obsahZpravy;
				return null;
			}
		}

		public object DeserializedPayload
		{
			get { return _deserializedPayload; }
		}

		public string GetRawPayloadText()
		{
			if (_zprava == null) return null;
			var rawData = _zprava.obsahZpravy;
			if (rawData == null) return null;
			// Falls back to UTF-8 when DetectEncoding returns null.
			var encoding = rawData.DetectEncoding() ?? Encoding.UTF8;
			string payload = encoding.GetString(rawData);
			return payload;
		}

		public string RawText
		{
			get
			{
				if (_zprava == null) return null;
				// Re-serializes the object, so the text is indented and has no XML declaration. It
				// may differ from the bytes originally received.
				var rawData = SerializeMessage(_zprava);
				string text = Encoding.UTF8.GetString(rawData);
				return text;
			}
		}

		#endregion

		#region Serialization

		internal static byte[] SerializeMessage(ZpravaTyp z)
		{
			if (z == null) throw new ArgumentNullException("z");
			XmlSerializer xs = CreateSerializer();
			byte[] xmlData;
			using (MemoryStream ms = new MemoryStream())
			{
				// The UTF8Encoding without an identifier keeps a byte order mark out of the bytes
				// that RawText decodes with Encoding.UTF8.
				System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings
				{
					Indent = true, OmitXmlDeclaration = true, Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false)
				};
				using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(ms, settings))
				{
					xs.Serialize(writer, z);
				}
				// By now the writer's using block has flushed its output into the stream, so the
				// stream length is final before the buffer is sized.
				ms.Position = 0;
				xmlData = new byte[ms.Length];
				// Reads in a loop because Stream.Read may return fewer bytes than requested. A
				// zero return ends the loop early and leads to the IOException below.
				int totalBytesRead; for (totalBytesRead = 0; totalBytesRead < xmlData.Length;) { int bytesRead = ms.Read(xmlData, totalBytesRead, xmlData.Length - totalBytesRead); if (bytesRead <= 0) break; totalBytesRead += bytesRead; }
				if (totalBytesRead != xmlData.Length) throw new IOException(string.Format("Unexpected end of stream. Buffer length: {0}, total bytes read: {1}.", xmlData.Length, totalBytesRead));
			}
			return xmlData;
		}

		internal static bool CanDeserializeMessage(byte[] rawBytes)
		{
			// Null or empty input is reported as not deserializable without building a reader.
			if (rawBytes == null || rawBytes.Length < 1) return false;

			System.Xml.Serialization.XmlSerializer serializer = CreateSerializer();
			using (MemoryStream ms = new MemoryStream(rawBytes))
			using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(ms))
			{
				// CanDeserialize only checks that the reader is at a zprava element in the
				// expected namespace, so DeserializeMessage can still throw on the rest.
				return serializer.CanDeserialize(reader);
			}
		}

		internal static ZpravaTyp DeserializeMessage(byte[] rawBytes)
		{
			// Malformed XML surfaces as an exception from XmlSerializer.Deserialize, which the
			// byte constructor catches.
			if (rawBytes == null) throw new ArgumentNullException("rawBytes");
			XmlSerializer xs = CreateSerializer();
			object deserializedObject;
			using (MemoryStream ms = new MemoryStream(rawBytes))
			{
				deserializedObject = xs.Deserialize(ms);
			}
			return ((ZpravaTyp)(deserializedObject));
		}

		private static XmlSerializer _cachedSerializer;

		private static XmlSerializer CreateSerializer()
		{
			// An XmlSerializer built with an XmlRootAttribute is not cached by the framework, and
			// each one generates a serialization assembly. One instance is therefore kept and
			// reused by all three static helpers.
			XmlSerializer cached = _cachedSerializer;
			if (cached != null) return cached;
			XmlRootAttribute rootAttribute = new XmlRootAttribute();
			rootAttribute.ElementName = "zprava";
			rootAttribute.Namespace = "http://www.gem.com/b2b/wss/2";
			rootAttribute.IsNullable = false;
			XmlSerializer xs = new XmlSerializer(typeof(ZpravaTyp), rootAttribute);
			_cachedSerializer = xs;
			return xs;
		}

		#endregion
	}
}
