namespace valvivex.etransaction
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Xml;

    /// <summary>
    /// A class for the intial document of VALVIVEX ordinace
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public class InitializeDocW
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InitializeDocW"/> class.
        /// </summary>
        /// <param name="initializeDoc">
        /// The xml document.
        /// </param>
        public InitializeDocW(XmlElement initializeDoc)
        {
            // The element is kept as given and read anew on every property access, so changes to
            // the XML after construction show up in later reads.
            this.element = initializeDoc;
        }

        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Gets the unique <see cref="Guid"/> of the database.
        /// </summary>
        public Guid AisDbid
        {
            // A missing or malformed AisDbid never throws here; callers get Guid.Empty and must
            // treat it as "not configured".
            get
            {
                Guid aisDbId;
                if (!this.TryGetAisDbid(out aisDbId))
                {
                    return Guid.Empty;
                }

                return aisDbId;
            }
        }

        /// <summary>
        /// Gets the type of the data base. In om the manifest.xml
        /// </summary>
        public string AisType
        {
            // Unlike AisDbid, a missing aisDb/aisType throws ArgumentException, so callers that
            // can live without it should use TryGetAisType.
            get
            {
                string aisType;
                if (!this.TryGetAisType(out aisType))
                {
                    throw new ArgumentException(string.Format("V initializeDoc není uveden AisType"));
                }

                return aisType;
            }
        }

        /// <summary>
        /// Gets the URL of the web server. In the manifest.xml
        /// </summary>
        public string AisUrl
        {
            // Throws ArgumentException when aisDb/aisUrl is missing or blank; TryGetAisUrl is the
            // non-throwing form.
            get
            {
                string url;
                if (!this.TryGetAisUrl(out url))
                {
                    throw new ArgumentException(string.Format("V initializeDoc není uveden AisUrl"));
                }

                return url;
            }
        }

        /// <summary>
        /// Gets the Manifest element of client bridge.
        /// </summary>
        public XmlElement Manifest
        {
            get
            {
                // The manifest is the child element aisDb, the same parent that aisType and aisUrl
                // are read from.
                XmlElement manifest = this.element.SelectSingleNode("aisDb") as XmlElement;
                if (manifest == null)
                {
                    throw new ArgumentException(string.Format("V initializeDoc není uveden Manifest, tedy element aisDb"));
                }

                return manifest;
            }
        }

        /// <summary>
        /// Gets the network connecton typ (LocalArea, RemokteArea).
        /// </summary>
        public string NetType
        {
            // NetType is returned as the trimmed text, but it must parse as an int, so a value
            // such as "LocalArea" throws here.
            get
            {
                string netType;
                if (!this.TryGetNetType(out netType))
                {
                    throw new ArgumentException(string.Format("V initializeDoc není uveden NetType nebo je špatně naformátovaný"));
                }

                return netType;
            }
        }

        /// <summary>
        /// Gets the server name.
        /// </summary>
        public string ServerName
        {
            // A missing server name only writes a trace line and returns null; it never throws, so
            // callers must handle null.
            get
            {
                string result;
                if (!this.TryGetServerName(out result))
                {
                    Trace.WriteLineIf(ssIntf.Enabled, "V initializeDoc není uveden ServerName nebo je špatně naformátovaný");
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the server port.
        /// </summary>
        public string ServerPort
        {
            // Like ServerName, a missing port traces and returns null rather than throwing.
            get
            {
                string result;
                if (!this.TryGetServerPort(out result))
                {
                    Trace.WriteLineIf(ssIntf.Enabled, "V initializeDoc není uveden ServerPort nebo je špatně naformátovaný");
                }

                return result;
            }
        }

        private XmlElement element { get; set; }
        #endregion //Implementation

        #region Methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Reads NetType and Manifest, which throw when their elements are absent, so ToString
            // can throw on an incomplete document.
            return string.Format("InitializeDocW|{0}|{1}|{2}|{3}|{4}", this.AisDbid, this.NetType, this.ServerName, this.ServerPort, this.Manifest);
        }

        /// <summary>
        /// Tries to get Data base identifier.
        /// </summary>
        /// <param name="aisDbId">
        /// The database id.
        /// </param>
        /// <returns>
        /// True, if attribute AisDbId is valid <see cref="Guid"/>.
        /// </returns>
        public bool TryGetAisDbid(out Guid aisDbId)
        {
            bool result = true;

            XmlNode node = this.element.SelectSingleNode("AisDbid");
            // Order matters: the null and blank checks run before Guid.TryParse so that InnerText
            // is never read from a null node.
            if (node == null || string.IsNullOrWhiteSpace(node.InnerText) || !Guid.TryParse(node.InnerText.Trim(), out aisDbId))
            {
                result = false;
                // The out value is set again here because a failed Guid.TryParse may not have been
                // reached on the short-circuited paths.
                aisDbId = Guid.Empty;
            }

            return result;
        }

        /// <summary>
        /// Tries to get type of the AIS. It is different eg for Anadat and Dentist.
        /// </summary>
        /// <param name="result">
        /// The result. It si empty string, if value was not obtained.
        /// </param>
        /// <returns>
        /// True, if obtain is successful.
        /// </returns>
        public bool TryGetAisType(out string result)
        {
            bool success = true;

            // The path is relative to the wrapped element, so aisType must be a grandchild under
            // aisDb.
            XmlNode node = this.element.SelectSingleNode("aisDb/aisType");
            if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
            {
                success = false;
                result = string.Empty;
            }
            else
            {
                result = node.InnerText.Trim();
            }

            return success;
        }

        /// <summary>
        /// Tries to get url of the AIS web server.
        /// </summary>
        /// <param name="result">
        /// The result. It si empty string, if value was not obtained.
        /// </param>
        /// <returns>
        /// True, if obtain is successful.
        /// </returns>
        public bool TryGetAisUrl(out string result)
        {
            bool success = true;

            XmlNode node = this.element.SelectSingleNode("aisDb/aisUrl");
            if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
            {
                success = false;
                result = string.Empty;
            }
            else
            {
                result = node.InnerText.Trim();
            }

            return success;
        }

        /// <summary>
        /// Tries to get dentist connection string.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        /// <returns>
        /// True, if obtain operation is successful.
        /// </returns>
        public bool TryGetDentistConnectionString(out string result)
        {
            // On failure the result is null here, not string.Empty as in TryGetAisType and
            // TryGetAisUrl.
            bool success;

            XmlNode node = this.element.SelectSingleNode("DentistConnectionString");
            if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
            {
                result = null;
                success = false;
            }
            else
            {
                result = node.InnerText.Trim();
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Tries to get dentist guid zz.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        /// <returns>
        /// True, if obtain is succesful.
        /// </returns>
        public bool TryGetDentistGuidZZ(out Guid result)
        {
            bool success;

            XmlNode node = this.element.SelectSingleNode("DentistGuidZZ");
            if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
            {
                result = Guid.Empty;
                success = false;
            }
            else
            {
                // Unlike TryGetAisDbid, the text is not trimmed before parsing; Guid.TryParse
                // itself accepts surrounding whitespace.
                success = Guid.TryParse(node.InnerText, out result);
            }

            return success;
        }

        /// <summary>
        /// Tries to get network connection type.
        /// </summary>
        /// <param name="result">
        /// The result. It si empty string, if value was not obtained.
        /// </param>
        /// <returns>
        /// True, if obtain is successful.
        /// </returns>
        public bool TryGetNetType(out string result)
        {
            bool success;

            XmlNode node = this.element.SelectSingleNode("NetType");
            int temp;
            // The value is only checked to be an int; "2" succeeds and the string "2" is returned,
            // while "abc" fails with a null result.
            if (node == null || string.IsNullOrWhiteSpace(node.InnerText) || !int.TryParse(node.InnerText.Trim(), out temp))
            {
                success = false;
                result = null;
            }
            else
            {
                result = node.InnerText.Trim();
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Tries to get server name.
        /// </summary>
        /// <param name="serverName">
        /// The server name. Is null if method returns false.
        /// </param>
        /// <returns>
        /// True, if obtain is successful.
        /// </returns>
        public bool TryGetServerName(out string serverName)
        {
            bool success;

            XmlNode node = this.element.SelectSingleNode("ServerName");
            if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
            {
                success = false;
                serverName = null;
            }
            else
            {
                success = true;
                serverName = node.InnerText.Trim();
            }

            return success;
        }

        /// <summary>
        /// Tries to get server port.
        /// </summary>
        /// <param name="result">
        /// The result. Is null if method returns false.
        /// </param>
        /// <returns>
        /// True, if obtain is successful.
        /// </returns>
        public bool TryGetServerPort(out string result)
        {
            bool success;

            XmlNode node = this.element.SelectSingleNode("ServerPort");
            if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
            {
                result = null;
                success = false;
            }
            else
            {
                result = node.InnerText.Trim();
                success = true;
            }

            return success;
        }

        #endregion //Methods

        /// <summary>
        /// The switch name is "etransaction" followed by the lower-case class name, and it defaults
        /// to enabled ("1") when the config file does not set it.
        /// </summary>
        private static readonly BooleanSwitch ssIntf = new BooleanSwitch(
            "etransaction" + typeof(InitializeDocW).Name.ToLowerInvariant(),
            "Protokoluje rozhrani " + typeof(InitializeDocW).ToString(),
            "1");
    }
}
