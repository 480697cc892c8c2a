/*
 * Turns raw reply bytes into one state: empty, HTML page, parse error, SOAP Fault, or a message
 * whose first Body element is deserialized into T. The raw bytes are kept unchanged so they can be
 * copied out or saved later. The parsed document is kept for signature checks, which take the
 * certificate from the header's BinarySecurityToken. Signature checks require that the first
 * reference points at #Body.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ECommunication.Properties;
using valvivex.lib.Certificates;

namespace ECommunication.VZP
{
	/// <summary>
	/// Prichozi odpoved SOAP B2B sluzby VZP: rozlisi prazdny dokument, stranku HTML, chybu SOAP
	/// (Fault) a zpravu, jejiz prvni prvek tela deserializuje do T; podpis WS-Security lze overit.
	/// </summary>
	internal class SoapIncomingMessage<T> : SoapIncomingMessage where T : class
	{
		/// <summary>
		/// A static field in a generic class exists once per T; serializers are keyed by the actual
		/// root name. They are cached because each XmlSerializer built with an XmlRootAttribute
		/// generates a new assembly.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<XmlQualifiedName, XmlSerializer> _serializers = new System.Collections.Generic.Dictionary<XmlQualifiedName, XmlSerializer>();
		/// <summary>
		/// Kept unchanged for RawText, RawDataLength and CopyRawDataToBuffer.
		/// </summary>
		private byte[] _rawData;
		/// <summary>
		/// Set only for well-formed non-HTML documents; otherwise it stays null and IsSigned is
		/// false.
		/// </summary>
		private XmlDocument _document;

		public SoapIncomingMessage() { }

		public SoapIncomingMessage(byte[] rawData)
		{
			InitializeInternal(rawData);
		}

		public T Result { get; private set; }
		public SoapIncomingMessageState State { get; private set; }
		public string FaultCode { get; private set; }
		public string FaultString { get; private set; }
		public Exception ResultParsingException { get; private set; }
		public ICertificateInfo SigningCertificate { get; private set; }
		public bool IsSigned { get { return GetSignatureElement() != null; } }
		/// <summary>
		/// Gives the size a buffer for CopyRawDataToBuffer needs from its index onward.
		/// </summary>
		public int RawDataLength { get { return _rawData == null ? 0 : _rawData.Length; } }

		public string RawText
		{
			// Decoded as UTF-8 regardless of any encoding the XML declares.
			get { return _rawData == null ? null : Encoding.UTF8.GetString(_rawData); }
		}

		public void CopyRawDataToBuffer(byte[] buffer, int index)
		{
			if (_rawData != null)
				Buffer.BlockCopy(_rawData, 0, buffer, index, _rawData.Length);
		}

		protected override void InitializeInternal(byte[] rawData)
		{
			// Every field is reset, so a second Initialize call does not keep the previous result
			// or fault.
			_rawData = rawData;
			_document = null;
			Result = null;
			FaultCode = FaultString = null;
			ResultParsingException = null;
			SigningCertificate = null;
			State = SoapIncomingMessageState.NotParsed;
			// Whitespace-only data is treated as an empty document.
			string text = rawData == null ? null : Encoding.UTF8.GetString(rawData).Trim();
			if (string.IsNullOrEmpty(text))
			{
				State = SoapIncomingMessageState.DocumentIsEmpty;
				return;
			}
			XmlDocument doc = new XmlDocument() { PreserveWhitespace = true };
			try
			{
				// A leading U+FEFF that survives decoding would make LoadXml reject the text.
				doc.LoadXml(text.TrimStart('\uFEFF'));
			}
			catch (XmlException ex)
			{
				ResultParsingException = ex;
				// Unparsable text containing "<html" anywhere, such as a malformed error page, is
				// classed as HTML.
				State = text.IndexOf("<html", StringComparison.OrdinalIgnoreCase) >= 0 ? SoapIncomingMessageState.DocumentIsHtml : SoapIncomingMessageState.DocumentParsingError;
				return;
			}
			if (string.Equals(doc.DocumentElement.LocalName, "html", StringComparison.OrdinalIgnoreCase))
			{
				State = SoapIncomingMessageState.DocumentIsHtml;
				return;
			}
			_document = doc;
			XmlNamespaceManager nsm = CreateNamespaceManager(doc);
			// Only an Envelope in SoapOutgoingMessage.SoapNs matches; any other envelope or an
			// empty Body gives a parse error.
			XmlElement first = doc.SelectSingleNode("/soap:Envelope/soap:Body/*", nsm) as XmlElement;
			if (first == null)
			{
				State = SoapIncomingMessageState.DocumentParsingError;
				return;
			}
			// A Fault is recognized only in the same SOAP namespace; faultcode and faultstring are
			// read as unqualified children and become null when absent.
			if (first.LocalName == "Fault" && first.NamespaceURI == SoapOutgoingMessage.SoapNs)
			{
				XmlNode code = first.SelectSingleNode("faultcode"), str = first.SelectSingleNode("faultstring");
				FaultCode = code == null ? null : code.InnerText;
				FaultString = str == null ? null : str.InnerText;
				State = SoapIncomingMessageState.DocumentIsSoapFaultResponse;
				return;
			}
			try
			{
				XmlSerializer s;
				// Keying by the actual root lets T be read under whatever element name and
				// namespace the server used.
				XmlQualifiedName root = new XmlQualifiedName(first.LocalName, first.NamespaceURI);
				// The lock is needed because the dictionary is shared across threads and
				// instances.
				lock (_serializers)
					if (!_serializers.TryGetValue(root, out s))
						_serializers.Add(root, s = new XmlSerializer(typeof(T), new XmlRootAttribute(first.LocalName) { Namespace = first.NamespaceURI }));
				using (XmlNodeReader r = new XmlNodeReader(first))
					Result = (T)s.Deserialize(r);
				State = SoapIncomingMessageState.DocumentIsSoapMessage;
			}
			catch (Exception ex)
			{
				// Any deserialization exception is kept for ErrorMessage instead of propagating.
				ResultParsingException = ex;
				State = SoapIncomingMessageState.DocumentParsingError;
			}
		}

		public override bool Success
		{
			// A parsed message whose deserialization produced null still counts as failed.
			get { return State == SoapIncomingMessageState.DocumentIsSoapMessage && Result != null; }
		}

		public override string ErrorMessage
		{
			get
			{
				switch (State)
				{
					case SoapIncomingMessageState.DocumentIsEmpty:
						return Resources.SERVER_RETURNED_EMPTY_RESPONSE;
					case SoapIncomingMessageState.DocumentIsHtml:
						return Resources.SERVER_RETURNED_HTML_PAGE;
					case SoapIncomingMessageState.DocumentIsSoapFaultResponse:
						return string.Format(Resources.SOAP_FAULT_0_1, FaultCode, FaultString);
					case SoapIncomingMessageState.DocumentParsingError:
						return string.Format(Resources.RESPONSE_PARSING_ERROR_0, ResultParsingException == null ? null : ResultParsingException.Message);
				}
				// NotParsed and a successful message give no error text.
				return null;
			}
		}

		/// <summary>
		/// Overi podpis WS-Security tela certifikatem z BinarySecurityToken; pri verifySignatureOnly
		/// se neoveruje retez certifikatu.
		/// </summary>
		public bool VerifySignature(bool verifySignatureOnly, out string errorMessage)
		{
			errorMessage = null;
			XmlElement signature = GetSignatureElement();
			if (signature == null)
			{
				errorMessage = Resources.RESPONSE_IS_NOT_SIGNED;
				return false;
			}
			XmlNode token = _document.SelectSingleNode("/soap:Envelope/soap:Header/wsse:Security/wsse:BinarySecurityToken", CreateNamespaceManager(_document));
			try
			{
				// The certificate comes from the base64 token text; decoding or lookup errors end
				// in the catch below.
				X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(token.InnerText.Trim()));
				// Set before the check, so it is filled even when the signature turns out invalid.
				SigningCertificate = new CertificateWarningHelper(cert);
				SoapOutgoingMessage.WsuSignedXml signed = new SoapOutgoingMessage.WsuSignedXml(_document);
				signed.LoadXml(signature);
				// Passes only if the signature verifies (with verifySignatureOnly true, the chain
				// is not validated) and its first reference is "#Body".
				if (signed.CheckSignature(cert, verifySignatureOnly) && signed.SignedInfo.References.Count > 0 && ((System.Security.Cryptography.Xml.Reference)signed.SignedInfo.References[0]).Uri == "#Body")
					return true;
			}
			catch (Exception ex)
			{
				// Any exception yields false with the exception's own message.
				errorMessage = ex.Message;
				return false;
			}
			errorMessage = Resources.RESPONSE_SIGNATURE_IS_INVALID;
			return false;
		}

		private XmlElement GetSignatureElement()
		{
			if (_document == null)
				return null;
			// Null when no document was parsed or the Security header has no signature.
			return _document.SelectSingleNode("/soap:Envelope/soap:Header/wsse:Security/ds:Signature", CreateNamespaceManager(_document)) as XmlElement;
		}

		/// <summary>
		/// Binds the prefixes used in the XPath queries; a new manager is built for every call.
		/// </summary>
		private static XmlNamespaceManager CreateNamespaceManager(XmlDocument doc)
		{
			XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
			nsm.AddNamespace("soap", SoapOutgoingMessage.SoapNs);
			nsm.AddNamespace("wsse", SoapOutgoingMessage.WsseNs);
			nsm.AddNamespace("ds", System.Security.Cryptography.Xml.SignedXml.XmlDsigNamespaceUrl);
			return nsm;
		}
	}
}
