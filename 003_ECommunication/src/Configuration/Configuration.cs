/*
 * Describes the built-in default settings as a System.Configuration section tree and fills that
 * tree from an XML resource embedded in the assembly. Defaults loads the resource in its
 * constructor, finds the eCommunicationDefaults element and passes it to the framework's
 * DeserializeElement. That call populates the nested elements: shared settings under Common and
 * one element per portal. Common and each portal element hold a collection of per-code entries
 * keyed by Code, and their GetSpecificDefaults forwards to that collection's linear lookup. Once
 * loading ends, the root section reports itself as read-only.
 */
using System;
using System.Configuration;
using System.Xml;
using System.Reflection;
using System.IO;
using ECommunication.PortalZP;

namespace ECommunication.Configuration
{
    /// <summary>
    /// Root section of the defaults tree. It fills itself from the embedded resource during
    /// construction, so a plain new Defaults() gives the populated tree without any application
    /// config file.
    /// </summary>
    internal class Defaults : ConfigurationSection
    {
        public Defaults()
        {
            // Loading runs during construction, so every property below is populated before the
            // caller receives the instance.
            InitializeDefault();
        }

        /// <summary>
        /// Overrides the framework's default-initialisation hook so that it deserializes the
        /// embedded XML instead of leaving the properties at their attribute defaults.
        /// </summary>
        protected override void InitializeDefault()
        {
            // The Type overload scopes the resource name by the namespace of the instance's type,
            // so Defaults.xml has to be embedded under that namespace. If no such resource exists,
            // the stream is null and XmlReader.Create throws.
            using (Stream defaultsStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(GetType(),
                "Defaults.xml"))
            {
                using (XmlReader defaultsReader = XmlReader.Create(defaultsStream))
                {
                    // Reads forward node by node until the first eCommunicationDefaults element.
                    // Anything before it, such as the XML declaration or comments, is passed over.
                    while (defaultsReader.Read())
                    {
                        if (defaultsReader.NodeType == XmlNodeType.Element &&
                            defaultsReader.LocalName == "eCommunicationDefaults")
                        {
                            // Reads the element's attributes and children into this section's
                            // properties. The second argument, serializeCollectionKey, is false,
                            // so the whole element is read rather than only the collection keys.
                            DeserializeElement(defaultsReader, false);
                            // Stops at the first match, so any later eCommunicationDefaults
                            // element in the resource is ignored.
                            break;
                        }
                    }
                    // Set even when no matching element was found. In that case the section keeps
                    // its attribute defaults and still becomes read-only.
                    _loaded = true;
                }
            }
        }

        /// <summary>
        /// Ties the read-only state to _loaded instead of the framework's own flag. The section
        /// stays writable while DeserializeElement runs and reports read-only afterwards.
        /// </summary>
        public override bool IsReadOnly()
        {
            return _loaded;
        }

        /// <summary>
        /// Read-only only once loaded: Mono's DeserializeElement cannot fill the collections of a
        /// section that is read-only while it loads.
        /// </summary>
        private bool _loaded;

        /// <summary>
        /// Maps the child element of the same name to a typed element. Like every property in this
        /// tree, it reads and writes through the base indexer's property bag under that name.
        /// </summary>
        [ConfigurationProperty("Common")]
        public CommonDefaults Common
        {
            get { return (CommonDefaults)this["Common"]; }
            set { this["Common"] = value; }
        }

        /// <summary>
        /// Settings for the ZP portal, read from the PortalZP child element.
        /// </summary>
        [ConfigurationProperty("PortalZP")]
        public PortalZpDefaults PortalZP
        {
            get { return (PortalZpDefaults)this["PortalZP"]; }
            set { this["PortalZP"] = value; }
        }

        /// <summary>
        /// Settings for the SOLBEDEX portal, read from the PortalSOLBEDEX child element.
        /// </summary>
        [ConfigurationProperty("PortalSOLBEDEX")]
        public PortalSolbedexDefaults PortalSOLBEDEX
        {
            get { return (PortalSolbedexDefaults)this["PortalSOLBEDEX"]; }
            set { this["PortalSOLBEDEX"] = value; }
        }

        /// <summary>
        /// Settings for the VZP portal, read from the PortalVZP child element.
        /// </summary>
        [ConfigurationProperty("PortalVZP")]
        public PortalVzpDefaults PortalVZP
        {
            get { return (PortalVzpDefaults)this["PortalVZP"]; }
            set { this["PortalVZP"] = value; }
        }

        /// <summary>
        /// Settings for the PVZP portal, read from the PortalPVZP child element.
        /// </summary>
        [ConfigurationProperty("PortalPVZP")]
        public PortalPvzpDefaults PortalPVZP
        {
            get { return (PortalPvzpDefaults)this["PortalPVZP"]; }
            set { this["PortalPVZP"] = value; }
        }
    }

    /// <summary>
    /// Portal-independent settings, together with a collection of per-code entries keyed by Code.
    /// </summary>
    internal class CommonDefaults : ConfigurationElement
    {
        [ConfigurationProperty("BookOfSubmissions")]
        public BookOfSubmissionsDefaults BookOfSubmissions
        {
            get { return (BookOfSubmissionsDefaults)this["BookOfSubmissions"]; }
            set { this["BookOfSubmissions"] = value; }
        }

        [ConfigurationProperty("MailboxMessages")]
        public MailboxMessagesDefaults MailboxMessages
        {
            get { return (MailboxMessagesDefaults)this["MailboxMessages"]; }
            set { this["MailboxMessages"] = value; }
        }

        [ConfigurationProperty("BatchExportSettings")]
        public BatchExportSettingsDefaults BatchExportSettings
        {
            get { return (BatchExportSettingsDefaults)this["BatchExportSettings"]; }
            set { this["BatchExportSettings"] = value; }
        }

        [ConfigurationProperty("Certificates")]
        public CertificatesDefaults Certificates
        {
            get { return (CertificatesDefaults)this["Certificates"]; }
            set { this["Certificates"] = value; }
        }

        [ConfigurationProperty("Communication")]
        public CommunicationDefaults Communication
        {
            get { return (CommunicationDefaults)this["Communication"]; }
            set { this["Communication"] = value; }
        }

        /// <summary>
        /// Marked as the default collection, so add entries placed directly inside this element
        /// fill it. The property has no setter because the framework creates the collection
        /// instance and fills it during deserialization.
        /// </summary>
        [ConfigurationProperty("hics", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof (CommonSpecificDefaults))]
        public CommonSpecificDefaultsCollection SpecificSettings
        {
            get { return (CommonSpecificDefaultsCollection)this["hics"]; }
        }

        /// <summary>
        /// Pass-through to the collection lookup. It keeps the same behaviour: a null or empty code
        /// throws, and an unknown code returns null.
        /// </summary>
        public CommonSpecificDefaults GetSpecificDefaults(string hicCode)
        {
            return SpecificSettings.GetSpecificDefaults(hicCode);
        }

        [ConfigurationProperty("FDavkaTypeRules")]
        [ConfigurationCollection(typeof(FDavkaTypeRuleElementCollection))]
        public FDavkaTypeRuleElementCollection FDavkaTypeRules
        {
            get { return (FDavkaTypeRuleElementCollection)this["FDavkaTypeRules"]; }
        }
    }

    /// <summary>
    /// ZP portal settings: scalar switches, the CommonZone endpoints, and a per-code collection.
    /// Each value comes from an attribute or child element of the same name.
    /// </summary>
    internal class PortalZpDefaults : ConfigurationElement
    {
        [ConfigurationProperty("SuppressCngProviderWarning")]
        public bool SuppressCngProviderWarning
        {
            get { return (bool)this["SuppressCngProviderWarning"]; }
            set { this["SuppressCngProviderWarning"] = value; }
        }

        [ConfigurationProperty("MailboxRequestTimeout")]
        public int MailboxRequestTimeout
        {
            get { return (int)this["MailboxRequestTimeout"]; }
            set { this["MailboxRequestTimeout"] = value; }
        }

        [ConfigurationProperty("AllowExpiredClientCertificate")]
        public bool AllowExpiredClientCertificate
        {
            get { return (bool)this["AllowExpiredClientCertificate"]; }
            set { this["AllowExpiredClientCertificate"] = value; }
        }

        /// <summary>
        /// Enum-typed attribute. The framework converts the XML text to PortalZPAuthenticationType,
        /// so the text must name a member of that enum or deserialization fails.
        /// </summary>
        [ConfigurationProperty("AuthenticationType")]
        public PortalZPAuthenticationType AuthenticationType
        {
            get { return (PortalZPAuthenticationType)this["AuthenticationType"]; }
            set { this["AuthenticationType"] = value; }
        }

        [ConfigurationProperty("SmsCodeExpiration")]
        public int SmsCodeExpiration
        {
            get { return (int)this["SmsCodeExpiration"]; }
            set { this["SmsCodeExpiration"] = value; }
        }

        [ConfigurationProperty("SubmissionAbortOfferTimeout")]
        public int SubmissionAbortOfferTimeout
        {
            get { return (int)this["SubmissionAbortOfferTimeout"]; }
            set { this["SubmissionAbortOfferTimeout"] = value; }
        }

        /// <summary>
        /// Converted from attribute text to ResponseSignatureVerificationType in the same way as
        /// AuthenticationType.
        /// </summary>
        [ConfigurationProperty("ResponseSignatureVerification")]
        public ResponseSignatureVerificationType ResponseSignatureVerification
        {
            get { return (ResponseSignatureVerificationType)this["ResponseSignatureVerification"]; }
            set { this["ResponseSignatureVerification"] = value; }
        }

        /// <summary>
        /// Nested element holding production and test endpoint URLs that are shared rather than per
        /// code.
        /// </summary>
        [ConfigurationProperty("CommonZone")]
        public PortalZpCommonZoneDefaults CommonZone
        {
            get { return (PortalZpCommonZoneDefaults)this["CommonZone"]; }
            set { this["CommonZone"] = value; }
        }

        /// <summary>
        /// Per-code ZP entries, read from add entries placed directly inside PortalZP because this
        /// is the default collection.
        /// </summary>
        [ConfigurationProperty("hics", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(PortalZpSpecificDefaults))]
        public PortalZpSpecificDefaultsCollection SpecificSettings
        {
            get { return (PortalZpSpecificDefaultsCollection)this["hics"]; }
        }

        /// <summary>
        /// Delegates to the collection lookup, so callers must handle a null result for a code that
        /// has no entry.
        /// </summary>
        public PortalZpSpecificDefaults GetSpecificDefaults(string hicCode)
        {
            return SpecificSettings.GetSpecificDefaults(hicCode);
        }
    }

    /// <summary>
    /// All four attributes are IsRequired. When this element is deserialized, a missing attribute
    /// raises a configuration error instead of leaving an empty string.
    /// </summary>
    internal class PortalZpCommonZoneDefaults : ConfigurationElement
    {
        [ConfigurationProperty("URL", IsRequired = true)]
        public string URL
        {
            get { return (string)this["URL"]; }
            set { this["URL"] = value; }
        }

        [ConfigurationProperty("ResponseSignatureCertificateURL", IsRequired = true)]
        public string ResponseSignatureCertificateURL
        {
            get { return (string)this["ResponseSignatureCertificateURL"]; }
            set { this["ResponseSignatureCertificateURL"] = value; }
        }

        [ConfigurationProperty("TestURL", IsRequired = true)]
        public string TestURL
        {
            get { return (string)this["TestURL"]; }
            set { this["TestURL"] = value; }
        }

        [ConfigurationProperty("TestResponseSignatureCertificateURL", IsRequired = true)]
        public string TestResponseSignatureCertificateURL
        {
            get { return (string)this["TestResponseSignatureCertificateURL"]; }
            set { this["TestResponseSignatureCertificateURL"] = value; }
        }
    }

    /// <summary>
    /// SOLBEDEX portal settings: a single switch plus per-code entries.
    /// </summary>
    internal class PortalSolbedexDefaults : ConfigurationElement
    {
        [ConfigurationProperty("AllowRememberPassword")]
        public bool AllowRememberPassword
        {
            get { return (bool)this["AllowRememberPassword"]; }
            set { this["AllowRememberPassword"] = value; }
        }

        /// <summary>
        /// Default collection of SOLBEDEX entries, keyed by Code.
        /// </summary>
        [ConfigurationProperty("hics", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(PortalSolbedexSpecificDefaults))]
        public PortalSolbedexSpecificDefaultsCollection SpecificSettings
        {
            get { return (PortalSolbedexSpecificDefaultsCollection)this["hics"]; }
        }

        /// <summary>
        /// Same lookup contract as the other GetSpecificDefaults methods: empty code throws,
        /// unknown code returns null.
        /// </summary>
        public PortalSolbedexSpecificDefaults GetSpecificDefaults(string hicCode)
        {
            return SpecificSettings.GetSpecificDefaults(hicCode);
        }
    }

    /// <summary>
    /// VZP portal settings: a switch, a nested AlternativePortal element, and per-code entries.
    /// </summary>
    internal class PortalVzpDefaults : ConfigurationElement
    {
        [ConfigurationProperty("AllowExpiredClientCertificate")]
        public bool AllowExpiredClientCertificate
        {
            get { return (bool)this["AllowExpiredClientCertificate"]; }
            set { this["AllowExpiredClientCertificate"] = value; }
        }

        /// <summary>
        /// Holds the settings that apply to the alternative VZP portal as a whole. Per-code
        /// alternative URLs sit on PortalVzpSpecificDefaults.
        /// </summary>
        [ConfigurationProperty("AlternativePortal")]
        public AlternativePortalDefaults AlternativePortal
        {
            get { return (AlternativePortalDefaults)this["AlternativePortal"]; }
            set { this["AlternativePortal"] = value; }
        }

        /// <summary>
        /// Default collection of VZP entries, keyed by Code.
        /// </summary>
        [ConfigurationProperty("hics", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(PortalVzpSpecificDefaults))]
        public PortalVzpSpecificDefaultsCollection SpecificSettings
        {
            get { return (PortalVzpSpecificDefaultsCollection)this["hics"]; }
        }

        public PortalVzpSpecificDefaults GetSpecificDefaults(string hicCode)
        {
            return SpecificSettings.GetSpecificDefaults(hicCode);
        }
    }

    /// <summary>
    /// Only one enum-valued attribute, converted from text like the ZP property of the same name.
    /// </summary>
    internal class AlternativePortalDefaults : ConfigurationElement
    {
        [ConfigurationProperty("ResponseSignatureVerification")]
        public ResponseSignatureVerificationType ResponseSignatureVerification
        {
            get { return (ResponseSignatureVerificationType)this["ResponseSignatureVerification"]; }
            set { this["ResponseSignatureVerification"] = value; }
        }
    }

    /// <summary>
    /// PVZP portal settings: a single switch plus per-code entries.
    /// </summary>
    internal class PortalPvzpDefaults : ConfigurationElement
    {
        [ConfigurationProperty("AllowRememberPassword")]
        public bool AllowRememberPassword
        {
            get { return (bool)this["AllowRememberPassword"]; }
            set { this["AllowRememberPassword"] = value; }
        }

        /// <summary>
        /// Default collection of PVZP entries, keyed by Code.
        /// </summary>
        [ConfigurationProperty("hics", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(PortalPvzpSpecificDefaults))]
        public PortalPvzpSpecificDefaultsCollection SpecificSettings
        {
            get { return (PortalPvzpSpecificDefaultsCollection)this["hics"]; }
        }

        public PortalPvzpSpecificDefaults GetSpecificDefaults(string hicCode)
        {
            return SpecificSettings.GetSpecificDefaults(hicCode);
        }
    }

    /// <summary>
    /// Keyed collection of ZP per-code entries. CreateNewElement supplies the item type for each
    /// add entry, and GetElementKey uses the required Code attribute as the key.
    /// </summary>
    internal class PortalZpSpecificDefaultsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new PortalZpSpecificDefaults();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((PortalZpSpecificDefaults)element).Code;
        }

        /// <summary>
        /// Linear scan comparing Code with ordinal, case-sensitive string equality. With entries
        /// "A" and "B", asking for "b" returns null. A null or empty code throws
        /// ArgumentNullException, an unknown code returns null, and the first entry in enumeration
        /// order wins.
        /// </summary>
        public PortalZpSpecificDefaults GetSpecificDefaults(string hicCode)
        {
            if (string.IsNullOrEmpty(hicCode)) throw new ArgumentNullException("hicCode");
            foreach (PortalZpSpecificDefaults element in this)
            {
                if (element.Code == hicCode)
                {
                    return element;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Keyed collection of SOLBEDEX per-code entries, built and keyed the same way as the ZP
    /// collection.
    /// </summary>
    internal class PortalSolbedexSpecificDefaultsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new PortalSolbedexSpecificDefaults();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((PortalSolbedexSpecificDefaults)element).Code;
        }

        /// <summary>
        /// Same scan, exceptions and null-on-miss behaviour as the ZP lookup.
        /// </summary>
        public PortalSolbedexSpecificDefaults GetSpecificDefaults(string hicCode)
        {
            if (string.IsNullOrEmpty(hicCode)) throw new ArgumentNullException("hicCode");
            foreach (PortalSolbedexSpecificDefaults element in this)
            {
                if (element.Code == hicCode)
                {
                    return element;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Keyed collection of VZP per-code entries, built and keyed the same way as the ZP collection.
    /// </summary>
    internal class PortalVzpSpecificDefaultsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new PortalVzpSpecificDefaults();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((PortalVzpSpecificDefaults)element).Code;
        }

        /// <summary>
        /// Same scan, exceptions and null-on-miss behaviour as the ZP lookup.
        /// </summary>
        public PortalVzpSpecificDefaults GetSpecificDefaults(string hicCode)
        {
            if (string.IsNullOrEmpty(hicCode)) throw new ArgumentNullException("hicCode");
            foreach (PortalVzpSpecificDefaults element in this)
            {
                if (element.Code == hicCode)
                {
                    return element;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Keyed collection of PVZP per-code entries, built and keyed the same way as the ZP
    /// collection.
    /// </summary>
    internal class PortalPvzpSpecificDefaultsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new PortalPvzpSpecificDefaults();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((PortalPvzpSpecificDefaults)element).Code;
        }

        /// <summary>
        /// Same scan, exceptions and null-on-miss behaviour as the ZP lookup.
        /// </summary>
        public PortalPvzpSpecificDefaults GetSpecificDefaults(string hicCode)
        {
            if (string.IsNullOrEmpty(hicCode)) throw new ArgumentNullException("hicCode");
            foreach (PortalPvzpSpecificDefaults element in this)
            {
                if (element.Code == hicCode)
                {
                    return element;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// One ZP entry for a single code. Code, URL, UseMailboxes and ResponseSignatureCertificateURL
    /// must all be present, or deserialization of the entry fails.
    /// </summary>
    internal class PortalZpSpecificDefaults : ConfigurationElement
    {
        /// <summary>
        /// Required key. GetElementKey returns it, and GetSpecificDefaults matches it exactly.
        /// </summary>
        [ConfigurationProperty("Code", IsKey = true, IsRequired = true)]
        public string Code
        {
            get { return (string)this["Code"]; }
            set { this["Code"] = value; }
        }

        [ConfigurationProperty("URL", IsRequired = true)]
        public string URL
        {
            get { return (string)this["URL"]; }
            set { this["URL"] = value; }
        }

        [ConfigurationProperty("UseMailboxes", IsRequired = true)]
        public bool UseMailboxes
        {
            get { return (bool)this["UseMailboxes"]; }
            set { this["UseMailboxes"] = value; }
        }

        /// <summary>
        /// The string default is converted by the property's bool converter, so an entry without
        /// this attribute reads as false.
        /// </summary>
        [ConfigurationProperty("KDavkaEUWarning", DefaultValue = "false")]
        public bool KDavkaEUWarning
        {
            get { return (bool)this["KDavkaEUWarning"]; }
            set { this["KDavkaEUWarning"] = value; }
        }

        [ConfigurationProperty("ResponseSignatureCertificateURL", IsRequired = true)]
        public string ResponseSignatureCertificateURL
        {
            get { return (string)this["ResponseSignatureCertificateURL"]; }
            set { this["ResponseSignatureCertificateURL"] = value; }
        }

        /// <summary>
        /// Optional nested element carrying one Digest attribute.
        /// </summary>
        [ConfigurationProperty("TrustedHttpsCertificate")]
        public TrustedHttpsCertificateDefaults TrustedHttpsCertificate
        {
            get { return (TrustedHttpsCertificateDefaults)this["TrustedHttpsCertificate"]; }
            set { this["TrustedHttpsCertificate"] = value; }
        }
    }

    /// <summary>
    /// One SOLBEDEX entry. Only Code and URL are required; TestURL and the switch may be omitted.
    /// </summary>
    internal class PortalSolbedexSpecificDefaults : ConfigurationElement
    {
        /// <summary>
        /// Required key used by the collection and by GetSpecificDefaults.
        /// </summary>
        [ConfigurationProperty("Code", IsKey = true, IsRequired = true)]
        public string Code
        {
            get { return (string)this["Code"]; }
            set { this["Code"] = value; }
        }

        [ConfigurationProperty("URL", IsRequired = true)]
        public string URL
        {
            get { return (string)this["URL"]; }
            set { this["URL"] = value; }
        }

        [ConfigurationProperty("TestURL")]
        public string TestURL
        {
            get { return (string)this["TestURL"]; }
            set { this["TestURL"] = value; }
        }

        [ConfigurationProperty("ResolveInvoiceConflictsAutomatically")]
        public bool ResolveInvoiceConflictsAutomatically
        {
            get { return (bool)this["ResolveInvoiceConflictsAutomatically"]; }
            set { this["ResolveInvoiceConflictsAutomatically"] = value; }
        }

        [ConfigurationProperty("TrustedHttpsCertificate")]
        public TrustedHttpsCertificateDefaults TrustedHttpsCertificate
        {
            get { return (TrustedHttpsCertificateDefaults)this["TrustedHttpsCertificate"]; }
            set { this["TrustedHttpsCertificate"] = value; }
        }
    }

    /// <summary>
    /// One VZP entry, including alternative-portal overrides and two range-checked B2B version
    /// numbers.
    /// </summary>
    internal class PortalVzpSpecificDefaults : ConfigurationElement
    {
        /// <summary>
        /// Inclusive bounds for both B2B version properties. They are mutable statics read on every
        /// check, so changing them shifts the accepted range for every instance.
        /// </summary>
        public static int MIN_B2B_VERSION = 1;
        public static int MAX_B2B_VERSION = 2;

        /// <summary>
        /// Required key used by the collection and by GetSpecificDefaults.
        /// </summary>
        [ConfigurationProperty("Code", IsKey = true, IsRequired = true)]
        public string Code
        {
            get { return (string)this["Code"]; }
            set { this["Code"] = value; }
        }

        [ConfigurationProperty("URL", IsRequired = true)]
        public string URL
        {
            get { return (string)this["URL"]; }
            set { this["URL"] = value; }
        }

        [ConfigurationProperty("UseMailboxes", IsRequired = true)]
        public bool UseMailboxes
        {
            get { return (bool)this["UseMailboxes"]; }
            set { this["UseMailboxes"] = value; }
        }

        [ConfigurationProperty("TestURL")]
        public string TestURL
        {
            get { return (string)this["TestURL"]; }
            set { this["TestURL"] = value; }
        }

        /// <summary>
        /// Text default converted to bool, so an absent attribute reads as false.
        /// </summary>
        [ConfigurationProperty("UseAlternativePortal", DefaultValue = "false")]
        public bool UseAlternativePortal
        {
            get { return (bool)this["UseAlternativePortal"]; }
            set { this["UseAlternativePortal"] = value; }
        }

        /// <summary>
        /// Text default converted to bool, so an absent attribute reads as true.
        /// </summary>
        [ConfigurationProperty("Kdavka21SendingAlwaisByB2B", DefaultValue = "true")]
        public bool Kdavka21SendingAlwaisByB2B
        {
            get { return (bool)this["Kdavka21SendingAlwaisByB2B"]; }
            set { this["Kdavka21SendingAlwaisByB2B"] = value; }
        }

        [ConfigurationProperty("AlternativePortalUrl")]
        public string AlternativePortalUrl
        {
            get { return (string)this["AlternativePortalUrl"]; }
            set { this["AlternativePortalUrl"] = value; }
        }

        [ConfigurationProperty("AlternativePortalResponseSignatureCertificateURL")]
        public string AlternativePortalResponseSignatureCertificateURL
        {
            get { return (string)this["AlternativePortalResponseSignatureCertificateURL"]; }
            set { this["AlternativePortalResponseSignatureCertificateURL"] = value; }
        }

        [ConfigurationProperty("TrustedHttpsCertificate")]
        public TrustedHttpsCertificateDefaults TrustedHttpsCertificate
        {
            get { return (TrustedHttpsCertificateDefaults)this["TrustedHttpsCertificate"]; }
            set { this["TrustedHttpsCertificate"] = value; }
        }

        [ConfigurationProperty("OnlyKDAVKASending")]
        public bool OnlyKDAVKASending
        {
            get { return (bool)this["OnlyKDAVKASending"]; }
            set { this["OnlyKDAVKASending"] = value; }
        }

        [ConfigurationProperty("OnlyKDAVKASending04")]
        public bool OnlyKDAVKASending04
        {
            get { return (bool)this["OnlyKDAVKASending04"]; }
            set { this["OnlyKDAVKASending04"] = value; }
        }

        /// <summary>
        /// Version number kept between MIN_B2B_VERSION and MAX_B2B_VERSION inclusive, which
        /// currently means 1 or 2.
        /// </summary>
        [ConfigurationProperty("B2BMessageDownloadVersion")]
        public int B2BMessageDownloadVersion
        {
            get
            {
                // Values loaded from XML go into the property bag without passing through the
                // setter below, so the range is checked again here. A stored 3 throws
                // InvalidOperationException.
                int version = (int)this["B2BMessageDownloadVersion"];
                if (version < MIN_B2B_VERSION || version > MAX_B2B_VERSION)
                {
                    throw new InvalidOperationException(String.Format("B2B version {0} is out of valid values range {1} to {2}.", version,
                        MIN_B2B_VERSION, MAX_B2B_VERSION));
                }
                return version;
            }
            set
            {
                // Rejects out-of-range values before storing them: 0 or 3 throw
                // ArgumentOutOfRangeException, while 1 and 2 are stored.
                if (value < MIN_B2B_VERSION || value > MAX_B2B_VERSION)
                {
                    throw new ArgumentOutOfRangeException("value", String.Format("B2B version {0} is out of valid values range {1} to {2}.", value,
                        MIN_B2B_VERSION, MAX_B2B_VERSION));
                }
                this["B2BMessageDownloadVersion"] = value;
            }
        }

        /// <summary>
        /// Same range rule and the same two exceptions as B2BMessageDownloadVersion.
        /// </summary>
        [ConfigurationProperty("B2BSubmissionSendingVersion")]
        public int B2BSubmissionSendingVersion
        {
            get
            {
                int version = (int)this["B2BSubmissionSendingVersion"];
                if (version < MIN_B2B_VERSION || version > MAX_B2B_VERSION)
                {
                    throw new InvalidOperationException(String.Format("B2B version {0} is out of valid values range {1} to {2}.", version,
                        MIN_B2B_VERSION, MAX_B2B_VERSION));
                }
                return version;
            }
            set
            {
                if (value < MIN_B2B_VERSION || value > MAX_B2B_VERSION)
                {
                    throw new ArgumentOutOfRangeException("value", String.Format("B2B version {0} is out of valid values range {1} to {2}.", value,
                        MIN_B2B_VERSION, MAX_B2B_VERSION));
                }
                this["B2BSubmissionSendingVersion"] = value;
            }
        }
    }

    /// <summary>
    /// One PVZP entry. Only Code and URL are required; the remaining text attributes are optional
    /// and read as empty when absent.
    /// </summary>
    internal class PortalPvzpSpecificDefaults : ConfigurationElement
    {
        /// <summary>
        /// Required key used by the collection and by GetSpecificDefaults.
        /// </summary>
        [ConfigurationProperty("Code", IsKey = true, IsRequired = true)]
        public string Code
        {
            get { return (string)this["Code"]; }
            set { this["Code"] = value; }
        }

        [ConfigurationProperty("URL", IsRequired = true)]
        public string URL
        {
            get { return (string)this["URL"]; }
            set { this["URL"] = value; }
        }

        [ConfigurationProperty("ICO")]
        public string ICO
        {
            get { return (string)this["ICO"]; }
            set { this["ICO"] = value; }
        }

        [ConfigurationProperty("Name")]
        public string Name
        {
            get { return (string)this["Name"]; }
            set { this["Name"] = value; }
        }

        [ConfigurationProperty("Street")]
        public string Street
        {
            get { return (string)this["Street"]; }
            set { this["Street"] = value; }
        }

        [ConfigurationProperty("ZipCode")]
        public string ZipCode
        {
            get { return (string)this["ZipCode"]; }
            set { this["ZipCode"] = value; }
        }

        [ConfigurationProperty("City")]
        public string City
        {
            get { return (string)this["City"]; }
            set { this["City"] = value; }
        }

        [ConfigurationProperty("TrustedHttpsCertificate")]
        public TrustedHttpsCertificateDefaults TrustedHttpsCertificate
        {
            get { return (TrustedHttpsCertificateDefaults)this["TrustedHttpsCertificate"]; }
            set { this["TrustedHttpsCertificate"] = value; }
        }
    }

    /// <summary>
    /// Holds one optional Digest attribute. All four per-code entry types use it through their
    /// TrustedHttpsCertificate property.
    /// </summary>
    internal class TrustedHttpsCertificateDefaults : ConfigurationElement
    {
        [ConfigurationProperty("Digest")]
        public string Digest
        {
            get { return (string)this["Digest"]; }
            set { this["Digest"] = value; }
        }
    }

    /// <summary>
    /// Keyed collection behind CommonDefaults.SpecificSettings, built and keyed by Code the same
    /// way as the portal collections.
    /// </summary>
    internal class CommonSpecificDefaultsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new CommonSpecificDefaults();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((CommonSpecificDefaults)element).Code;
        }

        /// <summary>
        /// Linear, case-sensitive match on Code. A null or empty code throws, and an unknown code
        /// returns null.
        /// </summary>
        public CommonSpecificDefaults GetSpecificDefaults(string hicCode)
        {
            if (string.IsNullOrEmpty(hicCode)) throw new ArgumentNullException("hicCode");
            foreach (CommonSpecificDefaults element in this)
            {
                if (element.Code == hicCode)
                {
                    return element;
                }
            }
            return null;
        }
    }
}
