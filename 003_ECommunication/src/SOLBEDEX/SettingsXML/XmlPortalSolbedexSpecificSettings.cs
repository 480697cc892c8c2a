/*
 * Models one Portal element: a company Code plus an optional URL, a trusted certificate and
 * credential attributes. The URL is kept apart from its default. The public URL falls back to the
 * company default, while the URL attribute is written only when it differs from that default.
 * IsEmpty and ClearEmptyNodes let the parent list drop entries that hold nothing beyond the code.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using System.Text;
using VALVIVEX.Tools.Exceptions;

using StringBuilder = System.Text.StringBuilder;

namespace ECommunication.SOLBEDEX.SettingsXML
{
    [Serializable]
    [XmlRoot("Portal", Namespace = "", IsNullable = false)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated class - should have high coupling")]
    public class XmlPortalSolbedexSpecificSettings
    {
        [XmlAttribute]
        public string Code
        { get; set; }

        /// <summary>
        /// Null means no override, because the setters never store blank or whitespace-only text.
        /// </summary>
        private string _url;

        [XmlIgnore]
        public string URL
        {
            // Example: with _url null, URL returns GetDefaultUrl(Code); setting it to "  " stores
            // null again, so the default comes back.
            get { return string.IsNullOrEmpty(_url) ? GetDefaultUrl(Code) : _url; }
            set
            {
                if (value != null && (value = value.Trim()) != string.Empty)
                    _url = value;
                else
                    _url = null;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAttribute("URL")]
        public string SerializedURL
        {
            get
            {
                // The comparison ignores case, so an override that differs from the default only
                // in letter case is also left out of the XML.
                if (IsDefaultUrl(_url, Code))
                    return null;
                else
                    return _url;
            }
            set
            {
                if (value != null && (value = value.Trim()) != string.Empty)
                    _url = value;
                else
                    _url = null;
            }
        }

        private bool IsDefaultUrl(string url, string companyCode)
        {
            string defaultUrl = GetDefaultUrl(companyCode);
            return string.Equals(url, defaultUrl, StringComparison.InvariantCultureIgnoreCase);
        }

        private string GetDefaultUrl(string companyCode)
        {
            return Defaults.GetDefaultUrlForHealthInsuranceCompany(companyCode);
        }

        [XmlElement("TrustedHttpsCertificate")]
        public XmlTrustedHttpsCertificate TrustedHttpsCertificate
        { get; set; }

        [XmlAttribute("PIN")]
        public string PIN
        { get; set; }

        [XmlAttribute("PIN2")]
        public string PIN2
        { get; set; }

        [XmlAttribute("Password")]
        public string Password
        { get; set; }

        [XmlAttribute("Email")]
        public string Email
        { get; set; }

        [XmlIgnore]
        internal bool IsEmpty
        {
            get
            {
                // URL is tested here, not _url, so an unset URL resolves to the default and passes
                // this check.
                return
                    IsDefaultUrl(URL, Code)
                   && (TrustedHttpsCertificate == null || TrustedHttpsCertificate.IsEmpty)
                   && string.IsNullOrEmpty(PIN)
                   && string.IsNullOrEmpty(PIN2)
                   && string.IsNullOrEmpty(Password)
                   && string.IsNullOrEmpty(Email)
                   ;
            }
        }

        internal void ClearEmptyNodes()
        {
            // An empty certificate element is dropped rather than written.
            if (TrustedHttpsCertificate != null && TrustedHttpsCertificate.IsEmpty)
                TrustedHttpsCertificate = null;

            // Empty strings become null so XmlSerializer leaves the attribute out instead of
            // writing an empty one.
            if (PIN == string.Empty)
                PIN = null;
            if (PIN2 == string.Empty)
                PIN2 = null;
            if (Password == string.Empty)
                Password = null;
            if (Email == string.Empty)
                Email = null;
        }
    }
}
