/*
 * Holds the PortalZP settings of one insurer, keyed by its trimmed code, and stores only what
 * differs from the application defaults for that code. While a value equals its default, the
 * backing fields for the URLs and UseMailboxes stay null, and their getters then return the
 * current default, so a later change of the default still applies. ReadXml and WriteXml map these
 * fields to attributes and child elements of one element. Because WriteXml uses the backing
 * fields, defaults are never written out, and IsEmpty tells whether anything overrides them.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using valvivex.lib.Certificates;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using ECommunication.VZP;

namespace ECommunication.PortalZP
{
    /// <summary>
    /// Nastaveni PortalZP pro jednu pojistovnu, element "Portal" s atributem "Code". URL se zapisuji
    /// jen lisi-li se od vychozich.
    /// </summary>
    [XmlRoot("Portal", Namespace = "", IsNullable = false)]
    public class PortalZpSpecificSettings : IPortalZpSpecificSettings, IXmlSerializable
    {
        private string _hicCode;
        private string _url;
        private string _responseSignatureCertificateUrl;
        private string _trustedHttpsCertificateDigest;
        private bool? _useMailboxes;

        internal PortalZpSpecificSettings()
        {
        }

        internal PortalZpSpecificSettings(string hicCode)
        {
            // The code is trimmed before it is stored, so " 111 " becomes "111"; null or
            // whitespace-only input throws ArgumentNullException.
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
            return new XmlPersistor<PortalZpSpecificSettings>(this);
        }

        public ICertificateInfo SigningCertificateInfo { get; set; }

        /// <summary>
        /// Varovat pred odeslanim davky pojistencu EU (vychozi hodnota pojistovny).
        /// </summary>
        public bool KDavkaEUWarning
        {
            get
            {
                // Read-only and not persisted: comes from the application defaults for this code,
                // and is false when none exist for it.
                ECommunication.Configuration.PortalZpSpecificDefaults specificDefaults = ApplicationSettings.Instance.Defaults.PortalZP.GetSpecificDefaults(HicCode);
                return specificDefaults != null && specificDefaults.KDavkaEUWarning;
            }
        }

        public string PortalURL
        {
            get { return _url ?? Defaults.GetDefaultUrl(HicCode); }
            // Setting the current default, in any letter case or with surrounding spaces, stores
            // null, so the getter follows later changes of the default.
            set { _url = Differs(value, Defaults.GetDefaultUrl(HicCode)); }
        }

        public string ResponseSignatureCertificateURL
        {
            get { return _responseSignatureCertificateUrl ?? Defaults.GetDefaultResponseSignatureCertificateURL(HicCode); }
            set { _responseSignatureCertificateUrl = Differs(value, Defaults.GetDefaultResponseSignatureCertificateURL(HicCode)); }
        }

        public string TrustedHttpsCertificateDigest
        {
            get { return _trustedHttpsCertificateDigest; }
            // Trimmed; empty or whitespace-only input clears the digest to null, which also leaves
            // out the TrustedHttpsCertificate element on write.
            set { _trustedHttpsCertificateDigest = (value != null && (value = value.Trim()) != string.Empty) ? value : null; }
        }

        /// <summary>
        /// Pouzivat schranky PortalZP; bez nastaveni plati vychozi hodnota pojistovny.
        /// </summary>
        public bool UseMailboxes
        {
            get { return _useMailboxes ?? DefaultUseMailboxes; }
            // Stores null when the value equals the insurer default, so with a default of true,
            // setting true keeps nothing and setting false stores false.
            set { _useMailboxes = value == DefaultUseMailboxes ? (bool?)null : value; }
        }

        private bool DefaultUseMailboxes
        {
            get
            {
                ECommunication.Configuration.PortalZpSpecificDefaults specificDefaults = ApplicationSettings.Instance.Defaults.PortalZP.GetSpecificDefaults(HicCode);
                return specificDefaults != null && specificDefaults.UseMailboxes;
            }
        }

        internal bool IsEmpty
        {
            // True only when no property overrides a default and no signing certificate is set;
            // KDavkaEUWarning is not stored and does not count.
            get { return _useMailboxes == null && _url == null && _responseSignatureCertificateUrl == null && _trustedHttpsCertificateDigest == null && SigningCertificateInfo == null; }
        }

        private static string Differs(string value, string defaultValue)
        {
            if (value != null && (value = value.Trim()) == string.Empty)
                value = null;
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

            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
            // Both are captured before ReadStartElement, because afterwards the reader sits on the
            // next node and they would describe that node instead.
            bool isEmptyNode = reader.IsEmptyElement;
            int startDepth = reader.Depth;

            // The code must be set before the URL setters run, because Differs compares with the
            // defaults looked up by HicCode.
            _hicCode = reader.GetAttribute("Code");
            if (string.IsNullOrWhiteSpace(_hicCode))
                throw new InvalidDataException("Required attribute Code is missing");
            _hicCode = _hicCode.Trim();
            PortalURL = reader.GetAttribute("URL");
            ResponseSignatureCertificateURL = reader.GetAttribute("ResponseSignatureCertificateURL");
            string useMailboxes = reader.GetAttribute("UseMailboxes");
            // Assigned to the field directly, so an explicit value is kept even when it equals the
            // default; text that is not a boolean makes XmlConvert throw a FormatException.
            _useMailboxes = string.IsNullOrWhiteSpace(useMailboxes) ? (bool?)null : XmlConvert.ToBoolean(useMailboxes.Trim());
            // Reset before the children are read, so values from an earlier load do not survive
            // when the element lacks these children.
            TrustedHttpsCertificateDigest = null;
            SigningCertificateInfo = null;

            reader.ReadStartElement();
            if (!isEmptyNode)
            {
                // Loops while inside the Portal element and calls Read only when the reader is not
                // already on an element, because Skip leaves it on the node after the skipped
                // element, which may be the next element.
                while (reader.Depth > startDepth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
                {
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;
                    if (reader.LocalName == "SigningCertificate")
                        SigningCertificateInfo = PortalVzpSpecificSettings.ReadCertificateInfo(reader);
                    else if (reader.LocalName == "TrustedHttpsCertificate")
                    {
                        TrustedHttpsCertificateDigest = reader.GetAttribute("Digest");
                        reader.Skip();
                    }
                    else
                        reader.Skip();
                }
                // Consumes the closing tag of Portal, so the caller's reader continues after this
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

            // Code is always written; the other attributes come from the backing fields, so only
            // values that differ from the defaults appear.
            writer.WriteAttributeString("Code", HicCode);
            if (_url != null)
                writer.WriteAttributeString("URL", _url);
            if (_responseSignatureCertificateUrl != null)
                writer.WriteAttributeString("ResponseSignatureCertificateURL", _responseSignatureCertificateUrl);
            if (_useMailboxes != null)
                writer.WriteAttributeString("UseMailboxes", XmlConvert.ToString(_useMailboxes.Value));
            PortalVzpSpecificSettings.WriteCertificateInfo(writer, "SigningCertificate", SigningCertificateInfo);
            if (TrustedHttpsCertificateDigest != null)
            {
                writer.WriteStartElement("TrustedHttpsCertificate");
                writer.WriteAttributeString("Digest", TrustedHttpsCertificateDigest);
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
