/*
 * Holds the PortalZP settings: the per-insurer Portal entries, SMS login data, authentication
 * type, mailbox timeout and a warning switch, plus an SMS ticket collection. The Save and Load
 * methods all use a persistor over this instance in UTF-8. ReadXml and WriteXml define the format:
 * scalar values are attributes written only when they differ from Defaults, and each non-empty
 * per-insurer entry is a child Portal element. The SMS password is kept in the field only as long
 * as it has not gone to the Alcatraz service. WriteXml and MovePasswordsToAlcatraz move it there,
 * and GetCredentials reads it back from there. The ticket collection is never read, written or
 * cleared by this class.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using VALVIVEX.Tools.Alcatraz;
using VALVIVEX.Tools.Helpers;
using VALVIVEX.Tools.XML;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace ECommunication.PortalZP
{
    /// <summary>
    /// Nastaveni PortalZP, element "PortalZP": zpusob prihlaseni, SMS login a heslo (bez Alcatrazu)
    /// a element "Portal" pro kazdou pojistovnu.
    /// </summary>
    [XmlRoot("PortalZP", Namespace = "", IsNullable = false)]
    public class PortalZpSettings : IPortalZpSettings, IXmlSerializable
    {
        /// <summary>
        /// The key under which the login and password are stored in the Alcatraz service.
        /// GetCredentials, MovePasswordsToAlcatraz and WriteXml all use it, so changing it makes
        /// earlier stored passwords unreachable.
        /// </summary>
        internal const string SmsAlcatrazTarget = "EDA:PortalZP:SMS";

        private PortalZpSpecificSettingsCollection _specSettings = new PortalZpSpecificSettingsCollection();
        /// <summary>
        /// Neither Clear, IsEmpty, ReadXml nor WriteXml touch this collection, so it survives a
        /// reload and is not part of the XML.
        /// </summary>
        private SmsAuthenticationTicketCollection _tickets = new SmsAuthenticationTicketCollection();
        private bool _suppressCngProviderWarning;
        private int _mailboxRequestTimeout;
        private PortalZPAuthenticationType _authenticationType;
        private string _smsLogin;
        private string _smsPassword;

        internal PortalZpSettings()
        {
            Clear();
        }

        internal bool IsEmpty
        {
            get
            {
                // Each field is compared with the value for which WriteXml skips it, so true means
                // WriteXml would write no attribute. The tickets are not considered.
                return _specSettings.IsEmpty && _suppressCngProviderWarning == Defaults.DefaultSuppressCngProviderWarning && _mailboxRequestTimeout == Defaults.DefaultMailboxRequestTimeout
                    && _authenticationType == Defaults.DefaultAuthenticationType && _smsLogin == null && _smsPassword == null;
            }
        }

        internal void Clear()
        {
            // This resets every value that ReadXml reads, so loading replaces the settings instead
            // of merging them. Attributes that are absent then keep these defaults.
            _specSettings.Clear();
            _suppressCngProviderWarning = Defaults.DefaultSuppressCngProviderWarning;
            _mailboxRequestTimeout = Defaults.DefaultMailboxRequestTimeout;
            _authenticationType = Defaults.DefaultAuthenticationType;
            _smsLogin = null;
            _smsPassword = null;
        }

        public PortalZpSpecificSettingsCollection SpecificSettings
        {
            get { return _specSettings; }
        }

        IPortalZpSpecificSettingsCollection IPortalZpSettings.SpecificSettings
        {
            get { return SpecificSettings; }
        }

        public PortalZpSpecificSettings GetOrCreateSpecificPortalSettings(string hicCode)
        {
            // The code is trimmed before the lookup, so " 111 " and "111" reach the same entry.
            // Null or all-whitespace input throws ArgumentNullException.
            if (hicCode == null || (hicCode = hicCode.Trim()) == string.Empty)
                throw new ArgumentNullException("hicCode");
            PortalZpSpecificSettings spec = _specSettings.Find(hicCode);
            // A missing entry is added to the collection, so later calls with the same code return
            // this same object.
            if (spec == null)
            {
                spec = new PortalZpSpecificSettings(hicCode);
                _specSettings.Add(spec);
            }
            return spec;
        }

        IPortalZpSpecificSettings IPortalZpSettings.GetOrCreateSpecificPortalSettings(string hicCode)
        {
            return GetOrCreateSpecificPortalSettings(hicCode);
        }

        public bool SuppressCngProviderWarning
        {
            get { return _suppressCngProviderWarning; }
            set { _suppressCngProviderWarning = value; }
        }

        /// <summary>
        /// Timeout pozadavku na schranky PortalZP v sekundach.
        /// </summary>
        public int MailboxRequestTimeout
        {
            get { return _mailboxRequestTimeout; }
            set { _mailboxRequestTimeout = value; }
        }

        public PortalZPAuthenticationType AuthenticationType
        {
            get { return _authenticationType; }
            set { _authenticationType = value; }
        }

        public string SmsAuthenticationLogin
        {
            get { return _smsLogin; }
            // The login is trimmed, and an empty or all-whitespace value is stored as null, so
            // IsEmpty and WriteXml treat it as absent.
            set { _smsLogin = (value != null && (value = value.Trim()) != string.Empty) ? value : null; }
        }

        [Obsolete("For backward compatibility only. Use ApplicationSettings.AlcatrazService instead.")]
        public string SmsAuthenticationPassword
        {
            get { return _smsPassword; }
            // Only null and an empty string become null. Unlike the login, the value is not
            // trimmed, so a whitespace-only password is kept.
            set { _smsPassword = string.IsNullOrEmpty(value) ? null : value; }
        }

        /// <summary>
        /// Prihlaseni k zadosti o SMS kod: heslo z Alcatrazu, neni-li ulozeno v nastaveni.
        /// </summary>
        public void GetCredentials(out string login, out string password)
        {
            // The login always comes from the settings. A password kept in the settings takes
            // precedence, and the Alcatraz service is asked only when there is none and the
            // service exists. The password may still come back null.
            login = SmsAuthenticationLogin;
            password = _smsPassword;
            IAlcatrazService alcatrazService = ApplicationSettings.Instance.AlcatrazService;
            if (password == null && alcatrazService != null)
            {
                ISimpleCredential credential = alcatrazService.LoadCredential(SmsAlcatrazTarget);
                if (credential != null)
                    password = credential.Password;
            }
        }

        public SmsAuthenticationTicketCollection SmsAuthenticationTickets
        {
            get { return _tickets; }
        }

        ISmsAuthenticationTicketCollection IPortalZpSettings.SmsAuthenticationTickets
        {
            get { return SmsAuthenticationTickets; }
        }

        /// <summary>
        /// Presune heslo SMS prihlaseni do Alcatrazu; vraci pocet presunutych hesel.
        /// </summary>
        internal int MovePasswordsToAlcatraz()
        {
            IAlcatrazService alcatrazService = ApplicationSettings.Instance.AlcatrazService;
            // A missing service throws even when there is no password to move.
            if (alcatrazService == null)
                throw new InvalidOperationException("Alcatraz service is not initialized.");
            if (string.IsNullOrEmpty(_smsPassword))
                return 0;
            // The stored login may be null. Clearing the field afterwards means later writes no
            // longer put the password into the XML, so the return value is only ever 0 or 1.
            alcatrazService.SaveCredential(SmsAlcatrazTarget, SmsAuthenticationLogin, _smsPassword);
            _smsPassword = null;
            return 1;
        }

        public IXmlPersist GetPersistor()
        {
            return new XmlPersistor<PortalZpSettings>(this);
        }

        public void SaveToFile(string filePath)
        {
            // The path is trimmed before use. Every save and load variant uses UTF-8.
            if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
                throw new ArgumentNullException("filePath");
            GetPersistor().SaveToFile(filePath, Encoding.UTF8.CodePage);
        }

        public void SaveToComStream(IStream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            GetPersistor().SaveToComStream(stream, Encoding.UTF8.CodePage);
        }

        public void SaveToStream(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            GetPersistor().SaveToStream(stream, Encoding.UTF8);
        }

        public string ToXml()
        {
            IXmlPersist persistor = GetPersistor();
            // Leaves out the XML declaration, so the result can be embedded in other XML.
            persistor.OmitXmlDeclaration = true;
            return persistor.ToXml();
        }

        public void LoadFromFile(string filePath)
        {
            if (filePath == null || (filePath = filePath.Trim()) == string.Empty)
                throw new ArgumentNullException("filePath");
            GetPersistor().LoadFromFile(filePath, Encoding.UTF8);
        }

        public void LoadFromComStream(IStream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            GetPersistor().LoadFromComStream(stream, Encoding.UTF8.CodePage);
        }

        public void LoadFromStream(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            GetPersistor().LoadFromStream(stream, Encoding.UTF8);
        }

        public void FromXml(string xml)
        {
            if (xml == null || (xml = xml.Trim()) == string.Empty)
                throw new ArgumentNullException("xml");
            GetPersistor().FromXml(xml);
        }

        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // The reader must be on an element once MoveToContent has run, and any other node type
            // throws InvalidDataException. Attributes are read before ReadStartElement because
            // they are only available on the start element.
            if (reader == null)
                throw new ArgumentNullException("reader");

            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
                throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
            // ReadStartElement consumes an empty element completely, so emptiness and depth must
            // be captured before it runs.
            bool isEmptyNode = reader.IsEmptyElement;
            int startDepth = reader.Depth;

            // Clear runs first, so every attribute that is missing means its default.
            Clear();
            string v = reader.GetAttribute("SuppressCngProviderWarning");
            if (!string.IsNullOrWhiteSpace(v))
                _suppressCngProviderWarning = XmlConvert.ToBoolean(v.Trim());
            v = reader.GetAttribute("MailboxRequestTimeout");
            if (!string.IsNullOrWhiteSpace(v))
                _mailboxRequestTimeout = XmlConvert.ToInt32(v.Trim());
            v = reader.GetAttribute("AuthenticationType");
            if (!string.IsNullOrWhiteSpace(v))
                _authenticationType = (PortalZPAuthenticationType)Enum.Parse(typeof(PortalZPAuthenticationType), v.Trim(), true);
            // Going through the property trims the login and turns blank into null.
            SmsAuthenticationLogin = reader.GetAttribute("SmsAuthenticationLogin");
            v = reader.GetAttribute("SmsAuthenticationPassword");
            _smsPassword = string.IsNullOrEmpty(v) ? null : v;

            reader.ReadStartElement();
            if (!isEmptyNode)
            {
                // The loop stays inside the root element. When the reader already sits on an
                // element, left there by the previous child's load or by Skip, Read is not called,
                // because calling it would jump over that sibling. At the end of input Read
                // returns false and the loop stops.
                while (reader.Depth > startDepth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
                {
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;
                    if (reader.LocalName == "Portal")
                    {
                        var spec = new PortalZpSpecificSettings();
                        spec.GetPersistor().LoadFromReader(reader);
                        // Empty Portal elements are dropped here, so a read followed by a write
                        // does not reproduce them.
                        if (!spec.IsEmpty)
                            _specSettings.Add(spec);
                    }
                    else
                        reader.Skip();
                }
                nodeType = reader.MoveToContent();
                // Consuming the root end element leaves the reader after this element for the
                // caller.
                if (nodeType == XmlNodeType.EndElement)
                    reader.ReadEndElement();
            }
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            // Values equal to the defaults are not written. Reading them back gives the same
            // values through Clear, for example an unchanged timeout leaves no attribute and loads
            // as the default again.
            if (_suppressCngProviderWarning != Defaults.DefaultSuppressCngProviderWarning)
                writer.WriteAttributeString("SuppressCngProviderWarning", XmlConvert.ToString(_suppressCngProviderWarning));
            if (_mailboxRequestTimeout != Defaults.DefaultMailboxRequestTimeout)
                writer.WriteAttributeString("MailboxRequestTimeout", XmlConvert.ToString(_mailboxRequestTimeout));
            if (_authenticationType != Defaults.DefaultAuthenticationType)
                writer.WriteAttributeString("AuthenticationType", _authenticationType.ToString());
            if (_smsLogin != null)
                writer.WriteAttributeString("SmsAuthenticationLogin", _smsLogin);
            // With the service present, the field keeps the password, so every later write,
            // including ToXml, stores it in the service again.
            if (_smsPassword != null)
            {
                // S Alcatrazem se heslo do souboru nepise, ale ulozi se do nej.
                if (ApplicationSettings.Instance.AlcatrazService == null)
                    writer.WriteAttributeString("SmsAuthenticationPassword", _smsPassword);
                else
                    ApplicationSettings.Instance.AlcatrazService.SaveCredential(SmsAlcatrazTarget, SmsAuthenticationLogin, _smsPassword);
            }
            // Each non-empty entry writes its own Portal element through its own persistor into
            // this writer, which matches what ReadXml accepts.
            foreach (PortalZpSpecificSettings spec in _specSettings)
                if (!spec.IsEmpty)
                    spec.GetPersistor().SaveToWriter(writer);
        }

        #endregion
    }
}
