/*
 * Turns the raw bytes of a portal reply into a response object. Initialize picks an encoding and
 * decodes the text, then either keeps an HTML page as it is or deserializes the Komunikace
 * envelope, showing the first attached file as plain text and as HTML. The constructor and every
 * Load method go through Initialize, so the cached fields always describe the most recently loaded
 * bytes. The status and id properties read the parsed envelope and give null or failure when
 * nothing was parsed. VerifySignature cuts the Data element out of the decoded text again, and the
 * Save methods write back the stored bytes unchanged.
 */
using System;
using System.Text;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using VALVIVEX.Tools.Helpers;
using ECommunication.Properties;
using ECommunication.PortalZP.XML;

namespace ECommunication.PortalZP
{
	/// <summary>
	/// Odpoved portalu ZP: Komunikace s Data Typ="ODPOVED" (PZP_IdPodani, PZP_Chyba, soubory s protokolem)
	/// a Podpis - oddeleny podpis CMS nad prvkem Data tak, jak stoji v odpovedi.
	/// </summary>
	internal class PortalZpResponse : IServerResponse
	{
		private const int DEFAULT_CODEPAGE = 28592;

		private byte[] _rawBytes;
		private Encoding _encoding;
		private string _rawText;
		private string _plainText;
		private string _htmlText;
		private Komunikace _komunikace;

		public PortalZpResponse()
			: this(null, null)
		{ }

		internal PortalZpResponse(byte[] rawBytes, Encoding encoding)
		{
			Initialize(rawBytes, encoding);
		}

		private void Initialize(byte[] rawBytes, Encoding encoding)
		{
			// Every cached field is reset first, so a reused instance keeps nothing from earlier
			// content, even when the new input turns out to be empty or unparsable.
			this._rawBytes = null;
			this._rawText = null;
			this._plainText = null;
			this._htmlText = null;
			this._komunikace = null;
			this._encoding = encoding;

			// Null or zero-length input leaves _komunikace null, so Success is false and ErrorText
			// returns the empty-document message.
			if (rawBytes == null || rawBytes.Length < 1)
			{
				this._plainText = Resources.DOCUMENT_IS_EMPTY;
				this._htmlText = PlainTextToHtml(_plainText);
				return;
			}
			this._rawBytes = rawBytes;
			// Kodovani z obsahu ma prednost pred zadanym; jinak ISO-8859-2.
			this._encoding = TextHelper.DetectEncoding(rawBytes) ?? encoding ?? Encoding.GetEncoding(DEFAULT_CODEPAGE);
			this._rawText = this._encoding.GetString(rawBytes);

			// Leading whitespace is ignored and the tag is matched case-insensitively. Such a
			// reply leaves _komunikace null, so Success is false and ErrorText returns the whole
			// page.
			if (_rawText.TrimStart().StartsWith("<html", StringComparison.OrdinalIgnoreCase))
			{
				// Odpoved je HTML (chybova stranka), zobrazi se tak, jak je
				this._htmlText = _rawText;
				this._plainText = _rawText;
				return;
			}
			// Parsing goes into a new instance, and that instance is assigned to the field only
			// after FromXml returns, so a failed parse leaves _komunikace null.
			Komunikace response = new Komunikace();
			try
			{
				new XmlPersistor<Komunikace>(response).FromXml(_rawText);
				this._komunikace = response;
				// Only the first file becomes the displayed text, and the other files are
				// reachable only through Attachments.
				if (response.Data.Soubory.Count > 0)
				{
					ResponseAttachment first = new ResponseAttachment(response.Data.Soubory[0], this._encoding);
					this._plainText = first.GetTextContent();
					this._htmlText = PlainTextToHtml(this._plainText);
				}
				else
				{
					this._plainText = string.Empty;
					this._htmlText = string.Empty;
				}
			}
			catch (InvalidOperationException exc)
			{
				// An InvalidOperationException thrown while parsing becomes the displayed text,
				// with its inner message added in parentheses. Any other exception type leaves
				// Initialize uncaught.
				string message = String.Format(Resources.ERROR_PARSING_SERVER_RESPONSE_0, exc.Message);
				if (exc.InnerException != null)
					message += string.Format(" ({0})", exc.InnerException.Message);
				this._plainText = message;
				this._htmlText = PlainTextToHtml(message);
			}
		}

		private static string PlainTextToHtml(string plainText)
		{
			plainText = System.Net.WebUtility.HtmlEncode(plainText);
			// Escaping runs before the breaks are inserted, so the inserted tags survive. Because
			// \r\n is tried first, a CRLF gives one break, not two. For example, "a<b\r\nc"
			// becomes a&lt;b<br />c.
			plainText = System.Text.RegularExpressions.Regex.Replace(plainText, "(\r\n|\r|\n)", "<br />");
			return string.Format("<html><body>{0}</body></html>", plainText);
		}

		/// <summary>
		/// Soubory odpovedi v poradi, v jakem je portal poslal.
		/// </summary>
		public System.Collections.Generic.List<ResponseAttachment> Attachments
		{
			get
			{
				// A new list of new wrappers is built on each read, and its indexes follow the
				// order of the files in the envelope. When nothing was parsed the list is empty,
				// and any index then throws.
				var attachments = new System.Collections.Generic.List<ResponseAttachment>();
				if (_komunikace != null)
					foreach (Soubor soubor in _komunikace.Data.Soubory)
						attachments.Add(new ResponseAttachment(soubor, _encoding));
				return attachments;
			}
		}

		/// <summary>
		/// Seznam schranek v souboru odpovedi s danym poradim.
		/// </summary>
		public ECommunication.PortalZP.Mailboxes.XML.XmlRespMailboxes GetMailboxListResponseAttachment(int attachmentIndex)
		{
			return ECommunication.PortalZP.Mailboxes.XML.XmlRespMailboxes.Create(Attachments[attachmentIndex].GetContent());
		}

		/// <summary>
		/// Hlavicky zprav schranky v souboru odpovedi s danym poradim.
		/// </summary>
		public ECommunication.PortalZP.Mailboxes.XML.XmlRespMessageHeaders GetMessageListResponseAttachment(int attachmentIndex)
		{
			return ECommunication.PortalZP.Mailboxes.XML.XmlRespMessageHeaders.Create(Attachments[attachmentIndex].GetContent());
		}

		public bool Success
		{ get { return (_komunikace != null) && (string.IsNullOrEmpty(_komunikace.Data.PZP_Chyba) || _komunikace.Data.PZP_Chyba.Trim() == "0"); } }

		public SentResultEnum SentResult
		{ get { return Success ? SentResultEnum.Success : SentResultEnum.Failure; } }

		public string SubmissionId
		{ get { return ReceiptId; } }

		public string ReceiptId
		{ get { return (_komunikace != null) ? _komunikace.Data.PZP_IdPodani : null; } }

		public string ReceiptId2
		{ get { return null; } }

		public string ErrorCode
		{ get { return (_komunikace != null) ? _komunikace.Data.PZP_Chyba : null; } }

		/// <summary>
		/// On failure the whole plain text is returned, whether that is the empty-document message,
		/// an HTML page or a parse error message.
		/// </summary>
		public string ErrorText
		{ get { return Success ? null : PlainText; } }

		public string PlainText
		{ get { return _plainText ?? string.Empty; } }

		public string HtmlText
		{ get { return _htmlText ?? string.Empty; } }

		public string RawText
		{ get { return _rawText ?? string.Empty; } }

		/// <summary>
		/// A copy is returned, so callers cannot change the stored bytes that SaveToStream and
		/// VerifySignature rely on.
		/// </summary>
		public byte[] RawData
		{ get { return (_rawBytes != null) ? (byte[])_rawBytes.Clone() : new byte[0]; } }

		public bool IsSigned
		{ get { return _komunikace != null && _komunikace.IsSigned; } }

		/// <summary>
		/// Overi oddeleny podpis CMS odpovedi nad prvkem Data certifikatem portalu (portal_sign.pem);
		/// neplatny podpis vyhodi CryptographicException.
		/// </summary>
		public void VerifySignature(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, bool verifySignatureOnly)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");
			if (!IsSigned)
				throw new InvalidOperationException("The response is not signed");
			// Podepsana data jsou prvek Data presne tak, jak stoji v surovem textu odpovedi.
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(RawText, @"<Data(>|\s[^>]*>)[\s\S]*?</Data>");
			if (!m.Success)
				throw new FormatException(string.Format(Resources.MISSING_ELEMENT_IN_RESPONSE_0, "Data"));
			CryptoHelper.VerifyDetachedSignature(this._encoding.GetBytes(m.Value), CryptoHelper.DecodeSignature(_komunikace.Signature), certificate, verifySignatureOnly);
		}

		public void SaveToFile(string filePath)
		{
			// When nothing has been loaded, this writes an empty file.
			System.IO.File.WriteAllBytes(filePath, RawData);
		}

		public void SaveToComStream(IStream stream)
		{
			using (var dataStream = new DataStreamFromComStream(stream))
				SaveToStream(dataStream);
		}

		public void SaveToStream(System.IO.Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			if (this._rawBytes != null)
				stream.Write(this._rawBytes, 0, this._rawBytes.Length);
		}

		public void LoadFromFile(string filePath)
		{
			// With a null encoding, detection from the content decides, and otherwise the default
			// code page is used.
			this.Initialize(System.IO.File.ReadAllBytes(filePath), null);
		}

		public void LoadFromComStream(IStream stream)
		{
			using (var dataStream = new DataStreamFromComStream(stream))
				LoadFromStream(dataStream);
		}

		public void LoadFromStream(System.IO.Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			// The stream is copied from its current position to its end into memory before
			// parsing.
			var mem = new System.IO.MemoryStream();
			stream.CopyTo(mem);
			this.Initialize(mem.ToArray(), null);
		}
	}
}
