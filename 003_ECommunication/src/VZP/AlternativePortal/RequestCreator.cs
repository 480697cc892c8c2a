/*
 * Builds outgoing portal requests from a SubmissionRequest and wraps the portal's replies.
 * CreateRequest maps the submission type to a request purpose and attaches the FDavka and Kdavka
 * contents as TEXT files. Response takes the reply bytes through Initialize, which picks an
 * encoding and reads the text. It then either keeps that text as HTML or deserializes a Komunikace
 * object, whose first attached file becomes the plain and HTML text. The Success, error and
 * receipt properties read that parsed object, and the signature members fall back to regex matches
 * over the raw text; every Load method reruns Initialize and replaces all earlier state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.Helpers;
using ECommunication.Helpers;
using ECommunication.HIFileObjects;
using ECommunication.Properties;
using ECommunication.PortalZP;

namespace ECommunication.VZP.AlternativePortal
{
	//#####################################################################################################################
	internal static class RequestCreator
	{
		//=================================================================================================================
		public static Request CreateRequest(SubmissionRequest subReq)
		{
			// Only HealthCareBilling and RegistrationCards yield a purpose; every other type
			// throws before any request is built.
			PortalZpRequestPurpose purpose;

			switch (subReq.SubmissionType)
			{
				case SubmissionTypeEnum.HealthCareBilling:
					purpose = PortalZpRequestPurpose.VYU;
					break;

				case SubmissionTypeEnum.RegistrationCards:
					purpose = PortalZpRequestPurpose.ORL;
					break;

				case SubmissionTypeEnum.KDavkaFile:
					// KDavkaFile gets a localized UserException naming the portal, followed on a
					// new line by the VZP_B2B_ONLY_USING text. Unknown types get
					// NotSupportedException instead.
					throw new UserException(
						string.Format(Resources.SUBMISSION_TYPE_0_IS_NOT_SUPPORTED_BY_PORTAL_1,
									  LocalizationHelper.FormatSubmissionType(subReq.SubmissionType),
									  Resources.ALTERNATIVE_PORTAL_VZP)
						+ "\r\n" + Resources.VZP_B2B_ONLY_USING);

				default:
					throw new NotSupportedException(string.Format(@"Submission type {0} is not supported by this portal", subReq.SubmissionType));
			}

			Request request = new Request(purpose, subReq.HicCode, subReq.HicName, null, null);

			// Each attachment is optional, so with both contents empty the request carries no
			// attachments. File names append the insurer code; for example, code 111 gives
			// FDAVKA.111.
			if (!string.IsNullOrEmpty(subReq.FDavkaContent))
			{
				FDavka fDavka = new FDavka();
				fDavka.HealthInsuranceCode = subReq.HicCode;
				fDavka.FullFileName = "FDAVKA." + subReq.HicCode;
				fDavka.Parse(subReq.FDavkaContent);
				request.Attachments.Add(fDavka, FileFormat.TEXT);
			}

			if (!string.IsNullOrEmpty(subReq.Kdavka))
			{
				// The Kdavka text is not parsed; it is stored as raw bytes in code page 852.
				SimpleFile kDavka = new SimpleFile("KDAVKA." + subReq.HicCode, Encoding.GetEncoding(852).GetBytes(subReq.Kdavka), FileType.KDAVKA);
				request.Attachments.Add(kDavka, FileFormat.TEXT);
			}

			return request;
		}
		//=================================================================================================================
	}

	//#####################################################################################################################
	// instances of this class are notneeded as externally visible instances, so we mark it
	// as internal. All communication uses interface types anyway
	internal class Response : IServerResponse
	{
		//=================================================================================================================
		private const int DEFAULT_CODEPAGE = 28592;

		//-----------------------------------------------------------------------------------------------------------------
		Byte[] _rawBytes;
		/// <summary>
		/// Set from the raw text; a value starting with text/html makes Initialize skip XML
		/// parsing.
		/// </summary>
		string _contentType;

		/// <summary>
		/// The encoding chosen in Initialize, also used to decode attachment text and to turn
		/// SignedData back into bytes for verification.
		/// </summary>
		Encoding _encoding;
		string _rawText;

		string _plainText;
		string _htmlText;

		/// <summary>
		/// The parsed reply. It is null for empty, HTML or unparsable replies, which makes Success
		/// false and ReceiptId and ErrorCode null.
		/// </summary>
		ECommunication.PortalZP.XML.Komunikace _komunikace;
		/// <summary>
		/// Built lazily by Attachments from _komunikace and cached after the first call.
		/// </summary>
		ResponseAttachmentCollection _attachmentCollection;
		//=================================================================================================================

		//=================================================================================================================
		public Response()
			: this(null, null)
		{ }

		/// <summary>
		/// Null or empty bytes give an empty reply with no parsed object.
		/// </summary>
		internal Response(byte[] rawBytes, Encoding encoding)
		{
			Initialize(rawBytes, encoding);
		}
		//=================================================================================================================

		//=================================================================================================================
		private class AttachmentList : List<ResponseAttachment>, IList<ResponseAttachment>
		{
			/// <summary>
			/// This public field is read through the explicit ICollection property below;
			/// Attachments sets it to true once the list is filled.
			/// </summary>
			public bool IsReadOnly = false;

			#region IList<ResponseAttachment> Members

			bool ICollection<ResponseAttachment>.IsReadOnly
			{
				get { return this.IsReadOnly; }
			}

			#endregion
		}
		//=================================================================================================================

		//=================================================================================================================
		//-----------------------------------------------------------------------------------------------------------------
		private void Initialize(byte[] rawBytes, Encoding encoding)
		{
			// Every field is cleared first, so a reload through LoadFromStream keeps nothing from
			// the previous reply.
			this._rawBytes = null;
			this._contentType = null;

			this._encoding = null;
			this._rawText = null;

			this._plainText = null;
			this._htmlText = null;

			this._komunikace = null;
			this._attachmentCollection = null;

			if (rawBytes == null || rawBytes.Length < 1)
			{
				// Empty response from server
				this._plainText = Resources.DOCUMENT_IS_EMPTY;
				this._htmlText = PlainTextToHtml(_plainText);
				// In this branch the passed encoding is kept as given, even when it is null.
				this._encoding = encoding;
				return;
			}
			this._rawBytes = rawBytes;

			// _encoding was just cleared, so detection always runs first. The passed encoding is
			// used only when detection returns null, and code page 28592 only when both are null.
			if (this._encoding == null)
				this._encoding = TextHelper.DetectEncoding(this._rawBytes);

			if (this._encoding == null)
				this._encoding = encoding;

			if (this._encoding == null)
				this._encoding = Encoding.GetEncoding(DEFAULT_CODEPAGE);

			using (System.IO.MemoryStream mem = new System.IO.MemoryStream(this._rawBytes))
			{
				using (StreamWrapper strmW = new StreamWrapper(mem))
				using (var rdr = new System.IO.StreamReader(strmW, this._encoding, true))
				{
					_rawText = rdr.ReadToEnd();
				}
				_contentType = TextHelper.DetectContentType(RawText);

				string plainText;
				string htmlText;

				if (  _contentType != null
				   && _contentType.StartsWith(@"text/html", StringComparison.InvariantCultureIgnoreCase))
				{
					// Output is pure html
					htmlText = RawText;
					plainText = RawText;
				}
				else
				{
					// Output is an XML object
					mem.Position = 0;
					ECommunication.PortalZP.XML.Komunikace response = new ECommunication.PortalZP.XML.Komunikace();
					XmlPersistor<ECommunication.PortalZP.XML.Komunikace> persist =
						new XmlPersistor<ECommunication.PortalZP.XML.Komunikace>(response);

					try
					{
						persist.LoadFromStream(mem, this._encoding);
						// _komunikace must be set before the lines below run, because Attachments
						// returns null while it is null.
						_komunikace = response;

						if (  response.Data.Soubory != null
						   && response.Data.Soubory.Count > 0)
						{
							// Only the first attached file supplies the displayed text; a reply
							// with two files shows the first one's content.
							plainText = this.Attachments[0].GetTextContent();
							htmlText = GetHtmlContent(Attachments[0]);
						}
						else
						{
							plainText = string.Empty;
							htmlText = string.Empty;
						}
					}
					catch (System.InvalidOperationException exc)
					{
						// Only InvalidOperationException becomes a message, with any inner
						// exception text appended in parentheses; other exception types propagate.
						// If the exception comes after parsing succeeded, _komunikace stays set.
						string message =
							String.Format(Resources.ERROR_PARSING_SERVER_RESPONSE_0, exc.Message);

						if (exc.InnerException != null)
							message += string.Format(" ({0})", exc.InnerException.Message);
						plainText = message;
						htmlText = PlainTextToHtml(message);
					}
				}
				this._plainText = plainText;
				this._htmlText = htmlText;
			}
		}

		/// <summary>
		/// Text detected as text/html is passed through StyleHtml; anything else is HTML-encoded
		/// and wrapped by PlainTextToHtml.
		/// </summary>
		private static string GetHtmlContent(ResponseAttachment file)
		{
			string textContent = file.GetTextContent();
			string contentType = TextHelper.DetectContentType(textContent);
			if (contentType != null && contentType.StartsWith(@"text/html"))
			{
				return StyleHtml(textContent);
			}
			else
			{
				return PlainTextToHtml(textContent);
			}
		}

		private static string PlainTextToHtml(string plainText)
		{
			plainText = VALVIVEX.Tools.HttpUtility.HtmlEncode(plainText);
			// The text is encoded before this replacement, so only real line breaks of any style
			// become <br />. For example, "a\r\nb" becomes "a<br />b" inside the body.
			plainText = System.Text.RegularExpressions.Regex.Replace(plainText, "(\r\n|\r|\n)", "<br />");
			return StyleHtml(string.Format("<html><body>{0}</body></html>", plainText));
		}

		private static string StyleHtml(string html)
		{
			return html;
		}
		//=================================================================================================================

		//=================================================================================================================
		#region IServerResponse Members

		public bool Success
		{ get { return (_komunikace != null) && (string.IsNullOrEmpty(_komunikace.Data.PZP_Chyba) || _komunikace.Data.PZP_Chyba.Trim() == "0"); } }

		/// <summary>
		/// Mirrors Success, which needs a parsed reply whose PZP_Chyba is empty or "0" after
		/// trimming. For example, " 0 " counts as success and "12" as failure.
		/// </summary>
		public SentResultEnum SentResult
		{ get { return Success ? SentResultEnum.Success : SentResultEnum.Failure; } }

		/// <summary>
		/// Returns the same value as ReceiptId, the PZP_IdPodani of the parsed reply.
		/// </summary>
		public string SubmissionId
		{ get { return ReceiptId; } }

		public string ReceiptId
		{ get { return (_komunikace != null) ? _komunikace.Data.PZP_IdPodani : null; } }

		public string ReceiptId2
		{ get { return null; } }

		public string ErrorCode
		{ get { return (_komunikace != null) ? _komunikace.Data.PZP_Chyba : null; } }

		/// <summary>
		/// For a failure this is the displayed text, which can be the empty-document notice or a
		/// parse error message.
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
		/// Returns a copy, so callers cannot change the bytes that SaveToStream writes.
		/// </summary>
		public Byte[] RawData
		{ get { return (_rawBytes != null) ? (Byte[])_rawBytes.Clone() : new byte[0]; } }

		internal ResponseAttachmentCollection Attachments
		{
			get
			{
				// Stays null while no reply is parsed; once built, the read-only collection is
				// reused for later calls.
				if (_attachmentCollection == null && _komunikace != null)
				{
					AttachmentList atts = new AttachmentList();
					// Each Soubor becomes a ResponseAttachment that decodes with the reply's
					// encoding.
					foreach (ECommunication.PortalZP.XML.Soubor file in _komunikace.Data.Soubory)
					{
						atts.Add(new ResponseAttachment(file, this._encoding));
					}
					atts.IsReadOnly = true;
					_attachmentCollection = new ResponseAttachmentCollection(atts);
				}
				return (_attachmentCollection);
			}
		}

		public bool IsSigned
		{ get { return (!string.IsNullOrEmpty(Signature)); } }

		public string Signature
		{
			get
			{
				// A parsed reply supplies its own Signature. Otherwise the raw text is searched
				// for the first podpis element; for example, "<podpis id='1'>ABC</podpis>" yields
				// "ABC".
				if (_komunikace != null)
				{
					return _komunikace.Signature;
				}
				else if (!string.IsNullOrEmpty(RawText))
				{
					string pattern = @"<\s*podpis(>|\s+[^>]*>)(?<content>[\s\S]*?)<\s*/\s*podpis\s*>";
					System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(
						RawText,
						pattern,
						System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if (m.Success)
						return m.Result("${content}");
				}
				return null;
			}
		}

		private string SignedData
		{
			get
			{
				if (!string.IsNullOrEmpty(RawText))
				{
					// Matches the whole first data element including its tags, and VerifySignature
					// passes that exact text as the signed content.
					string pattern = @"<\s*data(>|\s+[^>]*>)[\s\S]*?<\s*/\s*data\s*>";
					System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(
						RawText,
						pattern,
						System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if (m.Success)
						return m.Value;
				}
				return null;
			}
		}

		public valvivex.lib.Certificates.ICertificateInfo GetSignerInfo()
		{
			if (!IsSigned)
				return (null);

			// Only the first SignerInfo is examined. An embedded certificate gives a Certificate,
			// an issuer and serial number give a CertificateInfo, and any other identifier leaves
			// the result null.
			Byte[] signatureBin = VALVIVEX.Tools.Helpers.CryptoHelper.DecodeSignature(Signature);
			var cms = new System.Security.Cryptography.Pkcs.SignedCms();
			cms.Decode(signatureBin);

			valvivex.lib.Certificates.ICertificateInfo signerCertInfo = null;
			if (cms.SignerInfos.Count > 0)
			{
				System.Security.Cryptography.Pkcs.SignerInfo si = cms.SignerInfos[0];
				if (si.Certificate != null)
					signerCertInfo = new VALVIVEX.Tools.Certificates.Certificate(si.Certificate);
				else
				{
					var ident = si.SignerIdentifier;
					if (ident != null && ident.Value is System.Security.Cryptography.Xml.X509IssuerSerial)
					{
						var iss = (System.Security.Cryptography.Xml.X509IssuerSerial)ident.Value;
						signerCertInfo = new VALVIVEX.Tools.Certificates.CertificateInfo(iss.IssuerName, iss.SerialNumber);
					}
				}
			}
			return (signerCertInfo);
		}

		public void VerifySignature(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, bool verifySignatureOnly)
		{
			if (certificate == null)
				throw new ArgumentNullException(@"certificate");

			if (!IsSigned)
				throw new InvalidOperationException(@"The response is not signed");

			Byte[] signatureBin = VALVIVEX.Tools.Helpers.CryptoHelper.DecodeSignature(Signature);
			string signedData = SignedData;
			if (string.IsNullOrEmpty(signedData))
				throw new System.FormatException(string.Format(Resources.MISSING_ELEMENT_IN_RESPONSE_0, "data"));
			// The data text is turned back into bytes with the reply's encoding, so those exact
			// bytes are checked against the detached signature.
			VALVIVEX.Tools.Helpers.CryptoHelper.VerifyDetachedSignature(this._encoding.GetBytes(signedData), signatureBin, certificate, verifySignatureOnly);
		}

		public void SaveToFile(string filePath)
		{
			// Whitespace-only paths are rejected like null; environment variables are expanded and
			// the path made absolute before the file is opened.
			if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
				throw new ArgumentNullException(@"filePath");
			filePath = Environment.ExpandEnvironmentVariables(filePath);
			filePath = System.IO.Path.GetFullPath(filePath);
			// FileMode.Create overwrites an existing file, and FileShare.Read lets others read it
			// while it is being written.
			using (System.IO.FileStream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
				SaveToStream(stream);
		}

		public void SaveToComStream(System.Runtime.InteropServices.ComTypes.IStream stream)
		{
			if (stream == null)
				throw new ArgumentNullException(@"stream");

			using (DataStreamFromComStream dataStream =
				   new DataStreamFromComStream(stream))
			{
				SaveToStream(dataStream);
			}
		}

		public void SaveToStream(System.IO.Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException(@"stream");

			// An empty reply has no raw bytes, so nothing is written.
			if (this._rawBytes != null)
				stream.Write(this._rawBytes, 0, this._rawBytes.Length);
		}

		public void LoadFromFile(string filePath)
		{
			if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
				throw new ArgumentNullException(@"filePath");
			filePath = Environment.ExpandEnvironmentVariables(filePath);
			filePath = System.IO.Path.GetFullPath(filePath);
			using (System.IO.FileStream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
				LoadFromStream(stream);
		}

		public void LoadFromComStream(System.Runtime.InteropServices.ComTypes.IStream stream)
		{
			if (stream == null)
				throw new ArgumentNullException(@"stream");

			using (DataStreamFromComStream dataStream =
				   new DataStreamFromComStream(stream))
			{
				LoadFromStream(dataStream);
			}
		}

		public void LoadFromStream(System.IO.Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException(@"stream");

			// This requires a seekable stream with a known Length. Read is repeated until the
			// buffer is full or the stream ends, and the null encoding forces detection or the
			// default code page.
			Byte[] rawBytes = new byte[stream.Length];
			int total = 0, read;
			while (total < rawBytes.Length && (read = stream.Read(rawBytes, total, rawBytes.Length - total)) > 0)
				total += read;
			this.Initialize(rawBytes, null);
		}
		#endregion
		//=================================================================================================================
	}
}
