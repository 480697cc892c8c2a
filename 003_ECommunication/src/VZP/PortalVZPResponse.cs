/*
 * Collects the outcome of each separately sent part of a submission (KDAVKA, FDAVKA and any number
 * of attachments), each held as a parsed SOAP reply and/or a local error text. It derives overall
 * success, partial success and the first error from those parts. It also persists them as a small
 * XML document in which each reply's raw SOAP bytes are stored as base64. Loading that document
 * rebuilds the reply objects, choosing the class from the stored ResponseType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ECommunication.VZP.B2BWSS2.Soap;
using ECommunication.VZP.Soap;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using VALVIVEX.Tools.Helpers;

namespace ECommunication.VZP
{
	/// <summary>
	/// Odpoved B2B VZP na podani: odpovedi SOAP na KDAVKA, FDAVKA a jednotlive prilohy (kazda cast
	/// se posila zvlast). RawData je XML se surovymi odpovedmi casti, z nehoz se odpoved znovu nacte
	/// (kniha podani); jiny obsah je InvalidDataException.
	/// </summary>
	internal class PortalVZPResponse : IServerResponse
	{
		/// <summary>
		/// These strings are written as the Type attribute of saved parts and used to find parts
		/// again, so changing them breaks reading of previously saved data.
		/// </summary>
		private const string KDavkaPartType = "KDAVKA";
		private const string FDavkaPartType = "FDAVKA";
		private const string AttachmentPartType = "PRILOHA";

		/// <summary>
		/// Response stays null when sending failed before any reply arrived; ErrorMessage then
		/// carries the local error text.
		/// </summary>
		internal class PortalVZPResponsePart
		{
			public string PartType { get; set; }
			public string AttachmentName { get; set; }
			public IPortalVzpSubmissionSoapResponse Response { get; set; }
			public string ErrorMessage { get; set; }

			public bool Success
			{
				// Needs a reply that reports success and no local error: a successful reply plus
				// ErrorMessage "timeout" still counts as failed.
				get { return Response != null && Response.Success && ErrorMessage == null; }
			}

			public string Error
			{
				// Local error text takes precedence over the reply's own error text.
				get { return ErrorMessage ?? (Response == null ? null : Response.ErrorMessage); }
			}
		}

		/// <summary>
		/// List order is kept in the saved XML and decides which part ErrorCode and ErrorText
		/// report as the first failure.
		/// </summary>
		private readonly List<PortalVZPResponsePart> _parts = new List<PortalVZPResponsePart>();

		public PortalVZPResponse()
		{
		}

		/// <summary>
		/// Accepts only the format produced by SaveToStream; other content throws
		/// InvalidDataException.
		/// </summary>
		public PortalVZPResponse(byte[] rawData)
		{
			if (rawData == null)
				throw new ArgumentNullException("rawData");
			LoadFromBytes(rawData);
		}

		/// <summary>
		/// Saved as an empty attribute when null and reloaded as "", so a null id does not
		/// round-trip as null.
		/// </summary>
		public string SubmissionId { get; set; }

		#region Casti odpovedi

		public void SetKDavkaResponse(string attachmentName, IPortalVzpSubmissionSoapResponse response, string errorMessage)
		{
			SetPart(KDavkaPartType, attachmentName, response, errorMessage);
		}

		public void SetFDavkaResponse(string attachmentName, IPortalVzpSubmissionSoapResponse response, string errorMessage)
		{
			SetPart(FDavkaPartType, attachmentName, response, errorMessage);
		}

		public void AddAttachmentResponse(string attachmentName, IPortalVzpSubmissionSoapResponse response, string errorMessage)
		{
			// Attachments are only appended, so adding the same name twice yields two parts.
			_parts.Add(new PortalVZPResponsePart { PartType = AttachmentPartType, AttachmentName = attachmentName, Response = response, ErrorMessage = errorMessage });
		}

		private void SetPart(string partType, string attachmentName, IPortalVzpSubmissionSoapResponse response, string errorMessage)
		{
			// Keeps at most one part of this type; the replacement goes to the end of the list,
			// which changes the part order.
			_parts.RemoveAll(p => p.PartType == partType);
			_parts.Add(new PortalVZPResponsePart { PartType = partType, AttachmentName = attachmentName, Response = response, ErrorMessage = errorMessage });
		}

		public PortalVZPResponsePart GetKDavkaPart()
		{
			return _parts.FirstOrDefault(p => p.PartType == KDavkaPartType);
		}

		public PortalVZPResponsePart GetFDavkaPart()
		{
			return _parts.FirstOrDefault(p => p.PartType == FDavkaPartType);
		}

		public List<PortalVZPResponsePart> GetSendingAttachments()
		{
			return _parts.Where(p => p.PartType == AttachmentPartType).ToList();
		}

		public bool KDavkaHasAnyRespons()
		{
			PortalVZPResponsePart p = GetKDavkaPart();
			// True even for a failed part, as long as it has a reply or error text;
			// SetKDavkaResponse(name, null, null) leaves this false.
			return p != null && (p.Response != null || p.ErrorMessage != null);
		}

		public bool FDavkaHasAnyRespons()
		{
			PortalVZPResponsePart p = GetFDavkaPart();
			return p != null && (p.Response != null || p.ErrorMessage != null);
		}

		public IPortalVzpSubmissionSoapResponse GetKDavkaSendingResponse()
		{
			PortalVZPResponsePart p = GetKDavkaPart();
			return p == null ? null : p.Response;
		}

		public string GetKDavkaSendingError()
		{
			PortalVZPResponsePart p = GetKDavkaPart();
			return p == null ? null : p.ErrorMessage;
		}

		public IPortalVzpSubmissionSoapResponse GetFDavkaSendingResponse()
		{
			PortalVZPResponsePart p = GetFDavkaPart();
			return p == null ? null : p.Response;
		}

		public string GetFDavkaSendingError()
		{
			PortalVZPResponsePart p = GetFDavkaPart();
			return p == null ? null : p.ErrorMessage;
		}

		/// <summary>
		/// Jmeno prilohy a text chyby pro kazdou neodeslanou prilohu.
		/// </summary>
		public IEnumerable<KeyValuePair<string, string>> GetSendingAttachmentsErrors()
		{
			// Error can be null for a failed part that has neither a reply nor error text.
			return GetSendingAttachments().Where(p => !p.Success).Select(p => new KeyValuePair<string, string>(p.AttachmentName, p.Error));
		}

		#endregion

		#region IServerResponse Members

		public bool Success
		{
			// The count check is needed because All() is true on an empty list; with no parts the
			// result is failure.
			get { return _parts.Count > 0 && _parts.All(p => p.Success); }
		}

		public SentResultEnum SentResult
		{
			get
			{
				if (Success)
					return SentResultEnum.Success;
				// Example: KDAVKA succeeded and one attachment failed gives PartialSuccess; with
				// no parts both checks are false, giving Failure.
				return _parts.Any(p => p.Success) ? SentResultEnum.PartialSuccess : SentResultEnum.Failure;
			}
		}

		public string ReceiptId
		{
			get { return null; }
		}

		public string ReceiptId2
		{
			get { return null; }
		}

		/// <summary>
		/// Chyba SOAP (faultcode) prvni neuspesne casti, u odmitnute zpravy text odmitnuti (s kodem stavu),
		/// jinak stav jejiho dokumentu.
		/// </summary>
		public string ErrorCode
		{
			get
			{
				// The first failing part in list order.
				PortalVZPResponsePart p = _parts.FirstOrDefault(x => !x.Success);
				if (p == null || p.Response == null)
					return null;
				if (p.Response.FaultCode != null)
					return p.Response.FaultCode;
				// A DocumentIsSoapMessage state means the XML parsed but the part still failed, so
				// the error text is used; other states return their enum name, e.g.
				// "DocumentIsHtml".
				return p.Response.State == SoapIncomingMessageState.DocumentIsSoapMessage ? p.Error : p.Response.State.ToString();
			}
		}

		public string ErrorText
		{
			get
			{
				PortalVZPResponsePart p = _parts.FirstOrDefault(x => !x.Success);
				return p == null ? null : p.Error;
			}
		}

		public byte[] RawData
		{
			get
			{
				// The XML is rebuilt on every read of this property.
				using (MemoryStream ms = new MemoryStream())
				{
					SaveToStream(ms);
					return ms.ToArray();
				}
			}
		}

		public void SaveToFile(string filePath)
		{
			// Environment variables in the path are expanded, e.g. %TEMP%\r.xml.
			File.WriteAllBytes(Environment.ExpandEnvironmentVariables(filePath), RawData);
		}

		public void SaveToComStream(IStream stream)
		{
			using (var s = new DataStreamFromComStream(stream))
				SaveToStream(s);
		}

		public void SaveToStream(Stream stream)
		{
			// Produces a root element PortalVZPResponse with one Part per entry, carrying Type,
			// Name, Error and ResponseType attributes and the raw reply bytes as base64 text.
			XElement root = new XElement("PortalVZPResponse", new XAttribute("SubmissionId", SubmissionId ?? string.Empty));
			foreach (PortalVZPResponsePart p in _parts)
			{
				XElement part = new XElement("Part", new XAttribute("Type", p.PartType));
				if (p.AttachmentName != null)
					part.Add(new XAttribute("Name", p.AttachmentName));
				if (p.ErrorMessage != null)
					part.Add(new XAttribute("Error", p.ErrorMessage));
				if (p.Response != null)
				{
					// A reply with RawDataLength 0 produces empty text.
					byte[] raw = new byte[p.Response.RawDataLength];
					p.Response.CopyRawDataToBuffer(raw, 0);
					// LoadFromBytes relies on ResponseType to choose the reply class; base64 keeps
					// the bytes intact regardless of their encoding.
					part.Add(new XAttribute("ResponseType", p.Response.SoapResponseType), Convert.ToBase64String(raw));
				}
				root.Add(part);
			}
			// UTF-8 is written without a byte order mark.
			using (XmlWriter w = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new System.Text.UTF8Encoding(false) }))
				root.Save(w);
		}

		public void LoadFromFile(string filePath)
		{
			// Uses the same environment-variable expansion as SaveToFile.
			LoadFromBytes(File.ReadAllBytes(Environment.ExpandEnvironmentVariables(filePath)));
		}

		public void LoadFromComStream(IStream stream)
		{
			using (var s = new DataStreamFromComStream(stream))
				LoadFromStream(s);
		}

		public void LoadFromStream(Stream stream)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				// The whole stream is buffered before parsing.
				stream.CopyTo(ms);
				LoadFromBytes(ms.ToArray());
			}
		}

		private void LoadFromBytes(byte[] rawData)
		{
			XElement root;
			try
			{
				using (MemoryStream ms = new MemoryStream(rawData))
					root = XElement.Load(ms);
			}
			catch (XmlException ex)
			{
				// Malformed XML is reported with the same exception type as a wrong root element.
				throw new InvalidDataException(ex.Message, ex);
			}
			if (root.Name != "PortalVZPResponse")
				throw new InvalidDataException("Not a VZP B2B response: " + root.Name);
			// The existing parts are cleared only after parsing and the root check succeed, so a
			// rejected document leaves the current state unchanged.
			_parts.Clear();
			SubmissionId = (string)root.Attribute("SubmissionId");
			foreach (XElement part in root.Elements("Part"))
			{
				IPortalVzpSubmissionSoapResponse response = null;
				string type = (string)part.Attribute("ResponseType");
				// Parts without ResponseType are error-only parts and get a null Response.
				if (type != null)
				{
					// The element text must be the base64 written by SaveToStream.
					byte[] raw = Convert.FromBase64String(part.Value);
					// odeslaniZprav selects odeslaniZpravSoapResponse and any other enum name
					// selects odesliZpravuSoapResponse; a name outside the enum makes Enum.Parse
					// throw.
					if ((SoapSubmissionResponseType)Enum.Parse(typeof(SoapSubmissionResponseType), type) == SoapSubmissionResponseType.odeslaniZprav)
						response = new odeslaniZpravSoapResponse(raw);
					else
						response = new odesliZpravuSoapResponse(raw);
				}
				// Missing Type, Name or Error attributes become null.
				_parts.Add(new PortalVZPResponsePart
				{
					PartType = (string)part.Attribute("Type"),
					AttachmentName = (string)part.Attribute("Name"),
					ErrorMessage = (string)part.Attribute("Error"),
					Response = response
				});
			}
		}

		#endregion
	}
}
