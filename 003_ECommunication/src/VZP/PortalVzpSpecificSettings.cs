/*
 * Holds portal settings for one HicCode, storing only overrides: null or unset fields mean the
 * default is used. Getters fall back to Defaults or to the per-code SpecificDefaults. The URL
 * setters drop values equal to the current default, so a later change of that default still takes
 * effect. ReadXml and WriteXml map the fields to attributes of a "Portal" element, plus child
 * elements for the two certificates and the trusted HTTPS digest. Unset fields are never written.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using valvivex.lib.Certificates;
using VALVIVEX.Tools.Certificates;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;

namespace ECommunication.VZP
{
	/// <summary>
	/// Nastaveni VZP B2B pro jednu pojistovnu, element "Portal" s atributem "Code". Zapisuji se jen
	/// hodnoty odlisne od vychozich (Defaults.xml); certifikaty jako elementy s Issuer a SerialNumber.
	/// </summary>
	[XmlRoot("Portal", Namespace = "", IsNullable = false)]
	public class PortalVzpSpecificSettings : IPortalVzpSpecificSettings, IXmlSerializable
	{
		/// <summary>
		/// Selects which defaults every fallback getter uses; set by the constructor or by the Code
		/// attribute in ReadXml.
		/// </summary>
		private string _hicCode;
		private string _url;
		private string _trustedHttpsCertificateDigest;
		/// <summary>
		/// Nullable fields use null for "not set": the getter falls back to a default and WriteXml
		/// omits the attribute.
		/// </summary>
		private bool? _useAlternativePortal;
		private bool? _kdavka21SendingAlwaisByB2B;
		private string _alternativePortalUrl;
		private string _alternativePortalResponseSignatureCertificateUrl;
		private string _userId;
		private bool? _useMailboxes;
		private bool? _onlyKDAVKASending;
		private bool? _onlyKDAVKASending04;
		private int? _b2bMessageDownloadVersion;
		private int? _b2bSubmissionSendingVersion;
		/// <summary>
		/// A plain int where 0 stands for unset; it is neither written nor counted by IsEmpty.
		/// </summary>
		private int _kdavka21ResponseCodePage;

		/// <summary>
		/// Leaves HicCode null until ReadXml supplies it.
		/// </summary>
		internal PortalVzpSpecificSettings()
		{
		}

		internal PortalVzpSpecificSettings(string hicCode)
		{
			// The code is trimmed, so " 111 " is stored as "111"; null or blank input throws.
			if (hicCode == null || (hicCode = hicCode.Trim()) == string.Empty)
				throw new ArgumentNullException("hicCode");
			_hicCode = hicCode;
		}

		public string HicCode
		{
			get { return _hicCode; }
		}

		public IXmlPersist GetPersistor()
		{
			return new XmlPersistor<PortalVzpSpecificSettings>(this);
		}

		public ICertificateInfo SigningCertificateInfo { get; set; }

		public ICertificateInfo AuthenticationCertificateInfo { get; set; }

		/// <summary>
		/// Protokol spojeni SSL/TLS s B2B (0 = vychozi systemu).
		/// </summary>
		public System.Net.SecurityProtocolType SecurityProtocol { get; set; }

		/// <summary>
		/// Looked up on every read and may be null; the boolean getters below then fall back to
		/// false.
		/// </summary>
		private Configuration.PortalVzpSpecificDefaults SpecificDefaults
		{
			get { return ApplicationSettings.Instance.Defaults.PortalVZP.GetSpecificDefaults(HicCode); }
		}

		public string PortalURL
		{
			get { return _url ?? Defaults.GetDefaultUrlForHealthInsuranceCompany(HicCode); }
			// A value equal to the default, even differing only in case, or a blank value stores
			// null, so the getter follows the default.
			set { _url = Differs(TransformString(value), Defaults.GetDefaultUrlForHealthInsuranceCompany(HicCode)); }
		}

		public string TrustedHttpsCertificateDigest
		{
			get { return _trustedHttpsCertificateDigest; }
			// Trimmed only and not compared with any default.
			set { _trustedHttpsCertificateDigest = TransformString(value); }
		}

		public bool UseAlternativePortal
		{
			get { return _useAlternativePortal ?? Defaults.GetDefaultUseAlternativePortalForHealthInsuranceCompany(HicCode); }
			// Booleans are stored even when they equal the default, so an explicit value is kept
			// and written.
			set { _useAlternativePortal = value; }
		}

		public bool Kdavka21SendingAlwaisByB2B
		{
			get { return _kdavka21SendingAlwaisByB2B ?? Defaults.GetDefaultKdavka21SendingAlwaisByB2B(HicCode); }
			set { _kdavka21SendingAlwaisByB2B = value; }
		}

		public string AlternativePortalURL
		{
			get { return _alternativePortalUrl ?? Defaults.GetDefaultAlternativePortalUrlForHealthInsuranceCompany(HicCode); }
			set { _alternativePortalUrl = Differs(TransformString(value), Defaults.GetDefaultAlternativePortalUrlForHealthInsuranceCompany(HicCode)); }
		}

		public string AlternativePortalResponseSignatureCertificateURL
		{
			get { return _alternativePortalResponseSignatureCertificateUrl ?? Defaults.GetDefaultAlternativePortalResponseSignatureCertificateUrlForHealthInsuranceCompany(HicCode); }
			set { _alternativePortalResponseSignatureCertificateUrl = Differs(TransformString(value), Defaults.GetDefaultAlternativePortalResponseSignatureCertificateUrlForHealthInsuranceCompany(HicCode)); }
		}

		public string UserId
		{
			get { return _userId; }
			set { _userId = TransformString(value); }
		}

		public bool UseMailboxes
		{
			// With no per-code defaults entry the result is false.
			get { return _useMailboxes ?? (SpecificDefaults != null && SpecificDefaults.UseMailboxes); }
			set { _useMailboxes = value; }
		}

		public bool OnlyKDAVKASending
		{
			get { return _onlyKDAVKASending ?? (SpecificDefaults != null && SpecificDefaults.OnlyKDAVKASending); }
			set { _onlyKDAVKASending = value; }
		}

		public bool OnlyKDAVKASending04
		{
			get { return _onlyKDAVKASending04 ?? (SpecificDefaults != null && SpecificDefaults.OnlyKDAVKASending04); }
			set { _onlyKDAVKASending04 = value; }
		}

		public int B2BMessageDownloadVersion
		{
			get { return _b2bMessageDownloadVersion ?? Defaults.GetDefaultB2BMessageDownloadVersionForHealthInsuranceCompany(HicCode); }
			set { _b2bMessageDownloadVersion = value; }
		}

		public int B2BSubmissionSendingVersion
		{
			get { return _b2bSubmissionSendingVersion ?? Defaults.GetDefaultB2BSubmissionSendingVersionForHealthInsuranceCompany(HicCode); }
			set { _b2bSubmissionSendingVersion = value; }
		}

		/// <summary>
		/// 0 znamena kodovou stranku odpovedi podle serveru.
		/// </summary>
		public int KDavka21ResponseCodePage
		{
			get { return _kdavka21ResponseCodePage; }
			set { _kdavka21ResponseCodePage = value; }
		}

		internal bool IsEmpty
		{
			get
			{
				// HicCode is not checked; true only when every override field is unset,
				// SecurityProtocol is 0 and neither certificate is set.
				return _url == null && _trustedHttpsCertificateDigest == null && !_useAlternativePortal.HasValue
					&& !_kdavka21SendingAlwaisByB2B.HasValue && _alternativePortalUrl == null
					&& _alternativePortalResponseSignatureCertificateUrl == null && _userId == null
					&& !_useMailboxes.HasValue && !_onlyKDAVKASending.HasValue && !_onlyKDAVKASending04.HasValue
					&& !_b2bMessageDownloadVersion.HasValue && !_b2bSubmissionSendingVersion.HasValue
					&& _kdavka21ResponseCodePage == 0 && SecurityProtocol == 0 && SigningCertificateInfo == null && AuthenticationCertificateInfo == null;
			}
		}

		/// <summary>
		/// Example: "  " becomes null and " a " becomes "a".
		/// </summary>
		private static string TransformString(string s)
		{
			if (s != null && (s = s.Trim()) == string.Empty)
				s = null;
			return s;
		}

		private static string Differs(string value, string defaultValue)
		{
			return string.Equals(value, defaultValue, StringComparison.InvariantCultureIgnoreCase) ? null : value;
		}

		#region IXmlSerializable Members

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// MoveToContent skips the declaration, comments and whitespace up to the element.
			XmlNodeType nodeType = reader.MoveToContent();
			if (nodeType != XmlNodeType.Element)
				throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
			// Captured before ReadStartElement, because afterwards the reader sits on the content.
			bool isEmptyNode = reader.IsEmptyElement;
			int startDepth = reader.Depth;

			// Code is required; a missing or blank value throws.
			_hicCode = reader.GetAttribute("Code");
			if (string.IsNullOrWhiteSpace(_hicCode))
				throw new InvalidDataException("Required attribute Code is missing");
			_hicCode = _hicCode.Trim();
			// The string values go through the property setters, so trimming and the default
			// comparison apply exactly as for programmatic sets.
			PortalURL = reader.GetAttribute("URL");
			// Booleans and integers go straight to the fields, so values equal to defaults are
			// kept as overrides.
			_useAlternativePortal = ReadBool(reader, "UseAlternativePortal");
			_kdavka21SendingAlwaisByB2B = ReadBool(reader, "Kdavka21SendingAlwaisByB2B");
			AlternativePortalURL = reader.GetAttribute("AlternativePortalURL");
			AlternativePortalResponseSignatureCertificateURL = reader.GetAttribute("AlternativePortalResponseSignatureCertificateURL");
			UserId = reader.GetAttribute("UserId");
			_useMailboxes = ReadBool(reader, "UseMailboxes");
			_onlyKDAVKASending = ReadBool(reader, "OnlyKDAVKASending");
			_onlyKDAVKASending04 = ReadBool(reader, "OnlyKDAVKASending04");
			_b2bMessageDownloadVersion = ReadInt(reader, "B2BMessageDownloadVersion");
			_b2bSubmissionSendingVersion = ReadInt(reader, "B2BSubmissionSendingVersion");
			_kdavka21ResponseCodePage = ReadInt(reader, "KDavka21ResponseCodePage") ?? 0;
			// The int is cast to the enum; a missing attribute gives 0, the system default.
			SecurityProtocol = (System.Net.SecurityProtocolType)(ReadInt(reader, "SecurityProtocol") ?? 0);
			// Reset so values from an earlier read are not carried over; the child elements below
			// set them again.
			TrustedHttpsCertificateDigest = null;
			SigningCertificateInfo = null;
			AuthenticationCertificateInfo = null;

			// For an empty element this moves past it entirely, which is why the loop is guarded.
			reader.ReadStartElement();
			if (!isEmptyNode)
			{
				// Skip already leaves the reader on the next node, so Read is called only when the
				// current node is not an element; otherwise a sibling element right after a
				// skipped one would be lost.
				while (reader.Depth > startDepth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
				{
					if (reader.NodeType != XmlNodeType.Element)
						continue;
					switch (reader.LocalName)
					{
						case "SigningCertificate":
							SigningCertificateInfo = ReadCertificateInfo(reader);
							break;
						case "AuthenticationCertificate":
							AuthenticationCertificateInfo = ReadCertificateInfo(reader);
							break;
						case "TrustedHttpsCertificate":
							// Goes through the setter, so a blank digest becomes null.
							TrustedHttpsCertificateDigest = reader.GetAttribute("Digest");
							reader.Skip();
							break;
						default:
							// Unknown elements are skipped whole together with their content.
							reader.Skip();
							break;
					}
				}
				// Consumes the closing Portal tag so the caller's reader continues after this
				// element.
				nodeType = reader.MoveToContent();
				if (nodeType == XmlNodeType.EndElement)
					reader.ReadEndElement();
			}
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			// Only attributes are written here, onto the element the serializer has already
			// opened; Code is always present.
			writer.WriteAttributeString("Code", HicCode);
			// The raw fields are used rather than the getters, so defaults are never written.
			WriteIfSet(writer, "URL", _url);
			WriteIfSet(writer, "UseAlternativePortal", _useAlternativePortal);
			WriteIfSet(writer, "Kdavka21SendingAlwaisByB2B", _kdavka21SendingAlwaisByB2B);
			WriteIfSet(writer, "AlternativePortalURL", _alternativePortalUrl);
			WriteIfSet(writer, "AlternativePortalResponseSignatureCertificateURL", _alternativePortalResponseSignatureCertificateUrl);
			WriteIfSet(writer, "UserId", _userId);
			WriteIfSet(writer, "UseMailboxes", _useMailboxes);
			WriteIfSet(writer, "OnlyKDAVKASending", _onlyKDAVKASending);
			WriteIfSet(writer, "OnlyKDAVKASending04", _onlyKDAVKASending04);
			if (_b2bMessageDownloadVersion.HasValue)
				writer.WriteAttributeString("B2BMessageDownloadVersion", XmlConvert.ToString(_b2bMessageDownloadVersion.Value));
			if (_b2bSubmissionSendingVersion.HasValue)
				writer.WriteAttributeString("B2BSubmissionSendingVersion", XmlConvert.ToString(_b2bSubmissionSendingVersion.Value));
			// Written only when nonzero, matching ReadXml's fallback to 0.
			if (_kdavka21ResponseCodePage != 0)
				writer.WriteAttributeString("KDavka21ResponseCodePage", XmlConvert.ToString(_kdavka21ResponseCodePage));
			if (SecurityProtocol != 0)
				writer.WriteAttributeString("SecurityProtocol", XmlConvert.ToString((int)SecurityProtocol));

			// Child elements come after all attributes, because XmlWriter cannot add attributes
			// once content has started.
			WriteCertificateInfo(writer, "SigningCertificate", SigningCertificateInfo);
			WriteCertificateInfo(writer, "AuthenticationCertificate", AuthenticationCertificateInfo);
			if (TrustedHttpsCertificateDigest != null)
			{
				writer.WriteStartElement("TrustedHttpsCertificate");
				writer.WriteAttributeString("Digest", TrustedHttpsCertificateDigest);
				writer.WriteEndElement();
			}
		}

		#endregion

		private static bool? ReadBool(XmlReader reader, string name)
		{
			string v = reader.GetAttribute(name);
			// XmlConvert accepts "true", "false", "1" and "0", so " true " gives true; other text
			// throws FormatException, and blank gives null.
			return string.IsNullOrWhiteSpace(v) ? (bool?)null : XmlConvert.ToBoolean(v.Trim());
		}

		private static int? ReadInt(XmlReader reader, string name)
		{
			string v = reader.GetAttribute(name);
			// Blank gives null; non-integer text throws FormatException.
			return string.IsNullOrWhiteSpace(v) ? (int?)null : XmlConvert.ToInt32(v.Trim());
		}

		private static void WriteIfSet(XmlWriter writer, string name, string value)
		{
			if (value != null)
				writer.WriteAttributeString(name, value);
		}

		private static void WriteIfSet(XmlWriter writer, string name, bool? value)
		{
			if (value.HasValue)
				writer.WriteAttributeString(name, XmlConvert.ToString(value.Value));
		}

		internal static ICertificateInfo ReadCertificateInfo(XmlReader reader)
		{
			string issuer = reader.GetAttribute("Issuer");
			string serial = reader.GetAttribute("SerialNumber");
			// The element is skipped before the checks, so the reader advances even when null is
			// returned.
			reader.Skip();
			// If either part is missing, the certificate is treated as not set.
			if (string.IsNullOrEmpty(issuer) || string.IsNullOrEmpty(serial))
				return null;
			return new CertificateInfo(issuer, serial);
		}

		internal static void WriteCertificateInfo(XmlWriter writer, string elementName, ICertificateInfo info)
		{
			// A null certificate writes nothing, and ReadXml then leaves the property null.
			if (info == null)
				return;
			writer.WriteStartElement(elementName);
			writer.WriteAttributeString("Issuer", info.Issuer);
			writer.WriteAttributeString("SerialNumber", info.SerialNumber);
			writer.WriteEndElement();
		}
	}
}
