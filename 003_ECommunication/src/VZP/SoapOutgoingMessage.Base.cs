/*
 * Builds a SOAP envelope as a fresh XmlDocument on every write. The envelope has an empty
 * soap:Header and a soap:Body tagged wsu:Id="Body", which holds the XmlSerializer output of
 * ParameterObjectInternal as set by subclasses. When SigningCertificate is set, Sign adds a
 * wsse:Security header carrying the certificate as a BinarySecurityToken and an XML signature over
 * the body. WsuSignedXml lets the signer find the body through its wsu:Id. Nothing is cached, so
 * ToArray and each WriteToStream rebuild and re-sign the envelope from the current state.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ECommunication.VZP
{
	/// <summary>
	/// Odchozi zprava SOAP pro B2B sluzby VZP: obalka s parametrem v tele a, je-li zadan podpisovy
	/// certifikat, hlavicka WS-Security s certifikatem (BinarySecurityToken) a podpisem tela.
	/// </summary>
	internal abstract class SoapOutgoingMessage
	{
		public const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		public const string WsseNs = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
		public const string WsuNs = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";

		protected SoapOutgoingMessage(string action, string url)
		{
			Action = action;
			Url = url;
		}

		public string Action { get; private set; }

		/// <summary>
		/// Derived only from SigningCertificate; setting that property back to null turns signing
		/// off.
		/// </summary>
		public bool IsSigned { get { return SigningCertificate != null; } }

		public string Url { get; set; }
		protected object ParameterObjectInternal { get; set; }

		/// <summary>
		/// Certifikat s privatnim klicem, kterym se podepisuje telo zpravy; null = bez podpisu.
		/// </summary>
		public X509Certificate2 SigningCertificate { get; set; }

		/// <summary>
		/// Podepise zpravu certifikatem (podpis vznika pri zapisu obalky); okno je vlastnik pripadneho
		/// dialogu uloziste klicu.
		/// </summary>
		public void CreateSignature(X509Certificate2 certificate, IntPtr parentWindow)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");
			// Only stores the certificate; the signature is computed when the envelope is written,
			// so it also covers a parameter set after this call.
			SigningCertificate = certificate;
		}

		public virtual void WriteToStream(Stream stream) { this.WriteToStream(stream, true); }

		/// <summary>
		/// Zapise obalku do proudu; writeXmlDeclaration urcuje, zda zacina deklaraci XML.
		/// </summary>
		public void WriteToStream(Stream stream, bool writeXmlDeclaration)
		{
			XmlDocument doc = CreateEnvelope();
			// UTF8Encoding(false) writes no byte-order mark before the XML.
			XmlWriterSettings ws = new XmlWriterSettings() { Encoding = new UTF8Encoding(false), OmitXmlDeclaration = !writeXmlDeclaration };
			// Disposing the writer flushes it but leaves the stream open, which ToArray relies on
			// to read the buffer afterwards.
			using (XmlWriter w = XmlWriter.Create(stream, ws))
				doc.Save(w);
		}

		public byte[] ToArray()
		{
			using (MemoryStream ms = new MemoryStream())
			{
				WriteToStream(ms);
				return ms.ToArray();
			}
		}

		private XmlDocument CreateEnvelope()
		{
			XmlDocument doc = new XmlDocument() { PreserveWhitespace = true };
			XmlElement env = doc.CreateElement("soap", "Envelope", SoapNs);
			doc.AppendChild(env);
			XmlElement header = doc.CreateElement("soap", "Header", SoapNs);
			env.AppendChild(header);
			XmlElement body = doc.CreateElement("soap", "Body", SoapNs);
			env.SetAttribute("xmlns:wsu", WsuNs);
			// This wsu:Id value is what the "#Body" reference in Sign resolves to.
			body.SetAttributeNode(doc.CreateAttribute("wsu", "Id", WsuNs)).Value = "Body";
			env.AppendChild(body);
			if (ParameterObjectInternal != null)
			{
				XmlDocument p = new XmlDocument();
				// The serializer writes into a separate document, and the writer must be disposed
				// before DocumentElement is read; ImportNode then copies that element into the
				// envelope.
				using (XmlWriter w = p.CreateNavigator().AppendChild())
					new XmlSerializer(ParameterObjectInternal.GetType()).Serialize(w, ParameterObjectInternal);
				body.AppendChild(doc.ImportNode(p.DocumentElement, true));
			}
			// Signing comes last because the digest covers the body as it stands at this point.
			if (SigningCertificate != null)
				Sign(doc, header);
			return doc;
		}

		private void Sign(XmlDocument doc, XmlElement header)
		{
			XmlElement security = doc.CreateElement("wsse", "Security", WsseNs);
			header.AppendChild(security);
			XmlElement token = doc.CreateElement("wsse", "BinarySecurityToken", WsseNs);
			token.SetAttribute("EncodingType", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary");
			token.SetAttribute("ValueType", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3");
			token.SetAttributeNode(doc.CreateAttribute("wsu", "Id", WsuNs)).Value = "X509Token";
			token.InnerText = Convert.ToBase64String(SigningCertificate.RawData);
			security.AppendChild(token);

			WsuSignedXml signed = new WsuSignedXml(doc);
			// Yields null for a certificate without an RSA private key, and ComputeSignature then
			// throws.
			signed.SigningKey = SigningCertificate.GetRSAPrivateKey();
			signed.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
			signed.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;
			Reference reference = new Reference("#Body") { DigestMethod = SignedXml.XmlDsigSHA256Url };
			reference.AddTransform(new XmlDsigExcC14NTransform());
			signed.AddReference(reference);
			// KeyInfo points to the token by its wsu:Id "X509Token" rather than embedding the
			// certificate a second time.
			XmlElement str = doc.CreateElement("wsse", "SecurityTokenReference", WsseNs);
			XmlElement r = doc.CreateElement("wsse", "Reference", WsseNs);
			r.SetAttribute("URI", "#X509Token");
			str.AppendChild(r);
			signed.KeyInfo = new KeyInfo();
			signed.KeyInfo.AddClause(new KeyInfoNode(str));
			signed.ComputeSignature();
			// GetXml builds the Signature element outside the envelope document, so it must be
			// imported; it lands after the token inside wsse:Security.
			security.AppendChild(doc.ImportNode(signed.GetXml(), true));
		}

		/// <summary>
		/// SignedXml, ktery hleda odkazovane prvky i podle atributu wsu:Id.
		/// </summary>
		internal class WsuSignedXml : SignedXml
		{
			public WsuSignedXml(XmlDocument doc) : base(doc) { }

			public override XmlElement GetIdElement(XmlDocument document, string idValue)
			{
				// The base lookup covers plain Id-style attributes. Only if it finds nothing is
				// the first element in document order whose wsu:Id equals idValue returned, e.g.
				// soap:Body for "Body" from the "#Body" reference.
				XmlElement e = base.GetIdElement(document, idValue);
				if (e != null)
					return e;
				XmlNamespaceManager nsm = new XmlNamespaceManager(document.NameTable);
				nsm.AddNamespace("wsu", WsuNs);
				return document.SelectSingleNode("//*[@wsu:Id='" + idValue + "']", nsm) as XmlElement;
			}
		}
	}
}
